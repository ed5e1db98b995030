using UnityEngine;
using UnityEngine.EventSystems;

namespace Evolve.Util
{
	/// <summary>
	/// A screen lock that reports taps only while enabled (off at first).
	/// </summary>
	public class LockButton : MonoBehaviour, IPointerClickHandler
	{
		public delegate void ButtonOnClickEvent();
		public event ButtonOnClickEvent buttonOnClickEvent;

		private bool isEnable;

		public void SetEnable(bool isEnable)
		{
			this.isEnable = isEnable;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (isEnable && buttonOnClickEvent != null) buttonOnClickEvent();
		}
	}
}
