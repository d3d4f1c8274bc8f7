using System;
using DataManager;
using UnityEngine;

/// <summary>
/// One state of GameManager's state machine, kept as a component on the GameManager object. Only
/// the current state is enabled, so only it acts in a frame.
/// </summary>
public abstract class State : MonoBehaviour
{
    protected GameManager gm
    {
        get { return GetComponent<GameManager>(); }
    }

    public virtual void Enter()
    {
        enabled = true;
    }

    public virtual void Exit()
    {
        enabled = false;
    }

    /// <summary>
    /// Date, time and zone as SessionManager writes them.
    /// </summary>
    protected string DateTimeAndTimeZone()
    {
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + TimeZoneInfo.Local.StandardName;
    }

    /// <summary>
    /// The level's name, such as "M1S1L4".
    /// </summary>
    protected string LevelName()
    {
        return new StagePref().GetMapChecker.After("/");
    }
}
