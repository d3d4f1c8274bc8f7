/*
 * Exposes PlayerPrefs entries as typed properties: game progress (map, stage, current level,
 * stars, stage counts) and session strings used by analytics. The instance holds no state, so
 * every StagePref sees the same stored values. Per-map keys start with the stored map id, so
 * whatever map_id holds at the moment of a call decides which key is read or written. SetMapId
 * should therefore run before the per-map accessors. A missing key reads as 0 or as an empty
 * string, and the Check properties use HasKey to tell absence apart. GameOverActivity reports the
 * current map and level through FBData.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DataManager
{
	public class StagePref
	{
		/// <summary>
		/// Returns 0 when stage_id was never written, as every GetInt here does for a missing key.
		/// </summary>
		public int GetStageId
		{
			get
			{
				return PlayerPrefs.GetInt("stage_id");
			}
		}
		public int GetMapId
		{
			get
			{
				return PlayerPrefs.GetInt("map_id");
			}
		}
		/// <summary>
		/// The map id is turned into text and joined with the suffix, so with map 3 stored this
		/// reads "3current".
		/// </summary>
		public int GetMapCurrentLevel
		{
			get
			{
				return PlayerPrefs.GetInt(GetMapId + "current");
			}
		}
		public int GetMapStageLevel
		{
			get
			{
				return PlayerPrefs.GetInt(GetMapId + "level");
			}
		}
		public int GetMapLevel
		{
			get
			{
				return PlayerPrefs.GetInt("maplevel");
			}
		}
		public int GetTotalStars
		{
			get
			{
				return PlayerPrefs.GetInt("TotalStars");
			}
		}
		/// <summary>
		/// Key example: with map 2 stored, level 5 reads "StarLevel25". GetSpecMapStars builds the
		/// same key from an explicit map id instead of the stored one.
		/// </summary>
		public int GetMapStars(int mylevel)
		{
			return PlayerPrefs.GetInt("StarLevel" + GetMapId + mylevel);
		}
		public int GetMapIdCountStage
		{
			get
			{
				return PlayerPrefs.GetInt(GetMapId + "countstage");
			}
		}
		public int GetSpecMapStars(int mapId, int mylevel)
		{
			return PlayerPrefs.GetInt("StarLevel" + mapId + mylevel);
		}
		public int GetSpecMapIdCountStage(int mapId)
		{
			return PlayerPrefs.GetInt(mapId + "countstage");
		}
		/// <summary>
		/// Uses the same format as GetMapChecker but takes the level from the caller: map 2, stage
		/// 1 and level "7" give "GameLevel/M2S1L7".
		/// </summary>
		public string GetMapChecker2(string mapLevel)
		{
			return "GameLevel/M" + GetMapId + "S" + GetStageId + "L" + mapLevel;
		}
		/// <summary>
		/// True for map id 1, for negatives, and for 0, which is also what an unset map_id reads
		/// as.
		/// </summary>
		public bool CheckStarterMap
		{
			get
			{
				if (GetMapId <= 1)
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// HasKey tells a stored 0 apart from an absent key, which GetMapStageLevel cannot do. The
		/// key follows the current map id.
		/// </summary>
		public bool CheckMapIdLevel
		{
			get
			{
				if (!PlayerPrefs.HasKey(GetMapId + "level"))
				{
					return false;
				}
				return true;
			}
		}
		public bool CheckMapIdCountStage
		{
			get
			{
				if (!PlayerPrefs.HasKey(GetMapId + "countstage"))
				{
					return false;
				}
				return true;
			}
		}
		public bool CheckContinue
		{
			get
			{
				if (!PlayerPrefs.HasKey("map_continue"))
				{
					return false;
				}
				return true;
			}
		}
		public string GetMapChecker
		{
			get
			{
				return "GameLevel/M" + GetMapId + "S" + GetStageId + "L" + GetMapCurrentLevel;
			}
		}
		/// <summary>
		/// Writing map_id changes the key that every per-map property uses afterwards.
		/// </summary>
		public int SetMapId
		{
			set
			{
				PlayerPrefs.SetInt("map_id", value);
			}
		}
		public int SetMapCurrentLevel
		{
			set
			{
				PlayerPrefs.SetInt(GetMapId + "current", value);
			}
		}
		public int SetMapStageLevel
		{
			set
			{
				PlayerPrefs.SetInt(GetMapId + "level", value);
			}
		}
		public int SetMapIdCountStage
		{
			set
			{
				PlayerPrefs.SetInt(GetMapId + "countstage", value);
			}
		}
		public int SetTotalStars
		{
			set
			{
				PlayerPrefs.SetInt("TotalStars", value);
			}
		}
		/// <summary>
		/// C# evaluates left to right, so GetMapId + 1 adds numerically before the text is joined.
		/// With map 3 stored this writes "4level", the key the next map's GetMapStageLevel reads.
		/// </summary>
		public int SetNextMapStageLevel
		{
			set
			{
				PlayerPrefs.SetInt(GetMapId + 1 + "level", value);
			}
		}
		/// <summary>
		/// Writes under the current map and the current level, so map 2 at level 5 writes
		/// "StarLevel25", the key GetMapStars(5) reads.
		/// </summary>
		public int SetMapStars
        {
			set
            {
				PlayerPrefs.SetInt("StarLevel" + GetMapId + GetMapCurrentLevel, value);
			}
        }
		public int SetStageId
		{
			set
			{
				PlayerPrefs.SetInt("stage_id", value);
			}
		}
		public int SetMapLevel
		{
			set
			{
				PlayerPrefs.SetInt("maplevel", value);
			}
		}
		public int SetContinue
		{
			set
			{
				PlayerPrefs.SetInt("map_continue", value);
			}
		}
		public int GetStageDiff
        {
			get
            {
				return PlayerPrefs.GetInt("stagediff");
            }
        }
		public int SetStageDiff
        {
			set
            {
				PlayerPrefs.SetInt("stagediff", value);
            }
        }
		/// <summary>
		/// Session and launch values are kept as strings in whatever format the writer chose.
		/// FBData parses the date ones with DateTimeExtract.
		/// </summary>
		public string GetAccumalatedSession
        {
			get
            {
				return PlayerPrefs.GetString("accumalatedsession");
            }
        }
		public string GetFirstLaunch
        {
			get
            {
				return PlayerPrefs.GetString("firstlaunch");
			}
        }

		public string GetStartSession
        {
			get
            {
				return PlayerPrefs.GetString("startsession");
			}
        }

		public string GetEndSession
        {
			get
            {
				return PlayerPrefs.GetString("endsession");
			}
        }
		public string GetSessionTime
		{
			get
			{
				return PlayerPrefs.GetString("sessiontime");
			}
		}
		public string GetLastScene
        {
			get
            {
				return PlayerPrefs.GetString("lastscene");
            }
        }
		public int GetTotalStageUnlock
        {
			get
            {
				return PlayerPrefs.GetInt("totalstageunlock");
            }
        }
		public string GetLastStageUnlock
        {
			get
            {
				return PlayerPrefs.GetString("laststageunlock");
            }
        }

		public int GetInitLaunch
        {
			get
            {
				return PlayerPrefs.GetInt("initlaunch");
			}
        }

		public int SetInitLaunch
        {
			set
            {
				PlayerPrefs.SetInt("initlaunch", value);
			}
        }

		public string GetElapseTime
        {
			get
            {
				return PlayerPrefs.GetString("elapseTime");
            }
        }

		public string GetStageUnlocks
        {
			get
            {
				return PlayerPrefs.GetString("stagesunlocks");
            }
        }

		public string SetStageUnlocks
        {
			set
            {
				PlayerPrefs.SetString("stagesunlocks", value);
            }
        }

		public string SetFirstLaunch
        {
			set
            {
				PlayerPrefs.SetString("firstlaunch", value);
			}
        }

		public string SetAccumalatedSession
        {
			set
            {
				PlayerPrefs.SetString("accumalatedsession", value);
			}
        }

		public string SetStartSession
        {
			set
            {
				PlayerPrefs.SetString("startsession", value);
			}
        }

		public string SetEndSession
        {
			set
            {
				PlayerPrefs.SetString("endsession", value);
			}
        }
		public string SetSessionTime
		{
			set
			{
				PlayerPrefs.SetString("sessiontime", value);
			}
		}

		public string SetLastScene
        {
			set
            {
				PlayerPrefs.SetString("lastscene", value);
			}
        }

		public int SetTotalStageUnlock
        {
			set
            {
				PlayerPrefs.SetInt("totalstageunlock", value);
			}
        }

		public string SetLastStageUnlock
        {
			set
            {
				PlayerPrefs.SetString("laststageunlock", value);
			}
        }

		public string SetElapseTime
        {
			set
            {
				PlayerPrefs.SetString("elapseTime", value);
            }
        }
		/// <summary>
		/// These totals are strings that FBData passes to float.Parse. An unset key reads as an
		/// empty string, and that parse then throws.
		/// </summary>
		public string GetSessionTimeTotalSeconds
        {
			get
            {
				return PlayerPrefs.GetString("sessiontimetotalseconds");
            }
        }
		public string GetAccumalatedSessionTotalSeconds
		{
			get
			{
				return PlayerPrefs.GetString("accumalatedtotalseconds");
			}
		}
		public string GetElapseTimeTotalSeconds
		{
			get
			{
				return PlayerPrefs.GetString("elapsestimetotalseconds");
			}
		}
		public string SetSessionTimeTotalSeconds
        {
			set
            {
				PlayerPrefs.SetString("sessiontimetotalseconds", value);
            }
        }
		public string SetAccumalatedSessionTotalSeconds
		{
			set
			{
				PlayerPrefs.SetString("accumalatedtotalseconds", value);
			}
		}
		public string SetElapseTimeTotalSeconds
		{
			set
			{
				PlayerPrefs.SetString("elapsestimetotalseconds", value);
			}
		}


		/// <summary>
		/// Logs a Game Over event whose Map and Stage parameters are the current map id and the
		/// current level.
		/// </summary>
		public void GameOverActivity()
        {
			FBDataManager.FBData fbData = new FBDataManager.FBData();
			fbData.LogPlayerGameOverTestEvent(this.GetMapId, this.GetMapCurrentLevel);
		}

	}
}
