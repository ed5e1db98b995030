using System;
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// 育毛剤ゲージ: three meter buttons, [0] front, [1] left, [2] right
/// </summary>
public class TonicItemList : MonoBehaviour {

	public const int METER_MAX = 10;

	#region イベント
	/// <summary>
	/// 育毛剤使用イベント (the price is already paid)
	/// </summary>
	public delegate void TonicUseEvent (int price);
	public event TonicUseEvent tonicUseEvent;

	/// <summary>
	/// 育成イベント: the meter is full
	/// </summary>
	public delegate void EvoEvent (int frontLv, int leftLv, int rightLv, int evoLv);
	public event EvoEvent evoEvent;

	/// <summary>
	/// お金不足イベント
	/// </summary>
	public delegate void NotEnoughMoneyEvent ();
	public event NotEnoughMoneyEvent notEnoughMoneyEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Button[] meterButtons;
	[SerializeField]
	private Image meterImage;
	[SerializeField]
	private Text meterText;
	#endregion

	private int money;
	private MTonic mTonic;
	private int[] points = new int[3];
	private bool eventFlg;

	#region Init
	/// <summary>
	/// Sets the coins; the meter keeps its points (saved, so a restart keeps them too).
	/// </summary>
	public void Init (int money) {
		this.money = money;
		if (!eventFlg) {
			eventFlg = true;
			SetEvent ();
			// 前回のゲージ
			string saved = PlayerPrefsUtil.LoadString (PlayerPrefsConfig.PREFS_KEY_TONIC_METER);
			if (saved != string.Empty) points = Array.ConvertAll (saved.Split (','), int.Parse);
		}
		SetUI ();
	}
	#endregion

	#region SetEvent
	private void SetEvent () {
		for (int i = 0; i < meterButtons.Length; i++) {
			int index = i;
			meterButtons [i].onClick.AddListener (() => UseTonic (index));
		}
	}
	#endregion

	#region SetUI
	private void SetUI () {
		int total = points [0] + points [1] + points [2];
		if (meterImage != null) meterImage.fillAmount = Math.Min (1f, (float)total / METER_MAX);
		if (meterText != null) meterText.text = total + "/" + METER_MAX;
		PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_TONIC_METER, string.Join (",", points));
	}
	#endregion

	#region 育毛剤を使う
	/// <summary>
	/// Pays the selected tonic and adds its points to the part; a full meter raises evoEvent.
	/// </summary>
	private void UseTonic (int part) {
		if (mTonic == null) return;
		if (money < mTonic.price) {
			if (notEnoughMoneyEvent != null) notEnoughMoneyEvent ();
			return;
		}
		money -= mTonic.price;
		SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
		if (tonicUseEvent != null) tonicUseEvent (mTonic.price);

		points [part] += mTonic.point;
		int total = points [0] + points [1] + points [2];
		if (total >= METER_MAX) {
			// クールタイム開始
			PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_TONIC_LIMIT_START_TIME, DateTime.Now.ToString ());
			int[] lv = points;
			points = new int[3];
			SetUI ();
			if (evoEvent != null) evoEvent (lv [0], lv [1], lv [2], total);
			return;
		}
		SetUI ();
	}
	#endregion

	public void SetTonicData (MTonic mTonic) {
		this.mTonic = mTonic;
	}

	public void SetMoney (int money) {
		this.money = money;
	}

	public void SetVisibleButtons (bool isVisible) {
		for (int i = 0; i < meterButtons.Length; i++) {
			meterButtons [i].gameObject.SetActive (isVisible);
		}
	}

	public void SetEnableButtons (bool[] isEnable) {
		for (int i = 0; i < meterButtons.Length && i < isEnable.Length; i++) {
			meterButtons [i].interactable = isEnable [i];
		}
	}
}
