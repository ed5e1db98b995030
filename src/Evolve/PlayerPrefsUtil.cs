using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// PlayerPrefs wrapper: every save is written at once.
	/// </summary>
	public static class PlayerPrefsUtil
	{
		public static void SaveString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		public static void SaveInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Empty string when unset.
		/// </summary>
		public static string LoadString(string key)
		{
			return PlayerPrefs.GetString(key, string.Empty);
		}

		public static int LoadInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}
	}
}
