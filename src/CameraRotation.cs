/*
 * Drives a camera rig. SetLevelSize frames an s-by-s board and places the arm, the main background
 * and the effect objects. CameraAdjust shifts and tilts the arm from slider deltas. The Rotate
 * methods with AnimateRotation turn the rig about z while two background layers spin by randomly
 * chosen amounts. Each Rotate call only records start and target angles and a duration, so the
 * caller must then call AnimateRotation with rising elapsed time until it returns true.
 * setDragRotationMinMax must run before setCurrentDragRotation, which maps a 0..4 value onto a
 * full turn around the angle captured first.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    /// <summary>
    /// Start and target local Euler angles captured by the Rotate methods and interpolated by
    /// AnimateRotation; the Bg1 and Bg2 pairs do the same for the two background layers.
    /// </summary>
    private Vector3 newRotation;
    private Vector3 oldRotation;
    private Vector3 newRotationBg1;
    private Vector3 oldRotationBg1;
    private Vector3 newRotationBg2;
    private Vector3 oldRotationBg2;
    /// <summary>
    /// Bounds for the drag rotation, half a turn either side of the z angle read when
    /// setDragRotationMinMax ran.
    /// </summary>
    private Vector3 sliderMinRotation;
    private Vector3 sliderMaxRotation;

    private float minAngleVertical;
    private float maxAngleVertical;
    private float minVertical;
    private float maxVertical;
    /// <summary>
    /// Normalised 0..1 position between the vertical bounds and angles; SetLevelSize resets it to
    /// 0.5 and CameraAdjust keeps it clamped.
    /// </summary>
    public float ty;

    private float minAngleHorizontal;
    private float maxAngleHorizontal;
    private float minHorizontal;
    private float maxHorizontal;
    /// <summary>
    /// Normalised 0..1 position between the horizontal bounds and angles, handled the same way as
    /// ty.
    /// </summary>
    public float tx;

    private float currVertical;
    private float currAngleVertical;
    private float currHorizontal;
    private float currAngleHorizontal;

    /// <summary>
    /// Length of the current rotation, in the same units as the t passed to AnimateRotation; each
    /// Rotate method replaces it with rotate90 or rotate180.
    /// </summary>
    private float rotateDuration = 1;
    public float rotate90;
    public float rotate180;

    private bool rotateBg;
    public Transform extraArm;
    public Transform bgMain;
    public Transform bg1;
    public Transform bg2;
    public GameObject mask;

    private Animator anim;

    public GameManager GameManager;

    public GameObject confettiLeft;
    public GameObject forceLeft;
    public GameObject confettiRight;
    public GameObject forceRight;

    /// <summary>
    /// Last background pattern chosen; it starts at 0, so the first Rotate call never picks pattern
    /// 0, and no call repeats the previous pattern.
    /// </summary>
    int rand;

    public Vector3 TrembleRotation;

	// Use this for initialization
	void Start () {

        rotateBg = true;

        anim = GetComponent<Animator>();

        // Copy of the rig's starting orientation with x turned by 180 and z negated;
        // setCurrentDragRotation recomputes it the same way.
        TrembleRotation = new Vector3(transform.localEulerAngles.x + 180, transform.localEulerAngles.y, transform.localEulerAngles.z * -1);
    }
	
	// Update is called once per frame
	void Update () {
		
    }

    //set camera position
    public void SetLevelSize(int s)
    {

        Debug.Log(s);
        //calculate min and max slider area for vertical and horizontal
        transform.position = new Vector3(s / 2.0f - 0.5f, s / 2.0f - 0.5f, 0);

        // The vertical slide spans a third of the board either way, so s = 9 gives -3..3.
        minVertical = s / -3.0f;
        maxVertical = s / 3.0f;

        minAngleVertical = -40;
        maxAngleVertical = 40;

        ty = 0.5f;

        minHorizontal = -4.5f;
        maxHorizontal = 4.5f;

        // The horizontal angle runs from +30 down to -30 as tx rises, the opposite sign to the
        // position.
        minAngleHorizontal = 30;
        maxAngleHorizontal = -30;

        tx = 0.5f;

        // With ty and tx at 0.5 each current offset and angle is the midpoint of its range, which
        // is 0 for all four.
        currVertical = minVertical + (maxVertical - minVertical) * ty;
        currAngleVertical = minAngleVertical + (maxAngleVertical - minAngleVertical) * ty;

        currHorizontal = minHorizontal + (maxHorizontal - minHorizontal) * tx;
        currAngleHorizontal = minAngleHorizontal + (maxAngleHorizontal - minAngleHorizontal) * tx;

        //update background size
        extraArm.localPosition = new Vector3(currHorizontal, currVertical, -10);
        extraArm.transform.localEulerAngles = new Vector3(currAngleVertical, currAngleHorizontal, 0);

        // The main background mirrors the arm's offset on the far side (z 10 against the arm's
        // -10) and copies its tilt.
        bgMain.localPosition = new Vector3(-currHorizontal, -currVertical, 10);
        bgMain.transform.localEulerAngles = new Vector3(currAngleVertical, currAngleHorizontal, 0);

        // s = 8 gives 0.3 + 56 = 56.3 on x and y.
        bgMain.localScale = new Vector3(0.3f + (s * 0.14f * 50), 0.3f + (s * 0.14f * 50), 1);

        // Both the orthographic size and the field of view grow with s, so the framing holds
        // whichever projection the main camera uses; s = 8 gives 8.8 and 46.64 degrees.
        Camera.main.orthographicSize = s * 1.1f;
        Camera.main.fieldOfView = 20 + s * 3.33f;

        Debug.Log(s);
        // Scales each effect object's current local x and y by s/8, so s = 8 leaves it in place
        // and s = 4 halves it; because the current value is scaled, repeated calls compound.
        confettiLeft.transform.localPosition = new Vector3(confettiLeft.transform.localPosition.x * s / 8.0f, confettiLeft.transform.localPosition.y * s / 8.0f, confettiLeft.transform.localPosition.z);
        confettiRight.transform.localPosition = new Vector3(confettiRight.transform.localPosition.x * s / 8.0f, confettiRight.transform.localPosition.y * s / 8.0f, confettiRight.transform.localPosition.z);
        forceLeft.transform.localPosition = new Vector3(forceLeft.transform.localPosition.x * s / 8.0f, forceLeft.transform.localPosition.y * s / 8.0f, forceLeft.transform.localPosition.z);
        forceRight.transform.localPosition = new Vector3(forceRight.transform.localPosition.x * s / 8.0f, forceRight.transform.localPosition.y * s / 8.0f, forceRight.transform.localPosition.z);
    }

    public void RotateRight()
    {
        oldRotation = transform.localEulerAngles;
        oldRotationBg1 = bg1.transform.localEulerAngles;
        oldRotationBg2 = bg2.transform.localEulerAngles;

        // Redraws until the pattern differs from the previous one; integer Random.Range excludes
        // the upper bound, so patterns are 0..3.
        int num = Random.Range(0, 4);
        while (rand == num)
        {
            num = Random.Range(0, 4);
        }
        rand = num;

        float bg1Angle = 0;
        float bg2Angle = 0;
        // Pattern 0 keeps both layers still, 1 turns only bg1, 2 only bg2 and 3 both.
        switch (rand)
        {
            case 0:

                break;
            case 1:
                bg1Angle = 90;
                break;
            case 2:
                bg2Angle = 90;
                break;
            case 3:
                bg1Angle = 90;
                bg2Angle = 90;
                break;
        }

        // The target keeps only z, so any x and y go to 0 during the animation; backgrounds turn
        // against the rig, e.g. the rig goes z 0 to 90 while bg1 goes 0 to -90 under pattern 1.
        newRotation = new Vector3(0, 0, transform.localEulerAngles.z + 90f);
        newRotationBg1 = new Vector3(0, 0, bg1.transform.localEulerAngles.z - bg1Angle);
        newRotationBg2 = new Vector3(0, 0, bg2.transform.localEulerAngles.z - bg2Angle);
        rotateDuration = rotate90;

        Debug.Log(oldRotation +" | "+ newRotation);
    }

    public void RotateLeft()
    {
        oldRotation = transform.localEulerAngles;
        oldRotationBg1 = bg1.transform.localEulerAngles;
        oldRotationBg2 = bg2.transform.localEulerAngles;

        int num = Random.Range(0, 4);
        while (rand == num)
        {
            num = Random.Range(0, 4);
        }
        rand = num;

        float bg1Angle = 0;
        float bg2Angle = 0;
        switch(rand)
        {
            case 0:

                break;
            case 1:
                bg1Angle = 90;
                break;
            case 2:
                bg2Angle = 90;
                break;
            case 3:
                bg1Angle = 90;
                bg2Angle = 90;
                break;
        }

        // Mirror of RotateRight: the rig goes -90 and the chosen layers +90.
        newRotation = new Vector3(0, 0, transform.localEulerAngles.z - 90f);
        newRotationBg1 = new Vector3(0, 0, bg1.transform.localEulerAngles.z + bg1Angle);
        newRotationBg2 = new Vector3(0, 0, bg2.transform.localEulerAngles.z + bg2Angle);
        rotateDuration = rotate90;

        Debug.Log(oldRotation + " | " + newRotation);
    }

    public void Rotate180()
    {
        oldRotation = transform.localEulerAngles;
        oldRotationBg1 = bg1.transform.localEulerAngles;
        oldRotationBg2 = bg2.transform.localEulerAngles;

        int num = Random.Range(0, 4);
        while (rand == num)
        {
            num = Random.Range(0, 4);
        }
        rand = num;

        float bg1Angle = 0;
        float bg2Angle = 0;
        switch (rand)
        {
            case 0:

                break;
            case 1:
                bg1Angle = 180;
                break;
            case 2:
                bg2Angle = 180;
                break;
            case 3:
                bg1Angle = 180;
                bg2Angle = 180;
                break;
        }

        // Same scheme with half turns, timed by rotate180.
        newRotation = new Vector3(0, 0, transform.localEulerAngles.z + 180f);
        newRotationBg1 = new Vector3(0, 0, bg1.transform.localEulerAngles.z - bg1Angle);
        newRotationBg2 = new Vector3(0, 0, bg2.transform.localEulerAngles.z - bg2Angle);
        rotateDuration = rotate180;
    }

    //return if its done
    public bool AnimateRotation(float t)
    {
        Debug.Log(t);
        bool done = false;
        // Clamping t makes the last frame land exactly on the targets and reports completion; with
        // a duration of 0.5, t = 0.25 puts a 90 degree turn from z 0 at 45.
        if (t > rotateDuration)
        {
            t = rotateDuration;
            done = true;
        }
        // Euler vectors are interpolated component by component, so the path follows the raw
        // numbers read from localEulerAngles rather than a shortest arc.
        transform.localEulerAngles = oldRotation + (newRotation - oldRotation) * (t / rotateDuration);
        // rotateBg is set true in Start and not changed elsewhere in this class.
        if(rotateBg == true)
        bg1.transform.localEulerAngles = oldRotationBg1 + (newRotationBg1 - oldRotationBg1) * (t / rotateDuration);
        if(rotateBg == true)
        bg2.transform.localEulerAngles = oldRotationBg2 + (newRotationBg2 - oldRotationBg2) * (t / rotateDuration);

        Debug.Log(done);
        return done;
    }


    public void Screenshake()
    {
        
        Debug.Log("shookt");
    }

    //update camera based on slider input
    public void CameraAdjust(float x, float y)
    {

        // Slider deltas accumulate into ty and tx, each clamped to 0..1 before positions are
        // recomputed; ty 0.9 plus 0.3 stays at 1.
        ty = ty + y;
        if (ty > 1)
        {
            ty = 1;
        }
        if (ty < 0)
        {
            ty = 0;
        }

        tx = tx + x;
        if (tx > 1)
        {
            tx = 1;
        }
        if (tx < 0)
        {
            tx = 0;
        }

        currVertical = minVertical + (maxVertical - minVertical) * ty;
        currAngleVertical = minAngleVertical + (maxAngleVertical - minAngleVertical) * ty;

        currHorizontal = minHorizontal + (maxHorizontal - minHorizontal) * tx;
        // tx = 1 puts the arm at x 4.5 turned to -30 degrees and the background at x -4.5.
        currAngleHorizontal = minAngleHorizontal + (maxAngleHorizontal - minAngleHorizontal) * tx;

        extraArm.localPosition = new Vector3(currHorizontal, currVertical, -10);
        extraArm.transform.localEulerAngles = new Vector3(currAngleVertical, currAngleHorizontal, 0);

        bgMain.localPosition = new Vector3(-currHorizontal, -currVertical, 10);
        bgMain.transform.localEulerAngles = new Vector3(currAngleVertical, currAngleHorizontal, 0);

    }

    //calculate min and max position for the drag slider
    public void setDragRotationMinMax()
    {
        // The span is 360 degrees centred on the current z.
        sliderMinRotation = new Vector3(0, 0, transform.localEulerAngles.z - 180);
        sliderMaxRotation = new Vector3(0, 0, transform.localEulerAngles.z + 180);
    }

    public void setCurrentDragRotation(float t)
    {
        // t / 4 maps 0..4 onto the span: 0 is 180 below the captured angle, 2 is the captured
        // angle, 4 is 180 above; if setDragRotationMinMax never ran, both bounds are zero and z
        // stays 0.
        transform.localEulerAngles = sliderMinRotation + (sliderMaxRotation - sliderMinRotation) * (t / 4.0f);
        TrembleRotation = new Vector3(transform.localEulerAngles.x + 180, transform.localEulerAngles.y, transform.localEulerAngles.z * -1);
    }
}
