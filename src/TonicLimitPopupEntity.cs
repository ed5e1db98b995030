using System;
using UnityEngine;
using Evolve.Util;

/// <summary>
/// Class-TonicLimitPopupEntity
/// </summary>
public class TonicLimitPopupEntity : CanvasPopupEntity {

	#region インスペクタ上で設定する奴
	/// <summary>
	/// The object bg.
	/// </summary>
	[SerializeField]
	private GameObject 	objBg;

	/// <summary>
	/// The text title.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Text 	textTitle;

	/// <summary>
	/// The text time.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Text 	textTime;

	#endregion

	private TimeSpan timeSpan;
	private int remTime;
	// 現在のリミット
	private int minuteTime;
	// 前回のリミット
	private int tempMinuteTime;
	private DateTime limitTime;
	private bool limitFinishFlg;

	#region 広告閲覧終了イベント
	/// <summary>
	/// 広告閲覧終了イベント
	/// </summary>
	public delegate void AdOnClickEvent ();
	public event AdOnClickEvent 				adOnClickEvent;
	#endregion

	#region 本体起動時制限時間確認
	/// <summary>
	/// 本体起動時制限時間確認
	/// </summary>
	/// <param name="limitStartTime">Limit start time.</param>
	public bool LimitTimeCheck(string limitStartTime){

		// DateTime.Parse throws on empty or unparsable input, so callers must not pass the cleared
		// preference value.
		limitTime = DateTime.Parse (limitStartTime);
		timeSpan = DateTime.Now - limitTime;
		remTime = (int)timeSpan.TotalSeconds;

		// 5分過ぎているか
		if (remTime >= 300) {
			SavePrefs ();
			return true;
		}

		return false;

	}
	#endregion

	#region Init
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		SetUI ();
		SetEvent ();
		Show (true);
		// Every way the popup closes must also hide this banner, or it stays on screen after the
		// popup is gone.
		GenieeManager.Instance.ShowRectangleBannerAd ();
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
			GenieeManager.Instance.HideRectangleBannerAd ();
			Hide (true);
		},true);

		// YesButtonTap
		SetOkAction (() => {
			SoundManager.Instance.PlaySE(Evolve.Util.StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));

			// アドネットワーク変更対応
			AppLovinManager.Instance.ShowReward (() => {
				GenieeManager.Instance.HideRectangleBannerAd ();
				adOnClickEvent();
			}, null);
		},true);

		backKeyEvent += () => {
			GenieeManager.Instance.HideRectangleBannerAd ();
			Hide (true);
		};
	}
	#endregion


	#region SetUI
	/// <summary>
	/// Sets the U.
	/// </summary>
	private void SetUI()
	{
		objBg.SetActive (true);
		textTitle.text = "培育制限中";

		// Minutes are rounded up, e.g. 61 s elapsed gives ceil(239 / 60) = 4, so "0 minutes" is
		// never shown before the limit ends.
		minuteTime = Mathf.CeilToInt((300 - remTime) / 60f);
		textTime.text = "要再培育需要" + minuteTime.ToString() + "分\r\n的时间进行放置才行。";

	}
	#endregion



	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){
		
		// limitFinishFlg stops the check after the first expiry so the banner is hidden and Hide
		// is called only once.
		if (limitFinishFlg == false) {
			
			timeSpan = DateTime.Now - limitTime;
			remTime = (int)timeSpan.TotalSeconds;

			// 過ぎていたらキャラ基礎を残して終了
			if (remTime >= 300) {
				// The stored start time is not cleared here; it is cleared only by LimitTimeCheck,
				// through SavePrefs.
				limitFinishFlg = true;
				GenieeManager.Instance.HideRectangleBannerAd ();
				Hide (true);
			} else {
				// 残り時間表示の書き換え
				tempMinuteTime = Mathf.CeilToInt((300 - remTime) / 60f);

				// 表示内容が変わってたら書き換える処理
				if (minuteTime != tempMinuteTime) {
					// The text is rebuilt only when the rounded minute changes, not every frame.
					SetUI ();
				}
			}

		}

	}


	/// <summary>
	/// プリファレンスセーブ
	/// </summary>
	void SavePrefs (){
		// 保存された時刻を空に
		PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_TONIC_LIMIT_START_TIME, string.Empty);
	}



}
