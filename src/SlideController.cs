/*
 * Ties a five-step UI slider to the GameManager's states. While input or dragging is active, each
 * frame highlights the dot nearest the slider value. Beginning a drag from InputState moves to
 * DragState, and ending one moves to EndDragState. SlideHide and SlideShow fade the dots, handle
 * and background with coroutines, turning the handle's raycast target off before hiding and back
 * on only once showing completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SlideController : MonoBehaviour
{
    private GameManager gm;
    private Slider slider;

    public Image p0;
    public Image p1;
    public Image p2;
    public Image p3;
    public Image p4;

    public Image handleImg;
    public Image bgImg;

    public Sprite dotSelected;
    public Sprite dot;

    public Sprite Knob;
    public Sprite KnobSelected;

    public GameObject KnobRipple;

    [SerializeField]
    private float fadeOutDelay;

    Vector3 from;
    Vector3 to;
    private RectTransform SlideHandleRectTrans;
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        slider = GetComponent<Slider>();

        from = Vector3.one;
        to = Vector3.one * 2;

        // This replaces any serialized value, so every fade step waits 0.05 seconds.
        fadeOutDelay = 0.05f;

        // Looked up by hierarchy path, so a handle with that path must exist when Start runs.
        SlideHandleRectTrans = GameObject.Find("Handle Slide Area/Handle").GetComponent<RectTransform>();
    }

    void Update()
    {
        //update dots
        if (gm.CurrentState is InputState || gm.CurrentState is DragState)
            updateDot();
    }

    //change dots
    public void updateDot()
    {
        // Rounds to the nearest step, so 2.6 lights p3; a value outside 0..4 leaves every dot
        // plain.
        int num = Mathf.RoundToInt(slider.value);

        p0.sprite = dot;
        p1.sprite = dot;
        p2.sprite = dot;
        p3.sprite = dot;
        p4.sprite = dot;

        switch (num)
        {
            case 0:
                p0.sprite = dotSelected;
                break;
            case 1:
                p1.sprite = dotSelected;
                break;
            case 2:
                p2.sprite = dotSelected;
                break;
            case 3:
                p3.sprite = dotSelected;
                break;
            case 4:
                p4.sprite = dotSelected;
                break;
        }
    }

    //begin dragging slider
    public void OnBeginDrag()
    {
        Debug.Log("Begin drag");
        if (gm.CurrentState is InputState)
        {
            // The ripple is parented to the first Canvas found and placed over the handle.
            GameObject instanceKnob = Instantiate(KnobRipple, FindObjectOfType<Canvas>().gameObject.transform);
            instanceKnob.transform.position = handleImg.transform.position;
            handleImg.sprite = KnobSelected;
            gm.ChangeState<DragState>();
        }
    }

    //end dragging slider
    public void OnEndDrag()
    {
        Debug.Log("End drag");
        // The slider is locked on every drag end, even when the state is not DragState.
        slider.interactable = false;
        if (gm.CurrentState is DragState)
        {
            handleImg.sprite = Knob;
            gm.ChangeState<EndDragState>();
        }
    }

    public void HandleClick()
    {
    }

    public void HandleExit()
    {
    }

    /// Slide Hide/Show Functions

    public void SlideHide()
    {
        // Raycasts go off before fading so the handle can't be grabbed while it disappears.
        ToggleHandleRaycastTarget(false);
        StartCoroutine("FadeOut");
    }

    //Handle button fade out
    IEnumerator FadeOut()
    {
        // All seven images take p0's colour with only alpha stepped, by 0.05 per fadeOutDelay
        // wait, from 1 down to about zero.
        Color c = p0.color;

        for (float f = 1.0f; f >= -0.05f; f -= 0.05f)
        {
            c.a = f;
            p0.color = c;
            p1.color = c;
            p2.color = c;
            p3.color = c;
            p4.color = c;
            handleImg.color = c;
            bgImg.color = c;
            yield return new WaitForSeconds(fadeOutDelay);
        }
    }

    //start button show
    public void SlideShow()
    {
        StartCoroutine("FadeIn");
    }

    //handle button in
    IEnumerator FadeIn()
    {
        Color c = p0.color;

        for (float f = 0.0f; f <= 1.0f; f += 0.05f)
        {
            c.a = f;
            p0.color = c;
            p1.color = c;
            p2.color = c;
            p3.color = c;
            p4.color = c;
            handleImg.color = c;
            bgImg.color = c;
            yield return new WaitForSeconds(fadeOutDelay);
        }
        // Float steps of 0.05 can stop just short of 1, so alpha is forced to 1 before the handle
        // becomes clickable again.
        c.a = 1;
        p0.color = c;
        p1.color = c;
        p2.color = c;
        p3.color = c;
        p4.color = c;
        handleImg.color = c;
        bgImg.color = c;
        ToggleHandleRaycastTarget(true);
    }

    public void ToggleHandleRaycastTarget(bool b)
    {
        handleImg.raycastTarget = b;
    }
}
