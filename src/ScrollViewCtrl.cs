/*
 * Snaps a horizontal ScrollRect so that each content child is one page. Every frame the child
 * count is turned into evenly spaced normalized positions, and outside a drag the scroll eases
 * toward the chosen page. OnEndDrag moves one page in the drag direction once the scroll position
 * passes a threshold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; 

public class ScrollViewCtrl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    List<float> pages = new List<float>();      // 都会变成下一页的索引
    private ScrollRect rect;      // 对应滑动框

    public float smooting = 10; //滑动顺滑度
    private float targethorizontal= 0;// 滑动最终值
    private bool isDrag = false;       // 拖拽中
    private int index = 0;             // 目标索引
    private float preX;
    private float endX;


    void Start()
    {
        rect = transform.GetComponent<ScrollRect>();
        UpdatePages();
    }

    void Update()
    {
        // Every child counts, active or not, and the positions are rebuilt only when the child
        // count changes.
        UpdatePages();
        if (!isDrag && pages.Count > 0)
        {
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        preX = eventData.position.x;
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        endX = eventData.position.x;
        isDrag = false;
        float posX = rect.horizontalNormalizedPosition;
        // Example: 4 pages at index 0 need posX above 1/8, and a leftward finger then moves to
        // index 1 (position 1/3). Dragging right back requires posX above 1/(2*(4-1)) = 1/6.
        if (posX > 1f / (2 * (pages.Count - index)) && endX < preX)
        {
            index += 1;
            if (index > pages.Count - 1)
            {
                index = pages.Count - 1;
            }
        }

        if (posX > 1f / (2 * (pages.Count - index)) && endX > preX)
        {
            index -= 1;
            if (index < 0)
            {
                index = 0;
            }
        }
        targethorizontal = pages[index];
    }

    void UpdatePages()
    {
        int count = rect.content.childCount;
        if (pages.Count != count && count != 0)
        {
            pages.Clear();
            for (int i = 0; i < count; i++)
            {
                float page = 0;
                if (count != 1)
                {
                    // Example: 4 children give positions 0, 1/3, 2/3 and 1; a single child gives
                    // 0, which avoids dividing by zero.
                    page = (float)i / (count - 1);
                }
                pages.Add(page);
            }
        }
    }

}
