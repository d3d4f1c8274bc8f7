/*
 * Records session timing in DataManager.StagePref as "yyyy/MM/dd HH:mm:ss" strings followed by the
 * local zone's standard name. One instance survives scene loads. On Start, SendFBData either flags
 * the first launch, or measures the previous session from its stored start and end, adds it to the
 * running total, measures the time from the first launch, and logs an event through FBData. It
 * then records a new start, and from then on Update rewrites the end time every frame.
 * MySessionTime must run before AccumulatedSession, which reads what it wrote.
 * ElapseTimeFromLaunch reads the old start before FirstLaunch overwrites it.
 */
using System.Text.RegularExpressions;
using System;
using UnityEngine;

public class SessionManager : MonoBehaviour
{
    private bool checkSend;
    private DateTime startSessionTime;
    private DateTime endSessionTime;
    private string startSession;

    /// <summary>
    /// An instance that finds another one destroys itself; the first one is kept across scenes.
    /// </summary>
    private void Awake()
    {
        if (FindObjectsOfType<SessionManager>().Length != 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        checkSend = false;
        SendFBData();
    }
    // Update is called once per frame
    void Update()
    {
        if (checkSend == true)
        {
            CurrentTime();
        }
    }

    public void SendFBData()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        // 0 means no earlier run has set the flag, so there is no stored session to measure.
        if (sp.GetInitLaunch == 0)
        {
            sp.SetInitLaunch = 1;
            FirstLaunch();
        }
        else
        {
            MySessionTime();
            AccumulatedSession();
            ElapseTimeFromLaunch();

            FBDataManager.FBData fbData = new FBDataManager.FBData();
            fbData.LogPlayerSessionEvent();
        }

        // Records the new session's start on both paths. FirstLaunch writes GetFirstLaunch only
        // while it is empty.
        FirstLaunch();
        sp.SetLastStageUnlock = "";  // reset last unlock checker
        sp.SetLastScene = "";
        checkSend = true; // start send current time
    }

    void CurrentTime()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        // Rewritten every frame, so at the next launch it holds the time of the previous run's
        // last frame.
        endSessionTime = DateTime.Now;
        string currentTime = endSessionTime.ToString("yyyy/MM/dd HH:mm:ss");
        string standardTime = TimeZoneInfo.Local.StandardName;
        sp.SetEndSession = currentTime + " " + standardTime;
    }

    void FirstLaunch()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        string standardTime = TimeZoneInfo.Local.StandardName;

        startSessionTime = DateTime.Now;
        startSession = startSessionTime.ToString("yyyy/MM/dd HH:mm:ss");

        if (string.IsNullOrEmpty(sp.GetFirstLaunch))
        {
            sp.SetFirstLaunch = startSession + " " + standardTime;
        }

        sp.SetStartSession = startSession + " " + standardTime;
    }

    void MySessionTime()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        // Tokens 0 and 1 are the date and the clock time. The zone name after them may itself
        // contain spaces and is dropped.
        string[] tockenStart = sp.GetStartSession.Split(' ');
        string[] tockenEnd = sp.GetEndSession.Split(' ');

        string dateTimeEnd = tockenEnd[0] + " " + tockenEnd[1];
        string dateTimeStart = tockenStart[0] + " " + tockenStart[1];

        DateTime sessionEnd = DateTime.ParseExact(dateTimeEnd, "yyyy/MM/dd HH:mm:ss", null);
        DateTime sessionStart = DateTime.ParseExact(dateTimeStart, "yyyy/MM/dd HH:mm:ss", null);
        // For example, a start of 10:00:00 and an end of 10:05:30 give 330 seconds, stored as
        // "00:05:30".
        TimeSpan mySession = sessionEnd - sessionStart;

        sp.SetSessionTimeTotalSeconds = mySession.TotalSeconds.ToString();
        // A session of a day or more keeps its days, as in "1.00:05:30".
        sp.SetSessionTime = mySession.ToString();
    }

    void AccumulatedSession()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        // The first measured session seeds the total.
        if (string.IsNullOrEmpty(sp.GetAccumalatedSession))
        {
            sp.SetAccumalatedSessionTotalSeconds = sp.GetSessionTimeTotalSeconds;
            sp.SetAccumalatedSession = sp.GetSessionTime;
        }
        else
        {
            // Parses the [d.]hh:mm:ss strings written above. For example, 00:05:30 plus 01:00:00
            // gives 01:05:30, or 3930 seconds.
            TimeSpan myCurrentSession = TimeSpan.Parse(sp.GetSessionTime);
            TimeSpan myAccumualtedSession = TimeSpan.Parse(sp.GetAccumalatedSession);

            TimeSpan mySum = myCurrentSession.Add(myAccumualtedSession);

            sp.SetAccumalatedSessionTotalSeconds = mySum.TotalSeconds.ToString();
            // Totals of 24 hours or more keep their days, so the next parse reads them back.
            sp.SetAccumalatedSession = mySum.ToString();
        }
    }

    /// <summary>
    /// Measures from the first launch to the start of the previous session.
    /// </summary>
    void ElapseTimeFromLaunch()
    {
        DataManager.StagePref sp = new DataManager.StagePref();

        string[] tockenFirst = sp.GetFirstLaunch.Split(' ');
        string[] tockenStart = sp.GetStartSession.Split(' ');

        string firstLaunch = tockenFirst[0] + " " + tockenFirst[1];
        string startSession = tockenStart[0] + " " + tockenStart[1];

        DateTime start = DateTime.ParseExact(firstLaunch, "yyyy/MM/dd HH:mm:ss", null);
        DateTime end = DateTime.ParseExact(startSession, "yyyy/MM/dd HH:mm:ss", null);
        TimeSpan elapsed = end - start;

        sp.SetElapseTimeTotalSeconds = elapsed.TotalSeconds.ToString();

        // Turns the day separator into a space, so "2.03:00:00" becomes "2 03:00:00".
        string myElapseTime = elapsed.ToString().Replace(".", " ");

        sp.SetElapseTime = myElapseTime;
    }


    /// <summary>
    /// Returns the first run of digits, so "Stage12" gives 12, and a name with no digits gives 0. A
    /// digit run beyond the int range makes Int32.Parse throw OverflowException.
    /// </summary>
    int GetNumberFromObjectName(string convString)
    {
        int number;

        if (Regex.IsMatch(convString, @"\d+"))
        {
            number = Int32.Parse(Regex.Match(convString, @"\d+").Value);
        }
        else
        {
            number = 0;
        }

        return number;
    }
}
