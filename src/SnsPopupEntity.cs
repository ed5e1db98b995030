using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Class-SnsPopupEntity
/// </summary>
public class SnsPopupEntity : CanvasPopupEntity {

	#region ボタンタップイベント
	/// <summary>
	/// ボタンタップイベント
	/// </summary>
	public delegate void ButtonOnClickEvent () ;
	public event ButtonOnClickEvent 		buttonOnClickEvent;
	#endregion
	#region 表示終了イベント
	/// <summary>
	/// 表示終了イベント
	/// </summary>
	public delegate void CloseEvent () ;
	public event CloseEvent 				closeEvent;
	#endregion


	#region インスペクタ上で設定する奴
	/// <summary>
	/// The text title.
	/// </summary>
	[SerializeField]
	private Text 	textTitle;

	/// <summary>
	/// The text detail.
	/// </summary>
	[SerializeField]
	private Text 	textDetail;

	/// <summary>
	/// The capture image.
	/// </summary>
	[SerializeField]
	private Image 	imgCapture;

	#endregion

	#region Init
	/// <summary>
	/// Init this instance.
	/// </summary>
	/// <param name="spriteCapture">Sprite capture.</param>
	public void Init(Sprite spriteCapture)
	{
		// The UI is filled before Show, so the popup never appears with empty text or an empty
		// image.
		SetUI (spriteCapture);
		SetEvent ();
		Show (true);
	}
	#endregion


	#region SetEvent
	/// <summary>
	/// Sets the event.
	/// </summary>
	private void SetEvent()
	{
		// NoButtonTap
		SetNgAction (() => {
			SoundManager.Instance.PlaySE(Evolve.Util.StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 2, 7));
			// Cancel and the back key both raise closeEvent, so a listener must be attached before
			// Init or the tap throws.
			closeEvent();
		},true);

		// YesButtonTap
		SetOkAction (() => {
			SoundManager.Instance.PlaySE(Evolve.Util.StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
			// OK plays SE 1 and raises buttonOnClickEvent; the popup does not close itself, so the
			// listener decides what happens next.
			buttonOnClickEvent();
		},true);

		backKeyEvent += () => {
			SoundManager.Instance.PlaySE(Evolve.Util.StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 2, 7));
			closeEvent();
		};
	}
	#endregion


	#region SetUI
	/// <summary>
	/// Sets the U.
	/// </summary>
	/// <param name="spriteCapture">Sprite capture.</param>
	private void SetUI(Sprite spriteCapture)
	{
		textTitle.text = "通过SNS分享";
		textDetail.text = "和大家进行分享";
		imgCapture.sprite = spriteCapture;

	}
	#endregion
}
