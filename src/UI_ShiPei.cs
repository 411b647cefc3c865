/*
 * At Start, sets the horizontal layout's spacing and left padding from the screen's
 * height-to-width ratio, rounded to one decimal. Ratios 2.1, 1.8 and 2 get padding -250 and
 * spacing 50; any other ratio gets -310 and 90.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary> 选择关卡 horizontallayoutgroup 用的class </summary>
public class UI_ShiPei : MonoBehaviour
{
    public int LeftInver;
    public float spac;


    float Width;
    float Height;
    public HorizontalLayoutGroup m_HorizontalLayoutGroup;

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


        // Example: 1920 by 1080 gives 1.777, which rounds to 1.8 and so takes the second branch.
        float ratio = (float) System.Math.Round ((Height / Width), 1); //保留一位小数四舍五入 

        Debug.Log (ratio);
        // 2532/1170   2436 1125    2154 1080
        if (ratio == 2.1f)
        {
            LeftInver = -250;
            spac = 50;

        }
        else if (ratio == 1.8f)
        {
            LeftInver = -250;
            spac = 50;

        }
        else if (ratio == 2f)
        {
            LeftInver = -250;
            spac = 50;

        }
        else
        {
            LeftInver = -310;
            spac = 90;
        }


        m_HorizontalLayoutGroup.spacing = spac;

        m_HorizontalLayoutGroup.padding.left = LeftInver;


    }
}
