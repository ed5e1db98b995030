using System;
using UnityEngine;
using Evolve.Util;

/// <summary>
/// タイマー: whether the aroma or the tonic cooldown is running, and the time left as "HH:mm:ss".
/// </summary>
public class TimerItem : MonoBehaviour
{
	// 育毛剤のクールタイム（分）
	private const int TONIC_LIMIT_MINUTES = 5;

	private DateTime aromaEndTime = DateTime.MinValue;
	private DateTime tonicEndTime = DateTime.MinValue;

	#region CheckAromaTime
	/// <summary>
	/// True while the aroma bought for the next level (saved time + its need_time minutes) is settling.
	/// </summary>
	public bool CheckAromaTime (int aromaLv) {
		aromaEndTime = DateTime.MinValue;
		string saveTime = PlayerPrefsUtil.LoadString (PlayerPrefsConfig.PREFS_KEY_AROMA_TIME);
		MAroma mNextAroma = DataManager.Instance.GetMAroma (aromaLv + 1);
		if (string.IsNullOrEmpty (saveTime) || mNextAroma == null) {
			return false;
		}
		aromaEndTime = DateTime.Parse (saveTime).AddMinutes (mNextAroma.need_time);
		return DateTime.Now < aromaEndTime;
	}
	#endregion

	#region CheckTonicTime
	/// <summary>
	/// True while the five-minute tonic cooldown is running.
	/// </summary>
	public bool CheckTonicTime () {
		tonicEndTime = DateTime.MinValue;
		string saveTime = PlayerPrefsUtil.LoadString (PlayerPrefsConfig.PREFS_KEY_TONIC_LIMIT_START_TIME);
		if (string.IsNullOrEmpty (saveTime)) {
			return false;
		}
		tonicEndTime = DateTime.Parse (saveTime).AddMinutes (TONIC_LIMIT_MINUTES);
		return DateTime.Now < tonicEndTime;
	}
	#endregion

	public string UpdateAromaTimer () {
		return GetRestTime (aromaEndTime);
	}

	public string UpdateTonicTimer () {
		return GetRestTime (tonicEndTime);
	}

	/// <summary>
	/// Time left, seconds rounded up, so "00:00:00" only once it is over.
	/// </summary>
	public static string GetRestTime (DateTime endTime) {
		int sec = (int)Math.Ceiling ((endTime - DateTime.Now).TotalSeconds);
		if (sec <= 0) {
			return "00:00:00";
		}
		return string.Format ("{0:00}:{1:00}:{2:00}", sec / 3600, sec / 60 % 60, sec % 60);
	}
}
