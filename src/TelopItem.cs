/*
 * Shows one line of telop text in one of two forms. Mode 0 places the text to the right, slides it
 * 750 units left over 0.5 s, and raises telopEndEvent when the slide ends. Mode 1 places it at x 0
 * with a different message, with no motion and no event; any other mode does nothing. The slide's
 * end reaches this class through iTween calling SlideLeftCompleteHandler by name on this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// テロップアイテム
/// </summary>
public class TelopItem : MonoBehaviour
{

	[SerializeField]
	private Text textTelop;

	#region テロップ終了イベント
	/// <summary>
	/// テロップ終了イベント
	/// </summary>
	public delegate void TelopEndEvent ();
	/// <summary>
	/// Raised only at the end of the mode 0 slide.
	/// </summary>
	public event TelopEndEvent telopEndEvent;
	#endregion
	#region 左スライド終了イベント
	/// <summary>
	/// 左スライド終了イベント
	/// </summary>
	public delegate void SlideLeftEndEvent ();
	public event SlideLeftEndEvent slideLeftEndEvent;
	#endregion
	#region 右スライド終了イベント
	/// <summary>
	/// 右スライド終了イベント
	/// </summary>
	public delegate void SlideRightEndEvent ();
	public event SlideRightEndEvent slideRightEndEvent;
	#endregion


	private Vector3 telopPos;
	private bool isShow;


	#region テロップの設定
	/// <summary>
	/// テロップの設定
	/// </summary>
	/// <param name="mode">Mode.</param>
	public void SetTelop(int mode){

		switch (mode) {
		case 0:
			GetComponent<GameObjectHelper> ().SetPosition (750, 420, 0, true);

			textTelop.text = "哦呀、男子的样子好像！？";

			telopPos = transform.localPosition;
			// The target is the current x minus 750; once SetPosition has put the local x at 750,
			// the slide ends at 0, where mode 1 places the text directly.
			telopPos.x -= 750;

			iTween.MoveTo(gameObject, iTween.Hash(
				"x", telopPos.x, "islocal", true, "time", 0.5f,
				"onComplete", "SlideLeftCompleteHandler", "onCompleteTarget", gameObject));

			break;

		case 1:

			GetComponent<GameObjectHelper> ().SetPosition (0, 420, 0, true);

			textTelop.text = "男子的样子发生了变化！";
			break;

		default:
			break;
		}
	}
	#endregion

	void SlideLeftCompleteHandler(){
		// Runs when the mode 0 slide finishes and passes that on to whatever is subscribed to
		// telopEndEvent.
		telopEndEvent ();
	}


	#region 表示中か教える
	/// <summary>
	/// 表示中か教える
	/// </summary>
	/// <returns><c>true</c>, if is show was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsShow(){
		return isShow;
	}
	#endregion
}
