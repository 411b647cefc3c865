/*
 * Fills a mode screen at Start: it shows the highest unlocked level out of 25 and the star total
 * out of 75, then picks EnList or ChList sprites by language setting. Buttons load the level
 * select scene, or the start scene after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



/// <summary> 场景直接拖动使用  不用另加入代码  直接赋值 </summary>
public class UI_Mode : MonoBehaviour
{
  
    public Text LevelText;
    public Text StarText;

    public List<Image> IceImageList = new List<Image>();

    public List<Sprite> EnList = new List<Sprite>();
    public List<Sprite> ChList = new List<Sprite>();

    private int maxLevel;

    /// <summary>
    /// With at most 3 stars per level, 25 levels give the 75 in the star label.
    /// </summary>
    private int AllLevel = 25;
    void Start ()
    {
        LoadLevelTable ();

        SetModeLuan ();


    }


    public void SetModeLuan ()
    {
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            for (int i = 0; i < IceImageList.Count; i++)
            {
                IceImageList[i].sprite = EnList[i];

            }
        }
        else
        {
            for (int i = 0; i < IceImageList.Count; i++)
            {
                IceImageList[i].sprite = ChList[i];
                
            }
        }
    }

    public void LoadLevelTable ()
    {
        LevelText.text = PlayerAccountDB.CurrentMaxLevel.ToString () + " / " + AllLevel;
        StarText.text = PlayerAccountDB.StarCount.ToString () + " / 75";
    }
    public void ClickIceMode ()
    {
        // The click sound call still runs here because the new scene replaces this one only after
        // the current frame.
        SceneManager.LoadScene ("Level_SelectLevel");
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();

        }
    }
    public void ClickReturn ()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();
        }
        // LoadScene is invoked by name 0.2 s after the click sound starts.
        Invoke ("LoadScene", 0.2f);

    }

    public void LoadScene ()
    {
        SceneManager.LoadScene ("Level_01");

    }

}
