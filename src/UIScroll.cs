/*
 * Shows a long vertical list through a fixed pool of row objects inside a masked area. Start
 * clones the content template to cover the mask plus three spare rows and passes the pool to
 * listContentMane, so Start must run before reset, setItemTimes or setSeigenTime. Update turns
 * touch or mouse drags that began while mouseOver was set into movement of contentViewRT, glides
 * on with decaying speed after release, then clamps the position. Rows that scroll out at one end
 * are moved to the other and refilled through itemUpdate, with scrollNum holding the item index
 * just below the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScroll : MonoBehaviour
{
    public RectTransform maskRT;
    public ExtendsListContentMane listContentMane;
    public GameObject contentView;
    public RectTransform contentViewRT;
    /// <summary>
    /// Item index shown by each pool slot; written only when the slot is visible, so a hidden slot
    /// keeps its last shown index.
    /// </summary>
    private GameObject[] contentList;
    private int[] contentListID;
    /// <summary>
    /// Index assigned to each slot even when it is out of range and hidden, so setSeigenTime can
    /// re-check slots against a new limit.
    /// </summary>
    private int[] realContentListID;
    public GameObject content;
    /// <summary>
    /// Height of contentViewRT's rect, used as the row height and as the per-frame drag limit.
    /// </summary>
    private float contentH;
    /// <summary>
    /// Row pitch: each row sits this far below the previous one.
    /// </summary>
    private float contentSpaceH;
    private float maskH;
    [HideInInspector]
    public int itemTimes;
    private int makeListTimes;
    /// <summary>
    /// Per finger id 0 to 2: whether a press that began while mouseOver was set is being tracked,
    /// and its last position; the mouse uses slot 0.
    /// </summary>
    private bool[] tTouchOn;
    private Vector3[] tMousePos;
    public ButtonScriptEnter canvasBSEnter;
    private int scrollNum;
    float lastContentViewY;
    int seigenTimes;
    private Vector3 scrollVelocity;
    /// <summary>
    /// Static, so it is shared by every UIScroll instance; only the button callbacks at the end of
    /// the class change it.
    /// </summary>
    private static bool mouseOver;

    void Start()
    {
        tTouchOn = new bool[3];
        tMousePos = new Vector3[3];

        contentH = contentViewRT.rect.height;
        contentSpaceH = contentH + 20;

        canvasBSEnter.enter = new ButtonScriptEnter.enterFunc(buttonEnter);
        canvasBSEnter.exit = new ButtonScriptEnter.exitFunc(buttonExit);

        maskH = maskRT.rect.height;

        // Enough rows to cover the mask plus three spare. Example: maskH 600 and contentH 80 give
        // a pitch of 100, so 6 + 3 = 9 rows.
        makeListTimes = (int)(maskH / contentSpaceH) + 3;

        contentList = new GameObject[makeListTimes];
        contentListID = new int[makeListTimes];
        realContentListID = new int[makeListTimes];

        for (int i = 0; i < makeListTimes; i++)
        {
            GameObject g = Instantiate(content, Vector3.zero, Quaternion.identity) as GameObject;
            g.transform.SetParent(contentView.transform);
            g.transform.localPosition = new Vector3(0.0f, -i * contentSpaceH, 0.0f);
            g.transform.localScale = Vector3.one;

            contentList[i] = g;
        }
        // The template is destroyed once cloned, so only the pool remains and Start cannot rebuild
        // it.
        Destroy(content);

        Vector3 pos = contentViewRT.localPosition;
        // Matches the lower clamp in Update, so the list starts at its top limit.
        pos.y = -100.0f;
        contentViewRT.localPosition = pos;

        listContentMane.setContentList(contentList);
    }

    /// <summary>
    /// Puts the view and every row back at their start positions and refills from item 0 with the
    /// current itemTimes. lastContentViewY is set to the same y so the next Update does not treat
    /// the jump as a scroll.
    /// </summary>
    public void reset()
    {
        scrollNum = 0;

        Vector3 p = contentViewRT.localPosition;
        lastContentViewY = p.y = -100.0f;
        contentViewRT.localPosition = p;
        for (int i = 0; i < makeListTimes; i++)
        {
            contentList[i].transform.localPosition = new Vector3(0.0f, -i * contentSpaceH, 0.0f);
        }
        setItemTimes(itemTimes);
    }

    /// <summary>
    /// Sets both the item count and the shown limit, then fills slot i with item i. Slots whose
    /// index exceeds seigenTimes are hidden; afterwards scrollNum equals makeListTimes, the index
    /// of the first item below the pool.
    /// </summary>
    public void setItemTimes(int times)
    {
        seigenTimes = itemTimes = times;

        scrollNum = 0;
        for (int i = 0; i < makeListTimes; i++)
        {
            contentUpdMax(contentList[i], i);
            scrollNum++;
        }
    }
    /// <summary>
    /// Changes only the shown limit, capped at itemTimes, and re-renders each slot from
    /// realContentListID without moving rows or touching scrollNum, so rows past the new limit hide
    /// and rows within it reappear.
    /// </summary>
    public void setSeigenTime(int times)
    {
        seigenTimes = times;
        if (seigenTimes > itemTimes)
        {
            seigenTimes = itemTimes;
        }

        for (int i = 0; i < makeListTimes; i++)
        {
            contentReUpdMax(contentList[i], i);
        }
    }

    public int[] getContentListID()
    {
        return contentListID;
    }
    public int getContentIDFromListID(int i)
    {
        return contentListID[i];
    }

    void Update()
    {
        //fingerId: 指を識別するための値
        //position: この指がスクリーン上のどの位置にあったか
        //deltaPosition: 最後のフレームで指が動いた量
        //deltaTime: 最後のフレーム以来の経過時間
        //tapCount: タップの回数
        //phase: 指がどんな動きをしたか
        //  Began: タッチが始まった
        //  Moved: 指が動いた
        //  Stationary: 指は画面上にあったがずっと同じ場所にあった
        //  Ended: 指が画面から離れた(タッチの終わり)
        //  Canceled: タッチをキャンセルした

        bool dragging = false;
        float moveY = 0;
        float moveY_minus = 0;
        foreach (Touch t in Input.touches)
        {
            int fingerId = t.fingerId;
            // break ends the whole loop, so touches listed after a finger id above 2 are ignored
            // this frame; the tracking arrays hold three entries.
            if (fingerId > 2) break;

            Vector3 mPos = t.position;

            switch (t.phase) //指の状態で分岐
            {
                case TouchPhase.Began:
                    if (mouseOver)
                    {
                        tTouchOn[fingerId] = true;
                        tMousePos[fingerId] = t.position;
                    }
                    break;
                default:
                    if (tTouchOn[fingerId])
                    {
                        if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                        {
                            tTouchOn[fingerId] = false;
                            break;
                        }

                        // Negated movement since last frame. Across fingers, moveY keeps the
                        // largest positive value and moveY_minus the most negative, each capped at
                        // one row height, and the two are summed below.
                        Vector3 tPosD = -(mPos - tMousePos[fingerId]);
                        if (tPosD.y > moveY)
                        {
                            moveY = tPosD.y;
                            if (moveY > contentH)
                            {
                                moveY = contentH;
                            }
                        }
                        if (tPosD.y < moveY_minus)
                        {
                            moveY_minus = tPosD.y;
                            if (moveY_minus < -contentH)
                            {
                                moveY_minus = -contentH;
                            }
                        }
                        tMousePos[fingerId] = mPos;
                        dragging = true;
                    }
                    break;
            }
        }

        //マウス操作
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mPos = Input.mousePosition;

                if (mouseOver)
                {
                    tTouchOn[0] = true;
                    tMousePos[0] = mPos;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                tTouchOn[0] = false;
            }
            else if (tTouchOn[0])
            {
                Vector3 mPos = Input.mousePosition;

                Vector3 tPosD = -(mPos - tMousePos[0]);
                // As with touch, the move is capped at one row height in both directions.
                moveY = tPosD.y;
                if (moveY > contentH)
                {
                    moveY = contentH;
                }
                if (moveY < -contentH)
                {
                    moveY = -contentH;
                }

                tMousePos[0] = mPos;
                dragging = true;
            }
        }

        if (dragging)
        {
            Vector3 m = contentViewRT.transform.position;
            // Example: a finger moving up 30 pixels gives tPosD.y of -30, so moveY_minus is -30
            // and the view rises by 30.
            m.y -= moveY + moveY_minus;
            contentViewRT.transform.position = m;

            // This frame's movement becomes the glide speed used after release.
            scrollVelocity.y = moveY + moveY_minus;
        }
        else
        {
            contentViewRT.transform.position -= scrollVelocity;
            // Speed shrinks by 8 times the frame time each frame, about 13 percent per frame at 60
            // fps.
            scrollVelocity.y -= scrollVelocity.y * 8 * Time.deltaTime;
        }

        Vector3 pos = contentViewRT.localPosition;
        // No movement since the last check means no clamping or row recycling is needed.
        if (lastContentViewY == pos.y) return;

        int listUp = 0;
        // Upper limit equals pitch times (seigenTimes + 1) minus maskH. Example: pitch 100,
        // seigenTimes 50 and maskH 600 give 4500.
        if (pos.y > contentSpaceH * seigenTimes - maskH + contentH + 20)
        {
            pos.y = contentSpaceH * seigenTimes - maskH + contentH + 20;
            contentViewRT.localPosition = pos;
        }
        if (pos.y < -100)
        {
            pos.y = -100;
            contentViewRT.localPosition = pos;
        }
        // Compared after clamping, so the direction reflects the clamped position.
        if (lastContentViewY < pos.y)
        {
            listUp = 1;
        }
        else if (lastContentViewY > pos.y)
        {
            listUp = -1;
        }
        lastContentViewY = pos.y;

        if (listUp != 0)
        {
            for (int i = 0; i < makeListTimes; i++)
            {
                // Row position in the view's parent space: row local y plus view local y.
                Vector3 posi = contentList[i].transform.localPosition + pos;
                if (listUp == 1)
                {
                    // Moving up: a row more than contentH + 40 above the origin jumps down by the
                    // whole pool height and takes item scrollNum, then scrollNum advances.
                    // Example: 9 rows showing 0 to 8 with scrollNum 9; the top row becomes item 9
                    // and scrollNum becomes 10.
                    if (posi.y > contentH + 40)
                    {
                        contentList[i].transform.localPosition -= Vector3.up * contentSpaceH * makeListTimes;
                        contentUpdMax(contentList[i], i);
                        scrollNum++;
                    }
                }
                else
                {
                    // Moving down is the reverse. scrollNum is decremented before the refill, so
                    // the row returning to the top gets scrollNum - makeListTimes; in the example
                    // above it goes back to item 0 with scrollNum 9.
                    if (posi.y < -contentSpaceH * (makeListTimes - 1.1f))
                    {
                        contentList[i].transform.localPosition += Vector3.up * contentSpaceH * makeListTimes;
                        scrollNum--;
                        contentUpdMin(contentList[i], i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills a row that moved to the top; a negative index, above the first item, hides it.
    /// </summary>
    void contentUpdMin(GameObject content, int i)
    {
        if (scrollNum - makeListTimes >= 0)
        {
            if(!content.activeInHierarchy){
                content.gameObject.SetActive(true);
            }
            contentListID[i] = scrollNum - makeListTimes;
            listContentMane.itemUpdate(content, i, scrollNum - makeListTimes);
        }
        else
        {
            content.gameObject.SetActive(false);
        }
        realContentListID[i] = scrollNum - makeListTimes;
    }
    /// <summary>
    /// Fills a row with item scrollNum, hiding it once the index passes seigenTimes.
    /// </summary>
    void contentUpdMax(GameObject content, int i)
    {
        if (scrollNum <= seigenTimes)
        {
            if (!content.activeInHierarchy)
            {
                content.gameObject.SetActive(true);
            }
            contentListID[i] = scrollNum;
            listContentMane.itemUpdate(content, i, scrollNum);
        }
        else
        {
            content.gameObject.SetActive(false);
        }
        realContentListID[i] = scrollNum;
    }
    /// <summary>
    /// Re-renders a slot from its stored index, showing it only for indices from 0 to seigenTimes.
    /// </summary>
    void contentReUpdMax(GameObject content, int i)
    {
        int n = realContentListID[i];

        if (n <= seigenTimes && n >= 0)
        {
            if (!content.activeInHierarchy)
            {
                content.gameObject.SetActive(true);
            }
            contentListID[i] = n;
            listContentMane.itemUpdate(content, i, n);
        }
        else
        {
            content.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// These callbacks only set mouseOver and ignore their argument; buttonDown and buttonUp below
    /// do the same without one.
    /// </summary>
    public void buttonEnter(int t)
    {
        mouseOver = true;
    }

    public void buttonExit(int t)
    {
        mouseOver = false;
    }

    public void buttonUp()
    {
        mouseOver = false;
    }
    public void buttonDown()
    {
        mouseOver = true;
    }
}
