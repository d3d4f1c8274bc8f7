using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Waits for a drag: the slider is centred, unlocked and shown again.
/// </summary>
public class InputState : State
{
    public override void Enter()
    {
        base.Enter();
        SlideController slideController = FindObjectOfType<SlideController>();
        Slider slider = slideController.GetComponent<Slider>();
        slider.value = 2;
        slider.interactable = true;
        slideController.SlideShow();
    }
}
