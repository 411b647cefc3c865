/// <summary> 广告播放的时机 </summary>
public enum AdEnum
{
    // 结算
    Over,
    // 重新开始
    Restart,
}
