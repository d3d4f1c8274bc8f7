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
    float frameAngle;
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
        frameAngle = Time.deltaTime * rotateSpeed;
        // Turns clockwise by rotateSpeed degrees a second.
        rectTransform.Rotate(new Vector3(0, 0, -frameAngle));
    }
}
