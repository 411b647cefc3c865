/*
 * At Start, sets the grid's spacing and left padding from the screen's height-to-width ratio,
 * rounded to one decimal. Ratios 1.8, 2 and 2.1 get spacing (60,100) with no padding; any other
 * ratio gets (110,100) and -40 padding.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
///  选择关卡 gridlayout 用脚本
/// </summary>
public class UI_SelectGrid : MonoBehaviour
{
    public int LeftInver;


    public Vector2 spacing;


    float Width;
    float Height;
    public GridLayoutGroup m_GridLayoutGroup;

    // 点击图标  层级从上到下
    public List<Transform> ClickIconList = new List<Transform>();




    void Start ()
    {
        GetScreenSize ();
    }
    public void GetScreenSize ()
    {
        Width = Screen.width;
        Height = Screen.height;


        // Example: 2340 by 1080 gives 2.1666, which rounds to 2.2 and so takes the last branch.
        float ratio = (float) System.Math.Round ((Height / Width), 1); //保留一位小数四舍五入 

        Debug.Log (ratio);
        if (ratio == 2.1f || ratio == 2)
        {
            LeftInver = 0;
            spacing = new Vector2(60, 100);


        }
        else if (ratio == 1.8f)
        {
            LeftInver = 0;
            spacing = new Vector2(60, 100);

        }
        else
        {
            LeftInver = -40;
            spacing = new Vector2(110, 100);
        }
        m_GridLayoutGroup.spacing = spacing;
        m_GridLayoutGroup.padding.left = LeftInver;


    }

}
