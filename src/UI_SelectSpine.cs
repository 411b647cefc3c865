/*
 * Level button that keeps one child of SpineList active at a time and passes its drag events on to
 * m_bo. Pressing shows child 1 and releasing shows child 2, but only when m_state is at least 1
 * and ButtonID is above the stored maximum level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary> 关卡界面的按钮 class 用 </summary>
public class UI_SelectSpine : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    //可选列表类型， 0图片，1动画-按下，2动画-抬起，3消失
    public List<GameObject> SpineList = new List<GameObject>();
    //按钮id
    public int ButtonID;

    //Panel
    public Panel_SelectLevel m_bo;
    //按钮颜色
    public Color ColorOnDown = Color.green;
    public Color ColorOnUp = Color.white;
    //动画按钮状态 0关，1开，2绿，3歇火
    public int m_state;




    bool isDrag=false;

    void Start()
    {
    }

    public void Btn_OnDown()
    {
        // isDrag blocks only the press effect while dragging; release still switches.
        if ((!isDrag) && m_state >= 1 && PlayerAccountDB.CurrentMaxLevel < ButtonID)
        {
            //播放动画
            ShowSpine(1);
        }
    }

    public void Btn_OnUp()
    {
        if (m_state >= 1 && PlayerAccountDB.CurrentMaxLevel < ButtonID)
        {
            ShowSpine(2);
        }
    }

    /// <summary>
    /// Activates SpineList[index] and deactivates every other child; an index outside the list
    /// hides them all.
    /// </summary>
    public void ShowSpine(int index)
    {
        for (int i = 0; i < SpineList.Count; i++)
        {
            if (i == index)
            {
                SpineList[i].SetActive(true);

            }
            else
            {
                SpineList[i].SetActive(false);

            }
        }

    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        // Forwarded first so m_bo sees the drag start; the flag then stays set until OnEndDrag.
        m_bo.OnBeginDrag(eventData);
        isDrag = true;

    }

    public void OnDrag(PointerEventData eventData)
    {
        m_bo.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        m_bo.OnEndDrag(eventData);
        isDrag = false;
    }
}
