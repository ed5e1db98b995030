using UnityEngine;

/// <summary>
/// On each of the three hair images: the iTween onupdate targets of CharaItemList.SetMode,
/// writing the tweened value into this object's size.
/// </summary>
public class HairSizeItem : MonoBehaviour
{
	public void SetFrontWidth (float value) { SetSize (value, true); }
	public void SetFrontHeight (float value) { SetSize (value, false); }
	public void SetRightWidth (float value) { SetSize (value, true); }
	public void SetRightHeight (float value) { SetSize (value, false); }
	public void SetLeftWidth (float value) { SetSize (value, true); }
	public void SetLeftHeight (float value) { SetSize (value, false); }

	private void SetSize (float value, bool isWidth) {
		RectTransform rect = GetComponent<RectTransform> ();
		Vector2 size = rect.sizeDelta;
		if (isWidth) {
			size.x = value;
		} else {
			size.y = value;
		}
		rect.sizeDelta = size;
	}
}
