using UnityEngine.UI;

/// <summary>
/// Turns the camera arm with the slider while it is dragged.
/// </summary>
public class DragState : State
{
    Slider slider;

    public override void Enter()
    {
        base.Enter();
        slider = FindObjectOfType<SlideController>().GetComponent<Slider>();
        gm.camRotation.setDragRotationMinMax();
    }

    void Update()
    {
        gm.camRotation.setCurrentDragRotation(slider.value);
    }
}
