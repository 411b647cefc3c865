/// <summary> 商店角色配置 </summary>
public class ShopBuyRoleInfo
{
    public int ID;
    public int Price;
}
