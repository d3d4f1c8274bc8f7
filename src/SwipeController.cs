/*
 * Reads touches each frame and turns a mostly horizontal swipe of at least a quarter of the screen
 * width into a page change on the PageManager attached to the same object. A right-to-left swipe
 * shows the next page and a left-to-right swipe the previous one, each only when PageManager's
 * flags allow it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour
{
    /// <summary>
    /// The minimum swipe is a quarter of the screen width, measured at Start.
    /// </summary>
    float minSwipeDist;
    Vector2 startTouchPos;
    Vector2 endTouchPos;
    PageManager pageManager;
    // Start is called before the first frame update
    void Start()
    {
        // For example, a 1080-pixel-wide screen needs a swipe of at least 270 pixels.
        minSwipeDist = Screen.width * 0.25f;
        startTouchPos = Vector2.zero;
        endTouchPos = Vector2.zero;
        pageManager = gameObject.GetComponent<PageManager>();
    }

    // Update is called once per frame
    void Update()
    {
        SwipeInput();
    }

    void SwipeInput()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                startTouchPos = touch.position;
            }
            else if (!startTouchPos.Equals(Vector2.zero))
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    endTouchPos = touch.position;
                    if (CheckMinimumSwipeDistance() && IsHorizontalSwipe())
                    {
                        // A negative x change means the finger moved left.
                        if (endTouchPos.x - startTouchPos.x < 0.0f)
                        {
                            // Go to next page
                            if (pageManager.nextCheck)
                            {
                                pageManager.NextMap();
                            }
                        }
                        else
                        {
                            // Go to previous page
                            if (pageManager.prevCheck)
                            {
                                pageManager.PrevMap();
                            }
                        }
                    }
                }
            }
        }
    }

    bool IsHorizontalSwipe()
    {
        // A swipe counts as horizontal when the x distance is more than half the y distance; for
        // example, dx 300 and dy 500 give 600 > 500, which passes.
        return 2 * Mathf.Abs(startTouchPos.x - endTouchPos.x) > Mathf.Abs(startTouchPos.y - endTouchPos.y);
    }

    bool CheckMinimumSwipeDistance()
    {
        return Vector2.Distance(startTouchPos, endTouchPos) >= minSwipeDist;
    }
}
