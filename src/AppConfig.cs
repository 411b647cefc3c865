/// <summary> 游戏配置 </summary>
public class AppConfig
{
    /// <summary> 缺省主题 </summary>
    public const int DefaultGiftThemeID = 0;

    /// <summary> 缺省角色 </summary>
    public const int DefaultGiftRoleID = 0;

    /// <summary> 看广告加能量的冷却秒数 </summary>
    public const int LookADDistTotalSeconds = 180;
}
