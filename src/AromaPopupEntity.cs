using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// Class-AromaPopupEntity: offers the next aroma level for its price
/// </summary>
public class AromaPopupEntity : CanvasPopupEntity {

	#region 購入イベント
	/// <summary>
	/// 購入イベント
	/// </summary>
	public delegate void AromaLvUpOnClickEvent (MAroma aromaNextData);
	public event AromaLvUpOnClickEvent aromaLvUpOnClickEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Text textTitle;
	[SerializeField]
	private Text textDetail;
	#endregion

	private MAroma mAromaNext;
	private int money;
	private bool buyFlg;

	#region Init
	/// <summary>
	/// Shows the level after lv; it can be bought while money covers its price.
	/// </summary>
	public void Init (int lv, int money) {
		this.money = money;
		mAromaNext = DataManager.Instance.GetMAroma (lv + 1);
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

		// YesButtonTap: the listener hides the popup
		SetOkAction (() => {
			if (buyFlg || mAromaNext == null || money < mAromaNext.price) return;
			buyFlg = true;
			SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
			if (aromaLvUpOnClickEvent != null) aromaLvUpOnClickEvent (mAromaNext);
		}, mAromaNext != null);
	}
	#endregion

	private void Close () {
		SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 2, 7));
		Hide (true);
	}

	#region SetUI
	private void SetUI () {
		textTitle.text = "芳香剂";
		if (mAromaNext == null) {
			textDetail.text = "芳香剂已经是最高等级了！";
			return;
		}
		textDetail.text = "Lv" + mAromaNext.lv + " " + mAromaNext.name
			+ "\r\n价格：" + mAromaNext.price + "硬币\r\n设置时间：" + mAromaNext.need_time + "分钟";
		if (money < mAromaNext.price) textDetail.text += "\r\n硬币不足";
		// the OK button buys
		buttonOk.interactable = money >= mAromaNext.price;
	}
	#endregion
}
