/*
 * Pages the level select horizontally. While dragging, m_Content follows the finger from the
 * current page's position; on release it snaps to a page, moving at most one page and staying
 * within the children of m_Content.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary> 选择关卡 左右拖动翻页 </summary>
public class Panel_SelectLevel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // 所有页的父节点 每个子节点一页
    public Transform m_Content;

    // 每页的宽度
    public float PageWidth = 1080;

    // 拖动超过这个距离才翻页
    public float MinDragDistance = 100;

    public int CurrentPage = 0;

    float m_DragDistance;

    public void OnBeginDrag (PointerEventData eventData)
    {
        m_DragDistance = 0;
    }

    public void OnDrag (PointerEventData eventData)
    {
        m_DragDistance += eventData.delta.x;
        m_Content.localPosition = new Vector3 (-CurrentPage * PageWidth + m_DragDistance, 0, 0);
    }

    // 向左拖是下一页 向右拖是上一页
    public void OnEndDrag (PointerEventData eventData)
    {
        // With PageWidth 1080, a drag of -150 from page 1 of 3 moves to page 2 and sets x to
        // -2160. A drag of -80 snaps back to -1080.
        if (m_DragDistance <= -MinDragDistance && CurrentPage < m_Content.childCount - 1)
        {
            CurrentPage++;
        }
        else if (m_DragDistance >= MinDragDistance && CurrentPage > 0)
        {
            CurrentPage--;
        }
        m_Content.localPosition = new Vector3 (-CurrentPage * PageWidth, 0, 0);
    }
}
