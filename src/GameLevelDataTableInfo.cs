using System.Collections.Generic;

/// <summary> 关卡配置 </summary>
public class GameLevelDataTableInfo
{
    // 示例每个部位的颜色 id (1-5)
    public List<int> colorIdList = new List<int>();
    // 可用的道具 1左眼镜 2右眼镜 3帽子 4面具
    public List<int> HaveProIdpList = new List<int>();
    // 几步以内得几星
    public int ThreeStarCount;
    public int TwoStarCount;
    public int OneStarCount;
}
