/*
 * Passes each message object straight to Unity's Debug.Log console.
 */
using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// デバッグログ
	/// </summary>
	public static class EV_Debug
	{
		public static void Log(object message)
		{
			Debug.Log(message);
		}
	}
}
