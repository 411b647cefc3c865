/// <summary> 主题配置 </summary>
public class ThemeInfo
{
    // 解锁需要的关卡
    public int UnlockLevel;
}
