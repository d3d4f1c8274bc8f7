/*
 * Holds shared scene references and runs a state machine whose states are State components on the
 * same GameObject: ChangeState fetches or adds the component, and Transition calls Exit on the old
 * state, then Enter on the new. It also spawns border glow effects and counts them until the board
 * is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public Board board;
    public Block block;

    public GameObject gridTile;

    public CameraRotation camRotation;

    public float fallDuration;

    public int moves;
    public int threeStar;
    public int twoStar;

    public float timer;
    public float freezetimer;
    public float ragetimer;
    Text timerText;

    public bool freeze;
    public bool rage;

    public int countParticle;

    public GameObject princeBorderGlow;
    public GameObject princessBorderGlow;
    public GameObject movableBorderGlow;

    public ScreenManager ScreenManager;

    public GameObject mergeObject;

    /// <summary>
    /// A target frame rate of -1 asks Unity for the platform default.
    /// </summary>
    private void Awake()
    {
        //attemptedly to disable vsync
        Application.targetFrameRate = -1;
    }

    void Start ()
    {
        countParticle = 0;
		//if no rotation, get it from scene
		if (camRotation == null)
        {
            camRotation = FindObjectOfType<CameraRotation>();
        }
        fallDuration = 0.05f;

        moves = 0;
        threeStar = 0;
        twoStar = 0;
        //start game with initial state
        ChangeState<InitState>();
	}

    private void Update()
    {
        // countParticle counts glow spawns since the board was last ready; it is zeroed every
        // frame while board.isReady holds.
        if(board.isReady)
        {
            countParticle = 0;
        }
    }

    public virtual State CurrentState
    {
        get { return _currentState; }
        set { Transition(value); }
    }
    protected State _currentState;

    /// <summary>
    /// Each state type exists once as a component on this GameObject; the first request adds it and
    /// later requests return the same instance.
    /// </summary>
    public virtual T GetState<T>() where T : State
    {
        T target = GetComponent<T>();

        if (target == null)
        {
            target = gameObject.AddComponent<T>();
        }

        return target;
    }

    public virtual void ChangeState<T>() where T : State
    {
        CurrentState = GetState<T>();
    }

    protected virtual void Transition(State value)
    {
        // A request for the current state is ignored, and so is any ChangeState made from inside
        // Exit or Enter, because _inTransition is still set then.
        if (_currentState == value || _inTransition)
            return;



        _inTransition = true;

        if (_currentState != null)
            _currentState.Exit();

        _currentState = value;

        if (_currentState != null)
            _currentState.Enter();

        _inTransition = false;
    }

    protected bool _inTransition;

    public void CreateBorder(Transform myTransform, int objBorder)
    {
        // Counted before the switch, so an objBorder outside 0..2 spawns nothing but still adds
        // one.
        countParticle++;
        switch (objBorder)
        {
            case 0:
                Instantiate(princeBorderGlow, myTransform.position, Quaternion.identity);
                break;
            case 1:
                Instantiate(princessBorderGlow, myTransform.position, Quaternion.identity);
                break;
            case 2:
                Instantiate(movableBorderGlow, myTransform.position, Quaternion.identity);
                break;
            default:
                break;
        }
    }

    private void PowerUpCheck()
    {
    }
    
}
