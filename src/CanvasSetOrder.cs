/*
 * Applies the `order` value once at Start. As UI, it makes sure a Canvas exists and forces that
 * Canvas to sort by `order`. Otherwise, it gives the same sorting order to every Renderer on this
 * object and its children.
 */
using UnityEngine;

/// <summary> 任何物体 添加此脚本  调整显示优先级  调整特效与UI的显示层级   修改名  CanvasSetOrder </summary>
public class CanvasSetOrder : MonoBehaviour
{

    public int order;
    public bool isUI = true;

    private void Start()
    {
        if (isUI)
        {
            Canvas theCanvas = GetComponent<Canvas>();
            if (theCanvas == null)
                theCanvas = gameObject.AddComponent<Canvas>();
            Debug.Log(order + this.name);
            theCanvas.overrideSorting = true;
            theCanvas.sortingOrder = order;
        }
        else
        {
            Renderer[] curRenderers = this.GetComponentsInChildren<Renderer>();
            Debug.Log(order + this.name);
            foreach (Renderer renderer in curRenderers)
            {
                renderer.sortingOrder = order;
            }
        }
    }

}
