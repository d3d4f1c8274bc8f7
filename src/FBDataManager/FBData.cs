/*
 * Sends gameplay and session analytics through the Facebook SDK's FB.LogAppEvent. Each event is
 * made of a name, a numeric value and a string-keyed parameter dictionary. Gameplay callers pass
 * their data in as arguments. The session helpers instead read theirs from StagePref's PlayerPrefs
 * keys, so those keys must be written before LogPlayerSessionEvent runs. LogLevelPlayedEvent and
 * LogPlayerSessionEvent each send several smaller events in a fixed order. The class has no
 * fields, and every call builds its own dictionary and, where needed, a new StagePref.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace FBDataManager
{
    public class FBData
    {
        public void LogPlayerStageUnlockTestEvent(int mapId, int stageId, string myTimeZone, string dateTime)
        {
        }
        public void LogPlayerLastActivityTestEvent(string scene)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Scene"] = scene;
            FB.LogAppEvent("Last Activity", 1, parameter);
        }
        public void LogPlayerGameOverTestEvent(int mapId, int stageId)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Map"] = mapId;
            parameter["Stage"] = stageId;
            FB.LogAppEvent("Game Over", 1, parameter);
        }

        /// <summary>
        /// Only the stage name is forwarded, to the Stage Started event.
        /// </summary>
        public void LogLevelStartedEvent(string dateTimeAndTimeZone, string stagePlayed)
        {
            LogCurrentStageStartedEvent(stagePlayed);
        }

        /// <summary>
        /// Only the exact string "win" counts as a win; any other status, including "Win" or null,
        /// logs Stage Lose. A win sends three events (win, stars, moves) and a loss sends two
        /// (lose, moves).
        /// </summary>
        public void LogLevelPlayedEvent(string dateTimeAndTimeZone, string stagePlayed, string status, int numberOfStars, int numberOfMoves)
        {
            if (status == "win")
            {
                LogStageWinEvent(stagePlayed);
                LogNumberStarEvent(stagePlayed, numberOfStars);
                LogNumberMovesEvent(stagePlayed, numberOfMoves);
            }
            else
            {
                LogStageLoseEvent(stagePlayed);
                LogNumberMovesEvent(stagePlayed, numberOfMoves);
            }
        }

        /// <summary>
        /// Runs in this order: session time, accumulated time, last visited scene. The first two
        /// call float.Parse on stored strings, and if either throws on an empty or malformed value,
        /// the events after it are not sent.
        /// </summary>
        public void LogPlayerSessionEvent()
        {
            SessionTime();
            AccumalatedSession();
            LogCurrentSceneEvent();
        }

        public void LogCurrentStageStartedEvent(string stagePlayed)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Stage"] = stagePlayed;
            FB.LogAppEvent("Stage Started", 1, parameter);
        }

        public void LogStageWinEvent(string stagePlayed)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Stage"] = stagePlayed;
            FB.LogAppEvent("Stage Win", 1, parameter);
        }

        public void LogStageLoseEvent(string stagePlayed)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Stage"] = stagePlayed;
            FB.LogAppEvent("Stage Lose", 1, parameter);
        }

        /// <summary>
        /// The star count is sent as the event's value, not as a parameter. LogNumberMovesEvent
        /// does the same with the move count.
        /// </summary>
        public void LogNumberStarEvent(string stagePlayed, int star)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Stage"] = stagePlayed;
            FB.LogAppEvent("Star Count", star, parameter);
        }

        public void LogNumberMovesEvent(string stagePlayed, int moves)
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["Stage"] = stagePlayed;
            FB.LogAppEvent("Move Count", moves, parameter);
        }

        /// <summary>
        /// With lastscene "StageSelect" and stagediff 2, the Scene parameter is
        /// "StageSelect_Normal". A stagediff outside 1 to 3, including an unset 0, gives
        /// "StageSelect_". Any other scene is sent as stored, and an empty one is sent as
        /// "TitleScreen".
        /// </summary>
        private void LogCurrentSceneEvent()
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            string stageDiff;
            DataManager.StagePref playerpref = new DataManager.StagePref();
            
            if(playerpref.GetLastScene == "StageSelect")
            {
                switch(playerpref.GetStageDiff)
                {
                    case 1:
                        stageDiff = "Easy";
                        break;
                    case 2:
                        stageDiff = "Normal";
                        break;
                    case 3:
                        stageDiff = "Hard";
                        break;
                    default:
                        stageDiff = "";
                        break;
                }
                parameter["Scene"] = playerpref.GetLastScene + "_" + stageDiff;
            }
            else
            {
                parameter["Scene"] = playerpref.GetLastScene == "" ? "TitleScreen" : playerpref.GetLastScene;
            }

            FB.LogAppEvent("Last Visited Scene", 1, parameter);
        }

        /// <summary>
        /// Parses startsession with DateTimeExtract and sends its Unix seconds as the value, with
        /// the raw string as the parameter. EndSessionDate does the same for endsession.
        /// </summary>
        private void StartSessionDate()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            string startSessionDate = playerpref.GetStartSession;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = startSessionDate;
            DateTime dateTime = DateTimeExtract(startSessionDate);
            FB.LogAppEvent("Session Start Date", DateTimeToUnix(dateTime), parameter);
        }

        private void EndSessionDate()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            string endSessionDate = playerpref.GetEndSession;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = playerpref.GetEndSession;
            DateTime dateTime = DateTimeExtract(endSessionDate);
            FB.LogAppEvent("Session End Date", DateTimeToUnix(dateTime), parameter);
        }

        /// <summary>
        /// The value is the parsed total seconds, and the parameter carries the separately stored
        /// sessiontime string.
        /// </summary>
        private void SessionTime()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            float sessionTimeSeconds = float.Parse(playerpref.GetSessionTimeTotalSeconds);
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = playerpref.GetSessionTime;
            FB.LogAppEvent("Session Time", sessionTimeSeconds, parameter);
        }

        private void AccumalatedSession()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            float AccumalatedSessionSeconds = float.Parse(playerpref.GetAccumalatedSessionTotalSeconds);
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = playerpref.GetAccumalatedSession;
            FB.LogAppEvent("Accumulated Session Time", AccumalatedSessionSeconds, parameter);
        }

        private void ElapseTimeFromLaunch()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            float elapsedSessionSeconds = float.Parse(playerpref.GetElapseTimeTotalSeconds);
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = playerpref.GetElapseTime;
            FB.LogAppEvent("Elapsed start time since launch", elapsedSessionSeconds, parameter);
        }

        /// <summary>
        /// The value sent is the stored totalstageunlock count, and the parameter is an empty
        /// string.
        /// </summary>
        public void TotalStageUnlock(string stages)
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["paramater"] = "";
            FB.LogAppEvent("Total Unlocked Stages", playerpref.GetTotalStageUnlock, parameter);
        }

        /// <summary>
        /// Builds one PlayerSession event with no value. It holds the local time joined with the
        /// time zone's standard name, plus every stored session field. An empty lastscene becomes
        /// "TitleScreen" and an empty laststageunlock becomes "0".
        /// </summary>
        private void oldPlayerSession()
        {
            DataManager.StagePref playerpref = new DataManager.StagePref();
            string TimeZoneLocal = TimeZoneInfo.Local.StandardName;
            string dateTimes = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter["DateTimeNTimeZone"] = dateTimes + " " + TimeZoneLocal;
            parameter["FirstLaunchDate"] = playerpref.GetFirstLaunch;
            parameter["StartSessionDate"] = playerpref.GetStartSession;
            parameter["EndSessionDate"] = playerpref.GetEndSession;
            parameter["SessionTime"] = playerpref.GetSessionTime;
            parameter["AccumulatedSessionTime"] = playerpref.GetAccumalatedSession;
            parameter["ElapsedTimeFromLaunch"] = playerpref.GetElapseTime;
            parameter["LastScene"] = playerpref.GetLastScene == "" ? "TitleScreen" : playerpref.GetLastScene;
            parameter["TotalStageUnlock"] = playerpref.GetTotalStageUnlock == 0 ? 0 : playerpref.GetTotalStageUnlock;
            parameter["LastStageUnlock"] = playerpref.GetLastStageUnlock == "" ? "0" : playerpref.GetLastStageUnlock;
            FB.LogAppEvent("PlayerSession", null, parameter);
        }
        /// <summary>
        /// ParseExact returns a DateTime of Unspecified kind, which ToUniversalTime treats as local
        /// time. The parsed string is therefore read as local before the 1970-01-01 epoch is
        /// subtracted.
        /// </summary>
        private float DateTimeToUnix(DateTime dateTime)
        {
            TimeSpan timeSpan = dateTime.ToUniversalTime() - new DateTime(1970, 1, 1);
            return (float)timeSpan.TotalSeconds;
        }

        /// <summary>
        /// Expects date and time as the first two space-separated parts, the way oldPlayerSession
        /// formats them. Anything after those, such as a time zone name, is dropped, and fewer than
        /// two parts throw IndexOutOfRangeException. With a null provider the current culture
        /// supplies the "/" date separator.
        /// </summary>
        private DateTime DateTimeExtract(string dateTime)
        {
            string[] values = dateTime.Split(' ');
            return DateTime.ParseExact(values[0] + " " + values[1], "yyyy/MM/dd HH:mm:ss", null);
        }

    }
}
