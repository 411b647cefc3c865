/*
 * Runs one level of a coloring puzzle. loadLevelTable reads the level's config, shows the items
 * the level allows and paints the target pictures. Picking an item pushes its id onto
 * DaoJuUseList, tapping the character pops the last one, and ChangeColor recolors every body image
 * not covered by a worn item's mask. After a recolor or removal, ContrastRausuit compares the body
 * with the target, and a match leads to CurrentLevelHaveStar, which scores stars from MoveCount
 * and saves progress. OverPanelZheZhao blocks input during animations, and zhiyinCount steps the
 * first-run tutorial.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary> 关卡管理 游戏开始会用  </summary>
public class ControllerGame : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts, such as the pause panel, can reach this controller; it
    /// holds whichever instance woke last.
    /// </summary>
    public static ControllerGame Instence = null;

    [Tooltip("关卡id")]
    public int LevelId=1;
       
    // 显示关卡

    public Text LevelText;

    // 最好步数
    public Text BestCountText;

    // 步数统计
    public Text MoveCountText;




    /// <summary>
    /// Target picture, colored from info.colorIdList in loadLevelTable. ContrastRausuit matches
    /// AllImageLst[i] against entry i, so these lists and colorIdList must line up by index.
    /// </summary>
    [Tooltip("示例")]
    public List<Image> ExpAllImageLst = new List<Image>();
    [Tooltip("结束示例")]
    public List<Image> OverExpAllImageLst = new List<Image>();



    [Tooltip("主体")]
    public List<Image> AllImageLst = new List<Image>();



    [Tooltip("用了左眼镜")]
    public bool haveLeft = false;

    [Tooltip("用了右眼镜")]
    public bool HaveRight = false;

    [Tooltip("用了帽子")]
    public bool HaveHat = false;

    [Tooltip("用了面具")]
    public bool haveMap = false;

    [Tooltip("步数统计")]
    public int MoveCount = 0;

    [Tooltip("当前颜色")]
    public Color currentColor = Color.white;

    [Tooltip("关卡数据")]
    public GameLevelDataTableInfo info = new GameLevelDataTableInfo ();
    /// <summary>
    /// Indices into AllImageLst that the next recolor skips; rebuilt from the worn items' lists on
    /// every ChangeColor.
    /// </summary>
    [Tooltip("道具遮罩列表")]
    public List<int> NotChangeList = new List<int> ();

    [Tooltip("帽子遮罩列表")]
    public List<int> HatList = new List<int> ();

    [Tooltip("左眼遮罩列表")]
    public List<int> LeftEyeList = new List<int> ();

    [Tooltip("右眼遮罩")]
    public List<int> RightEyeList = new List<int> ();


    [Tooltip("面具遮罩")]
    public List<int> MapList = new List<int> ();


    /// <summary>
    /// Item ids run from 1 to 4 and map to index id-1 here and in DaoJuShowList.
    /// </summary>
    [Tooltip("可使用道具")]
    public List<GameObject> ClickDaoJuList = new List<GameObject> ();

    [Tooltip("当局可用的道具")]
    public List<int> CurrentClckList = new List<int> ();

    /// <summary>
    /// Worn item ids in wearing order, used as a stack: the last element is the top, and Count-1
    /// picks its slot in DaoJuShowTranList.
    /// </summary>
    [Tooltip("道具使用的顺序")]
    public List<int> DaoJuUseList = new List<int> ();


    [Tooltip("角色身上的道具")]
    public List<GameObject> DaoJuShowList = new List<GameObject> ();


    [Tooltip("角色身上的道具父节点")]
    public List<Transform> DaoJuShowTranList = new List<Transform> ();

    public int CurrentBoxId;


    public GameObject OverPanelZheZhao;


    public Color color_1;
    public Color color_2;
    public Color color_3;
    public Color color_4;
    public Color color_5;


    public int zhiyinCount=0;// 点击背景几次

    public Animator m_ZhiYinAnimator;
    public Animator m_playerAnimator;
    public Animator m_BoxAnimator;



    public Dictionary<int,int> LevelBestStarDic;


    public int bestStarCount;





    public Dictionary<int,int> LevelCurrentStarDic;

    public int CurrentStarCount;




    public GameObject m_BenTiObj;
    public GameObject m_MuBanObj;


    public GameObject QieChangObj;



    public GameObject m_QiePrefab;


    private void Awake ()
    {
        Instence = this;
    }

    /// <summary>
    /// Shows the transition prefab for 0.8 s, loads the stored level, and starts tutorial step 0
    /// only while the first-run flag is 0.
    /// </summary>
    void Start ()
    {
        CreatQie (m_QiePrefab,0.8f);
        loadLevelTable ();

        if (PlayerAccountDB.FirstEnterGame == 0)
        {
            PlayZhiYinAnimator ();

        }
     

    }



    // 切场

    private void CreatQie (GameObject prefab,float timer)
    {
        Debug.Log("显示切场");

        // The copy is parented under this object at a fixed local offset and destroyed after timer
        // seconds.
        var qie = Instantiate(prefab, transform.position, Quaternion.identity);

        qie.transform.SetParent(transform);
        qie.transform.localPosition = new Vector3(11, 19, 0);
        qie.transform.localScale = Vector3.one;
        qie.transform.localEulerAngles = Vector3.zero;

        Destroy(qie, timer);




    }



    public void SetBenTiNotAnctive ()
    {
        m_BenTiObj.SetActive (false);
        m_MuBanObj.SetActive (false);
        
    }



    public void PlayZhiYinAnimator ()
    {
        m_ZhiYinAnimator.Play ("zhiying"+zhiyinCount);
    }




    /// <summary>
    /// Each tutorial tap advances the step. The third tap plays the pass sound and the others play
    /// the click sound. Steps up to 7 animate, and from step 7 on, while the first-run flag is
    /// still 0, the win flow runs.
    /// </summary>
    public void ClickBg ()
    {
        zhiyinCount++;
        if (zhiyinCount == 3)
        {
            if (VoiceContorller.Instence != null)
            {
                VoiceContorller.Instence.PlayTongGuan ();
            }
        }
        else if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();
        }


        if (zhiyinCount <= 7)
        {
            PlayZhiYinAnimator ();

        }
        // 新手引导 永远结束
        if (zhiyinCount>=7 && PlayerAccountDB.FirstEnterGame == 0)
        {
            CurrentLevelHaveStar ();
        }

    }
    public void AddDaoJuList (int id)
    {
        // A pick counts as a move even when the item is already worn; in that case the display is
        // only resynced and nothing is pushed.
        MoveCount++;
        MoveCountText.text = MoveCount.ToString ();

        NotShowDaoJu ();
        if (DaoJuUseList.Contains (id))
        {
            return;

        }
        DaoJuUseList.Add (id);

        ShowDaoJu ();

    }

    // 角色身上显示道具
    public void ShowDaoJu ()
    {
        SetZheZhao (0.4f);


        // Example: wearing 3 after 1 makes the list [1,3], so DaoJuShowList[2] is shown and
        // parented under DaoJuShowTranList[1], and pick button 2 hides.
        DaoJuShowList[DaoJuUseList[DaoJuUseList.Count - 1]-1].SetActive(true);
        DaoJuShowList[DaoJuUseList[DaoJuUseList.Count - 1] - 1].GetComponent<Animator>().Play("0");



        DaoJuShowList[DaoJuUseList[DaoJuUseList.Count - 1] - 1].transform.SetParent(DaoJuShowTranList[DaoJuUseList.Count - 1]);
       
       
        ClickDaoJuList[DaoJuUseList[DaoJuUseList.Count - 1] - 1].SetActive(false);

    }

    // 下一个
    public void ClickFor ()
    {
        // Clamped at 25 levels. The level is stored first because loadLevelTable reads LevelId
        // back from PlayerAccountDB.
        LevelId++;
        if (LevelId > 25)
        {
            LevelId = 25;
        }
        PlayerAccountDB.SetCurrentLevel (LevelId);
        loadLevelTable ();

    } 
// 上一个
    public void ClickBca ()
    {
        LevelId--;
        if (LevelId < 1)
        {
            LevelId = 1;
        }
        PlayerAccountDB.SetCurrentLevel (LevelId);
        loadLevelTable ();

    }

    // 选择关卡
    public void ClickSelect ()
    {
        
        SceneManager.LoadScene("Level_SelectLevel");


    }


    // 使用道具
    public void ClickPlayer ()
    {
        // With nothing worn, the tap does nothing and no move is counted.
        if (DaoJuUseList.Count <= 0)
        {
            return;

        }
        // 新手引导
        if (PlayerAccountDB.FirstEnterGame == 0)
        {
            ClickBg ();
        }
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();
        }
        MoveCount++;
        MoveCountText.text = MoveCount.ToString ();
        // Pops the top item: clears its worn flag, plays its state "1", then removes it. Remove
        // drops the first equal value, which is the top because AddDaoJuList never pushes an id
        // twice.
        CurrentBoxId=DaoJuUseList[DaoJuUseList.Count - 1] - 1;

        ChangeDaoJuUse(DaoJuUseList[DaoJuUseList.Count - 1]);
        DaoJuShowList[DaoJuUseList[DaoJuUseList.Count - 1] - 1].GetComponent<Animator>().Play("1");

        DaoJuUseList.Remove(DaoJuUseList[DaoJuUseList.Count - 1]);

       
        // The item is hidden 0.35 s later, after its state "1" has started, while the win check
        // runs at once.
        Invoke("NotShowDaoJu",0.35f);

        ContrastRausuit ();
       


    }

    // 不够道具了是改变状态
    public void NotShowDaoJu ()
    {
        // For ids 1 to 4: a worn item shows on the character. Otherwise it is hidden there, and
        // its pick button shows only if the level allows that id.
        for (int i = 0; i < 4; i++)
        {
            if (DaoJuUseList.Contains (i + 1))
            {
                DaoJuShowList[i].SetActive(true);
            }
            else
            {
                if (CurrentClckList.Contains (i + 1))
                {
                    ClickDaoJuList[i].SetActive(true);

                }
                else
                {
                    ClickDaoJuList[i].SetActive(false);

                }
                DaoJuShowList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the worn flag of the given item id; ids outside 1 to 4 change nothing.
    /// </summary>
    public void ChangeDaoJuUse (int id)
    {
        switch (id)
        {
            case 1:
                if (haveLeft)
                {
                    haveLeft = false;
                }
                break;
            case 2:
                if (HaveRight)
                {
                    HaveRight = false;
                }
                break;
            case 3:

                if (HaveHat)
                {
                    HaveHat = false;
                }
                break;
            case 4:
                if (haveMap)
                {
                    haveMap = false;
                }
                break;
        }
    }

// 切场
    public void SetQieChang ()
    {
        CreatQie (QieChangObj,1.3f);
    }

    // 读取配置表
    public void loadLevelTable ()
    {
        // 每次加载都写一次关卡数
        LevelId = PlayerAccountDB.CurrentLevel;
     

        OverPanelZheZhao.SetActive (false);
        
        info = LoadGameConfigDB.Instance.LoadLevel (LevelId);
        
        UmengAnalytics.Instence.AnalyticsStartLvel ("Level_" + LevelId);

        // Hides every pick button and worn item. DaoJuShowList is indexed by ClickDaoJuList's
        // count, so it must be at least as long.
        for (int i = 0; i < ClickDaoJuList.Count; i++)
        {
            ClickDaoJuList[i].SetActive(false);
            DaoJuShowList[i].SetActive(false);

        }


        CurrentClckList = info.HaveProIdpList;


        for (int i = 0; i < info.HaveProIdpList.Count; i++)
        {
            if (info.HaveProIdpList[i] == 1)
            {
                ClickDaoJuList[0].SetActive(true);
            }
            else if (info.HaveProIdpList[i] == 2)
            {
                ClickDaoJuList[1].SetActive(true);

            }
            else if (info.HaveProIdpList[i] == 3)
            {
                ClickDaoJuList[2].SetActive(true);

            }
            else if (info.HaveProIdpList[i] == 4)
            {
                ClickDaoJuList[3].SetActive(true);
            }
        }

        // 步数
        MoveCount = 0;
        // 赋值颜色

        for (int i = 0; i < ExpAllImageLst.Count; i++)
        {
            // Every body image starts as color_3. Target and end images take color_1 to color_5
            // from the config id, and any other id leaves their previous color.
            AllImageLst[i].color = color_3;

            if (info.colorIdList[i] == 1)
            {
                ExpAllImageLst[i].color = color_1;
                OverExpAllImageLst[i].color = color_1;
            }
            else if (info.colorIdList[i] == 2)
            {
                ExpAllImageLst[i].color = color_2;
                OverExpAllImageLst[i].color = color_2;
            }
            else if (info.colorIdList[i] == 3)
            {
                ExpAllImageLst[i].color = color_3;
                OverExpAllImageLst[i].color = color_3;
            }
            else if (info.colorIdList[i] == 4)
            {
                ExpAllImageLst[i].color = color_4;
                OverExpAllImageLst[i].color = color_4;
            }

            else if(info.colorIdList[i] == 5)
            {
                ExpAllImageLst[i].color = color_5;
                OverExpAllImageLst[i].color = color_5;
            }
        }

        LevelText.text=LevelId.ToString ();

        
        BestCountText.text=info.ThreeStarCount.ToString ();


        MoveCountText.text=MoveCount.ToString ();




        // Clears worn items, masks and flags so the new level starts with nothing on.
        NotChangeList.Clear();
        DaoJuUseList.Clear();


        haveLeft = false;
        HaveRight = false;
        haveMap = false;
        HaveHat = false;
    }

    // 换颜色
    public void ChangeColor (int id)
    {
        // Counts a move, masks the indices under each worn item and blocks input for 0.7 s. The
        // animators play states named from id, e.g. Color2 and seban2, and the colors change 0.5 s
        // later.
        MoveCount++;
        MoveCountText.text=MoveCount.ToString();
        // 判断佩戴道具

        NotChangeList.Clear();


        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayColor();
        }

        if (HaveHat)
        {
            ChangeList (HatList);
        }
        if(haveMap)
        {
            ChangeList (MapList);
        }
        if (HaveRight)
        {
            ChangeList (RightEyeList);
        }
        if (haveLeft)
        {
            ChangeList (LeftEyeList);
        }
        
        SetZheZhao (0.7f);

        m_playerAnimator.Play("Color" + id);
        m_BoxAnimator.Play("seban" + id);


        Invoke("ChangeCurrentColor",0.5f);

        
        
    }

    // 换颜色
    public void ChangeCurrentColor ()
    {
        // Applies currentColor to every unmasked body image, then resyncs the item display and
        // checks for a win.
        for (int i = 0; i < AllImageLst.Count; i++)
        {
            if (!NotChangeList.Contains (i))
            {
                AllImageLst[i].color = currentColor;
            }
        }
        
        NotShowDaoJu();
        
        ContrastRausuit ();
    }



    public void ChangeList (List<int> elementList)
    {
        for (int i = 0; i <  elementList.Count; i++)
        {
            if (!NotChangeList.Contains (elementList[i]))
            {
                NotChangeList.Add (elementList[i]);

            }
        }
    }


    // 对比数据是否正确

    public void ContrastRausuit ()
    {
        // There is no win while any item is worn; otherwise every body color must exactly equal
        // its target.
        if (haveLeft)
        {
            return;
        }
        if (HaveRight)
        {
            return;
        }
        if (HaveHat)
        {
            return;
        }
        if (haveMap)
        {
            return;
        }

        for (int i = 0; i < AllImageLst.Count; i++)
        {
            if (AllImageLst[i].color != ExpAllImageLst[i].color)
            {
                return;
            }
        }
        // 获胜
        
        CurrentLevelHaveStar ();

    }


// 保存关卡胜利是获得的星级
    public void CurrentLevelHaveStar ()
    {
        // Beating a level above the stored maximum raises that maximum and logs the unlock event.
        if(LevelId>PlayerAccountDB.CurrentMaxLevel)
        {
            PlayerAccountDB.SetCurrentMaxLevel (LevelId);
             UmengAnalytics.Instence.AnalyticsEvent ("Level_" + LevelId);
        }
        UmengAnalytics.Instence.AnalyticsFinishLvel ("Level_" + LevelId);

        // Stars come from move limits: with limits 5, 8 and 12, 7 moves gives 2 stars and 13 gives
        // 0.
        if (MoveCount <= info.ThreeStarCount)
        {
            CurrentStarCount = 3;
        }
        else if (MoveCount <= info.TwoStarCount)
        {
            CurrentStarCount = 2;
        }
        else if (MoveCount <= info.OneStarCount)
        {
            CurrentStarCount = 1;
        }
        else
        {
            CurrentStarCount = 0;
        }

        LevelBestStarDic = PlayerLevelTimeDB.Instance.GetDict();
        // The best-stars dictionary must already hold an entry for LevelId for this read.
        bestStarCount = LevelBestStarDic[LevelId];


        LevelCurrentStarDic = PlayerLevelCurrentTimeDB.Instance.GetDict();
        // The latest result is always saved. The best is saved only on improvement, and the star
        // total grows by the gain, e.g. best 1 then 3 adds 2.
        LevelCurrentStarDic[LevelId] = CurrentStarCount;
        PlayerLevelCurrentTimeDB.Instance.SaveTime (LevelCurrentStarDic);

        if (bestStarCount < CurrentStarCount)
        {
            LevelBestStarDic[LevelId] = CurrentStarCount;
            // 星星总数
            PlayerAccountDB.AddStarCount (CurrentStarCount - bestStarCount);
            PlayerLevelTimeDB.Instance.SaveTime (LevelBestStarDic);
        }

     


        // Shows the mask to block input; this method does not hide it again.
        OverPanelZheZhao.SetActive(true);


        // Outside the tutorial, it plays zhiying10 and the pass sound and opens the result after 2
        // s. In the tutorial it acts only from step 3 on: the result opens after 3.5 s and the
        // first-run flag becomes 1.
        if (PlayerAccountDB.FirstEnterGame != 0)
        {
            m_ZhiYinAnimator.Play("zhiying10");
            if (VoiceContorller.Instence != null)
            {
                VoiceContorller.Instence.PlayTongGuan();
            }
            Invoke("m_GameOver", 2f);
        }
        else
        {
            if (zhiyinCount >= 3)
            {
                Invoke("m_GameOver", 3.5f);
                if (VoiceContorller.Instence != null)
                {
                    VoiceContorller.Instence.PlayTongGuan();
                }
                PlayerAccountDB.SetFirstEnterGame (1);
            }
        }



     

    }




    public void m_GameOver ()
    {
        // Invoked by name; hands the final stars and moves to the game-over panel, then requests
        // the end-of-level ad.
        UI_GameOver.Insternce.Win_JieSuan (CurrentStarCount, MoveCount);
        PlayAd ();
    }

    public void PlayAd ()
    {
        UI_GameOver.Insternce.OverPlayAd (AdEnum.Over);
    }


    // 开启遮罩
    public void SetZheZhao (float timer)
    {
        OverPanelZheZhao.SetActive(true);
        Invoke("SetCanClick",timer);

        
    }
    public void SetCanClick ()
    {
        OverPanelZheZhao.SetActive(false);

    }


}
