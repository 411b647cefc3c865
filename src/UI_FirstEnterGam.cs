/*
 * At Start, gives each tutorial image the sprite at the same index from EnSpriteList when the
 * language setting is 0, or from ChSpriteList otherwise. The chosen list must be at least as long
 * as zhiyinImageList.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary> 点击背景进行的操作 </summary>
public class UI_FirstEnterGam : MonoBehaviour
{
    // 放置指引
    public List<Image> zhiyinImageList = new List<Image>();

    public List<Sprite> EnSpriteList = new List<Sprite>();

    public List<Sprite> ChSpriteList = new List<Sprite>();

    void Start ()
    {
        SetLocal ();
    }


    private void SetLocal ()
    {
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            for (int i = 0; i < zhiyinImageList.Count; i++)
            {
                zhiyinImageList[i].sprite = EnSpriteList[i];

            }
        }
        else
        {
            for (int i = 0; i < zhiyinImageList.Count; i++)
            {
                zhiyinImageList[i].sprite = ChSpriteList[i];

            }
        }
    }
}
