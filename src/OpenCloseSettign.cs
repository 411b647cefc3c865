/// <summary> 设置开关的类型 </summary>
public enum OpenCloseSettign
{
    Sound,
    Music,
}
