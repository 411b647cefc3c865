using UnityEngine;

/// <summary> UI 颜色配置 </summary>
public class GameUIDataTable
{
    // 按钮按下的颜色
    public Color ButtonOnDown;
    // 商店锁定遮罩颜色
    public Color ShopLockMaskColor;
}
