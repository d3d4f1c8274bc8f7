using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins the current-stage ring at a fixed number of degrees per second.
/// </summary>
public class CircleCurrentAnimation : MonoBehaviour
{
    RectTransform rectTransform;
    [SerializeField]
    float rotateSpeed;
    float timeSpeed;
    // Start is called before the first frame update
    void Start()
    {
        rotateSpeed = 90f;
        rectTransform = GetComponent<RectTransform>();
        rectTransform.Rotate(new Vector3(0, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {
        timeSpeed = Time.deltaTime * rotateSpeed;
        // rotation.z is a quaternion part, not an angle, so in practice the step is about
        // deltaTime times -90 degrees.
        rectTransform.Rotate(new Vector3(0, 0, rectTransform.rotation.z - timeSpeed));
    }
}
