/*
 * One hair in the row: a press reports a tap to its list, and the first release plucks it, handing
 * its kind and coin value to the list, which destroys it; removeFlg stops later presses and
 * releases from reaching the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 無駄毛: one hair. Pressing reports the tap; lifting plucks it.
/// </summary>
public class UnwantedhairItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private UnwantedhairItemList itemList;
	// 1->通常, 2->バナナ, 3->金
	private int hairType;
	private int coin;
	private bool removeFlg;

	public void Init (UnwantedhairItemList list, int type, int coinNum, Sprite sprite) {
		itemList = list;
		hairType = type;
		coin = coinNum;
		Image image = GetComponent<Image> ();
		// A missing Image or null sprite keeps the prefab's own sprite.
		if (image != null && sprite != null) image.sprite = sprite;
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (!removeFlg && itemList != null) itemList.TapHair ();
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (removeFlg || itemList == null) return;
		removeFlg = true;
		itemList.RemoveHair (this, hairType, coin);
	}
}
