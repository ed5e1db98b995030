/*
 * Pulses this object's scale around its Awake scale until the attached Button is clicked. A click
 * stops the pulse, then raises buttonOnClickEvent. ForceOnPointerClick raises only the separate
 * forceOnClickEvent and leaves the pulse running.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evolve.Util
{
	/// <summary>
	/// A button that pulses until clicked (needs a Button on the same object).
	/// </summary>
	public class ScaleWaveButton : MonoBehaviour
	{
		#region タップイベント
		public delegate void ButtonOnClickEvent();
		public event ButtonOnClickEvent buttonOnClickEvent;
		#endregion
		#region 強制タップイベント
		public delegate void ForceOnClickEvent();
		public event ForceOnClickEvent forceOnClickEvent;
		#endregion

		private const float WAVE_TIME = 1f;   // 一往復の秒数
		private const float WAVE_SCALE = 0.05f;

		protected Button button;
		private Vector3 baseScale;
		private bool isAnimation = true;
		private float time;

		void Awake()
		{
			// Cached before any pulse, so stopping returns to this scale.
			baseScale = transform.localScale;
			button = GetComponent<Button>();
			button.onClick.AddListener(() => {
				ForceStopAnimation();
				if (buttonOnClickEvent != null) buttonOnClickEvent();
			});
		}

		void Update()
		{
			if (!isAnimation) return;
			time += Time.deltaTime;
			// One sine period per WAVE_TIME: at 0.25s the scale is 1.05 times base, at 0.75s 0.95
			// times.
			transform.localScale = baseScale * (1f + WAVE_SCALE * (float)System.Math.Sin(time * 2 * System.Math.PI / WAVE_TIME));
		}

		/// <summary>
		/// Raises forceOnClickEvent as if tapped.
		/// </summary>
		public void ForceOnPointerClick()
		{
			if (forceOnClickEvent != null) forceOnClickEvent();
		}

		public void ResumeAnimation()
		{
			isAnimation = true;
		}

		public void ForceStopAnimation()
		{
			isAnimation = false;
			// Resetting time makes a resumed pulse restart from the base scale.
			time = 0;
			transform.localScale = baseScale;
		}
	}
}
