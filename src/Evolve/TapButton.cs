/*
 * Forwards EventSystem pointer-down and pointer-up on this object to two events, each raised only
 * when subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evolve.Util
{
	/// <summary>
	/// Reports a finger going down and up on this object.
	/// </summary>
	public class TapButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public delegate void ButtonOnDownEvent();
		public event ButtonOnDownEvent buttonOnDownEvent;

		public delegate void ButtonOnUpEvent();
		public event ButtonOnUpEvent buttonOnUpEvent;

		public void OnPointerDown(PointerEventData eventData)
		{
			if (buttonOnDownEvent != null) buttonOnDownEvent();
		}

		/// <summary>
		/// Up arrives on the object that got the down, even if released elsewhere.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			if (buttonOnUpEvent != null) buttonOnUpEvent();
		}
	}
}
