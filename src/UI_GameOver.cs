/*
 * Shows the result panel with its stars and move count, and runs the ad step at the end of a level
 * or before a restart. Insternce holds the instance that woke last. PlayAd shows an ad only when
 * PlayerAccountDB.HaveAds is 1; otherwise it calls closed directly, so a restart happens either
 * way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary> 结算界面 </summary>
public class UI_GameOver : MonoBehaviour
{
    public static UI_GameOver Insternce = null;

    // 结算面板
    public GameObject m_OverPanel;

    // 星星 从左到右
    public List<GameObject> StarList = new List<GameObject>();

    // 步数
    public Text MoveCountText;

    private void Awake ()
    {
        Insternce = this;
    }

    // 胜利结算
    public void Win_JieSuan (int starCount, int moveCount)
    {
        m_OverPanel.SetActive (true);
        for (int i = 0; i < StarList.Count; i++)
        {
            // For example, with three stars and starCount 2, Star1 and Star2 are on and Star3 is
            // off.
            StarList[i].SetActive (i < starCount);
        }
        MoveCountText.text = moveCount.ToString ();
    }

    // 结算时的广告
    public void OverPlayAd (AdEnum adEnum)
    {
        PlayAd (adEnum, null);
    }

    // 重新开始 广告关闭后重新加载关卡
    public void ReStartPlayAd (AdEnum adEnum)
    {
        m_OverPanel.SetActive (false);
        PlayAd (adEnum, ReStartLevel);
    }

    void ReStartLevel ()
    {
        // The transition is set up before the level is reloaded.
        ControllerGame.Instence.SetQieChang ();
        ControllerGame.Instence.loadLevelTable ();
    }

    // 没有开启广告时直接关闭
    void PlayAd (AdEnum adEnum, System.Action closed)
    {
        if (PlayerAccountDB.HaveAds == 1)
        {
            AdService.Show (adEnum.ToString (), closed);
        }
        else if (closed != null)
        {
            closed ();
        }
    }
}
