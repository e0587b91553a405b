/*
 * Slides a UI panel in from one side. A click handler moves the panel 1080 units to the left or
 * right of its current anchored position and shows it; Update then moves it back 80 units per
 * frame until it snaps to where it started. Only one panel is tracked at a time, through
 * pagingPanel and oldPostion.
 */
using UnityEngine;

public class PagingEffect : MonoBehaviour
{
    /// <summary>
    /// Step size in anchored units per frame, so the motion depends on frame rate, not time. From
    /// 1080 away, 13 steps leave the panel 40 short, and the fourteenth frame snaps it home.
    /// </summary>
    private int speed = 80;
    private GameObject pagingPanel;
    private bool openAnimation;
    private Vector2 oldPostion;
    private bool isLeft;
    void Start()
    {

    }
    void Update()
    {
        if (openAnimation)
        {
            OpenAnimation();
        }
    }
    public void ClickOpenPanel_Left(GameObject panel)
    {
        isLeft = true;
        pagingPanel = panel;
        // The position at click time becomes the target, so the panel should be resting in its
        // proper place when this is called.
        oldPostion = pagingPanel.GetComponent<RectTransform>().anchoredPosition;
        pagingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldPostion.x - 1080, oldPostion.y);
        pagingPanel.SetActive(true);
        openAnimation = true;
    }
    public void ClickOpenPanel_Right(GameObject panel)
    {
        isLeft = false;
        pagingPanel = panel;
        oldPostion = pagingPanel.GetComponent<RectTransform>().anchoredPosition;
        pagingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldPostion.x + 1080, oldPostion.y);
        pagingPanel.SetActive(true);
        openAnimation = true;
    }
    public void OpenAnimation()
    {
        if (isLeft)
        {
            Vector2 nowPostion = pagingPanel.GetComponent<RectTransform>().anchoredPosition;
            // Snaps once the panel is within one step of the target, so the last move never
            // overshoots.
            if (nowPostion.x >= oldPostion.x - speed)
            {
                pagingPanel.GetComponent<RectTransform>().anchoredPosition = oldPostion;
                openAnimation = false;
            }
            else
            {
                pagingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(nowPostion.x + speed, nowPostion.y);
            }
        }
        else
        {
            Vector2 nowPostion = pagingPanel.GetComponent<RectTransform>().anchoredPosition;
            if (nowPostion.x <= oldPostion.x + speed)
            {
                pagingPanel.GetComponent<RectTransform>().anchoredPosition = oldPostion;
                openAnimation = false;
            }
            else
            {
                pagingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(nowPostion.x - speed, nowPostion.y);
            }
        }
    }
}
