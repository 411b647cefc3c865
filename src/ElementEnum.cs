/// <summary> 盒子类型  颜色 或 道具 </summary>
public enum ElementEnum
{
    Color,
    DaoJu,
}
