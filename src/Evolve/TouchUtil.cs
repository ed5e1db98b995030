using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// タッチ状態の取得 (mouse button 0)
	/// </summary>
	public static class TouchUtil
	{
		public enum TouchInfo { None = -1, Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

		/// <summary>
		/// The touch phase this frame; None when no finger is down.
		/// </summary>
		public static TouchInfo GetTouch()
		{
			if (Input.GetMouseButtonDown(0)) return TouchInfo.Began;
			if (Input.GetMouseButtonUp(0)) return TouchInfo.Ended;
			if (Input.GetMouseButton(0)) return TouchInfo.Moved;
			return TouchInfo.None;
		}
	}
}
