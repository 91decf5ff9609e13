/*
 * Snaps a horizontal ScrollRect to whole pages and draws one indicator dot per page plus a moving
 * dot. The page count is the number of active content children divided by countPerPage, rounded
 * up. Each page is stored as an evenly spaced normalized position from 0 to 1. Update rebuilds the
 * pages every frame and remakes the dots when the count changes. Outside a drag it eases the
 * scroll toward targethorizontal. OnEndDrag and GotoPage choose the target page and move the
 * moving dot onto that page's dot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollPage : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Normalized horizontal positions, one per page, in page order.
    /// </summary>
    List<float> pages = new List<float>();      // 都会变成下一页的索引
    private ScrollRect rect;      // 对应滑动框

    public Transform indicatorObj;
    public GameObject indiPlat;   // 指示器平台
    public GameObject indicator;  // 指示小点
    public float indicatorDis = 50; // 小点间距
    /// <summary>
    /// Lerp factor per second; higher values settle on the target page faster.
    /// </summary>
    public float smooting = 4; //滑动顺滑度
    private float targethorizontal = 0;// 滑动最终值
    private bool isDrag = false;       // 拖拽中
    public int countPerPage = 6; // 每一页拥有的元素
    private int index = 0;             // 目标索引
    private float preX;
    private float endX;

    void Start()
    {
        rect = transform.GetComponent<ScrollRect>();
        // Pages must exist before CreateIndicator so the dot count matches. Update builds the dots
        // again when the page count changes.
        UpdatePages();
        CreateIndicator();       // 创建指示器
    }

    void Update()
    {
        // The count before the rebuild is kept so the dots are remade only when the number of
        // pages changes.
        int pageCount = pages.Count;
        UpdatePages();
        if (pages.Count != pageCount)
        {
            CreateIndicator();
        }
        if (!isDrag && pages.Count > 0)
        {
            // Each frame covers a deltaTime*smooting share of the remaining distance. It pauses
            // while dragging so the ScrollRect follows the finger.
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
        // The page count may have dropped since the last drag, so index is pulled back into range
        // first.
        if (index > pages.Count - 1)
        {
            index = pages.Count - 1;
        }
        // The threshold falls as index rises. Example: 3 pages at index 0 need posX above 1/9 ≈
        // 0.11, and a finger moving left (endX < preX) advances one page. At most one of the two
        // blocks runs, because they need opposite drag directions.
        if (posX > 1f / (3 * (pages.Count - index)) && endX < preX)
        {
            index += 1;
            if (index > pages.Count - 1)
            {
                index = pages.Count - 1;
            }
        }

        if (posX > 1f / (3 * (pages.Count - index)) && endX > preX)
        {
            index -= 1;
            if (index < 0)
            {
                index = 0;
            }
        }
        targethorizontal = pages[index];

        // The moving dot is always the last child, so it is placed on the page dot at position
        // index.
        indicatorObj.GetChild(indicatorObj.childCount - 1).localPosition = indicatorObj.GetChild(index).localPosition;
    }


    /// <summary>
    /// Expects idx between 0 and pages.Count - 1. Only the target is set; Update then eases the
    /// scroll there.
    /// </summary>
    public void GotoPage(int idx)
    {
        index = idx;
        targethorizontal = pages[index];
        indicatorObj.GetChild(indicatorObj.childCount - 1).localPosition = indicatorObj.GetChild(index).localPosition;
    }

    void UpdatePages()
    {
        int count = rect.content.childCount;
        int countActiveChild = 0;
        for (int i = 0; i < count; i++)
        {
            if (rect.content.GetChild(i).gameObject.activeSelf)
                countActiveChild++;
        }

        // Example: 13 active children with 6 per page give 3 pages at positions 0, 0.5 and 1.
        count = Mathf.CeilToInt(countActiveChild * 1.0f / countPerPage);
        // When no child is active, the old pages are kept, so the snap targets and dots stay as
        // they were.
        if (pages.Count != count && count != 0)
        {
            pages.Clear();
            for (int i = 0; i < count; i++)
            {
                float page = 0;
                // A single page sits at 0, which also avoids dividing by zero.
                if (count != 1)
                {
                    page = (float)i / (count - 1);
                }
                pages.Add(page);
            }
        }
    }

    /// <summary>
    /// 创建指示器
    /// </summary>
    void CreateIndicator()
    {
        float posX = 0;
        if (pages.Count > 0)
        {
            // The dots of the old page count go first, so the moving dot stays the last child.
            while (indicatorObj.childCount > 0)
            {
                // DestroyImmediate drops childCount at once; Destroy would only remove the child
                // at frame end and this loop would never finish.
                DestroyImmediate(indicatorObj.GetChild(0).gameObject);
            }
            // The dots are centred on the indicator's origin. Example: 3 pages with spacing 50 sit
            // at -50, 0, 50; 4 pages start at (0.5 - 2) * 50 = -75, giving -75, -25, 25, 75.
            int res = pages.Count % 2;
            int num = pages.Count / 2;
            if (res == 1)
            {
                posX = -num * indicatorDis;
            }
            else
            {
                posX = (0.5f - num) * indicatorDis;
            }

            for (int i = 0; i < pages.Count; i++)
            {
                GameObject go = Instantiate(indiPlat);
                go.transform.SetParent(indicatorObj);
                go.transform.localPosition = new Vector3(posX + i * indicatorDis, 0, 0);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }

            GameObject indGo = Instantiate(indicator);
            indGo.transform.SetParent(indicatorObj);
            // The moving dot starts on the first page's dot.
            indGo.transform.localPosition = indicatorObj.GetChild(0).localPosition;
            indGo.transform.localEulerAngles = Vector3.zero;
            indGo.transform.localScale = Vector3.one;
        }
    }


}
