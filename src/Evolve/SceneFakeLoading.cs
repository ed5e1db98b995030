using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evolve.Util
{
	/// <summary>
	/// A full-screen cover that fades in (then reverseEvent) or out (then finishEvent).
	/// </summary>
	public class SceneFakeLoading : MonoBehaviour
	{
		#region 覆い終了イベント
		public delegate void ReverseEvent();
		public event ReverseEvent reverseEvent;
		#endregion
		#region 終了イベント
		public delegate void FinishEvent();
		public event FinishEvent finishEvent;
		#endregion

		private const float FADE_TIME = 0.3f;

		[SerializeField]
		private Image imgCover;

		/// <summary>
		/// isReverse true covers the screen, false uncovers it; the event follows the fade.
		/// </summary>
		public void Init(bool isReverse)
		{
			StopAllCoroutines();
			StartCoroutine(Fade(isReverse));
		}

		private IEnumerator Fade(bool isReverse)
		{
			for (float time = 0; time < FADE_TIME; time += Time.deltaTime)
			{
				SetAlpha(isReverse ? time / FADE_TIME : 1f - time / FADE_TIME);
				yield return null;
			}
			SetAlpha(isReverse ? 1f : 0f);
			if (isReverse)
			{
				if (reverseEvent != null) reverseEvent();
			}
			else
			{
				DataManager.Instance.SetChangeGameSceneFlg(false);
				if (finishEvent != null) finishEvent();
			}
		}

		private void SetAlpha(float alpha)
		{
			if (imgCover == null) return;
			Color color = imgCover.color;
			color.a = alpha;
			imgCover.color = color;
		}
	}
}
