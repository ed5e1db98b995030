using System;
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// Class-AromaLevelingPopupEntity: counts down a placed aroma, then levels it up
/// </summary>
public class AromaLevelingPopupEntity : CanvasPopupEntity {

	#region イベント
	/// <summary>
	/// 閉じるイベント
	/// </summary>
	public delegate void CloseEvent ();
	public event CloseEvent closeEvent;

	/// <summary>
	/// 広告閲覧終了イベント
	/// </summary>
	public delegate void AdOnClickEvent (MAroma aromaNextData);
	public event AdOnClickEvent adOnClickEvent;

	/// <summary>
	/// レベルアップイベント (the new level is already saved)
	/// </summary>
	public delegate void AromaLvUpEvent ();
	public event AromaLvUpEvent aromaLvUpEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Text textTitle;
	[SerializeField]
	private Text textDetail;
	[SerializeField]
	private Text textTime;
	[SerializeField]
	private Button adButton;
	#endregion

	private int lv;
	private MAroma nextAroma;
	private DateTime endTime;
	private bool finishFlg;
	private bool lvUpFlg;

	#region Init
	/// <summary>
	/// Counts down nextAroma.need_time minutes from aromaTime; adFlg finishes it at once.
	/// </summary>
	public void Init (int lv, MAroma nextAroma, string aromaTime, bool adFlg) {
		this.lv = lv;
		this.nextAroma = nextAroma;
		DateTime start;
		if (!DateTime.TryParse (aromaTime, out start)) start = DateTime.Now;
		if (nextAroma != null) endTime = start.AddMinutes (nextAroma.need_time);
		finishFlg = adFlg || nextAroma == null || DateTime.Now >= endTime;
		SetEvent ();
		SetUI ();
		Show (true);
	}
	#endregion

	#region SetEvent
	private void SetEvent () {
		// NoButtonTap
		SetNgAction (Close, true);
		backKeyEvent += Close;

		// YesButtonTap: shown once the countdown is over
		SetOkAction (LvUp, nextAroma != null && finishFlg);

		adButton.onClick.AddListener (() => {
			if (finishFlg) return;
			SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
			AppLovinManager.Instance.ShowReward (() => {
				finishFlg = true;
				// 見終わった: the saved time is moved back so the aroma counts as settled everywhere
				PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_AROMA_TIME, DateTime.Now.AddMinutes (-nextAroma.need_time).ToString ());
				if (adOnClickEvent != null) adOnClickEvent (nextAroma);
				Hide (true);
			}, null);
		});
	}
	#endregion

	private void Close () {
		SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 2, 7));
		if (closeEvent != null) closeEvent ();
	}

	private void LvUp () {
		if (!finishFlg || lvUpFlg || nextAroma == null) return;
		lvUpFlg = true;
		SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
		PlayerPrefsUtil.SaveInt (PlayerPrefsConfig.PREFS_KEY_AROMA_LV, lv + 1);
		PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_AROMA_TIME, string.Empty);
		if (aromaLvUpEvent != null) aromaLvUpEvent ();
		Hide (true);
	}

	#region SetUI
	private void SetUI () {
		if (nextAroma == null) {
			textTitle.text = "芳香剂";
			textDetail.text = "芳香剂已经是最高等级了！";
			textTime.text = string.Empty;
			adButton.gameObject.SetActive (false);
			return;
		}
		textTitle.text = finishFlg ? "芳香剂设置完毕" : "芳香剂设置中";
		textDetail.text = "Lv" + nextAroma.lv + " " + nextAroma.name
			+ (finishFlg ? "\r\n可以提升芳香剂的等级了！" : "\r\n看广告就能马上完成！");
		textTime.text = TimerItem.GetRestTime (finishFlg ? DateTime.MinValue : endTime);
		adButton.gameObject.SetActive (!finishFlg);
	}
	#endregion

	void Update () {
		if (finishFlg || nextAroma == null) return;
		if (DateTime.Now >= endTime) {
			finishFlg = true;
			SetUI ();
			// 終わった: the level-up button appears
			SetOkAction (LvUp, true);
		} else {
			textTime.text = TimerItem.GetRestTime (endTime);
		}
	}
}
