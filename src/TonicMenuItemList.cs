using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// 育毛剤メニュー: the four tonics with their price and how many the coins buy
/// </summary>
public class TonicMenuItemList : MonoBehaviour {

	#region 選択イベント
	/// <summary>
	/// 選択イベント
	/// </summary>
	public delegate void SelectEvent (MTonic mTonic);
	public event SelectEvent selectEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Button[] tonicButtons;
	[SerializeField]
	private Text[] priceTexts;
	[SerializeField]
	private Text[] countTexts;
	[SerializeField]
	private GameObject[] selectedMarks;
	#endregion

	private List<MTonic> tonicList;
	private bool eventFlg;

	#region Init
	/// <summary>
	/// Lists the tonics for the coins; the selected one is marked.
	/// </summary>
	public void Init (int money, MTonic selected) {
		tonicList = DataManager.Instance.GetMTonicList ();
		SetUI (money, selected);
		if (!eventFlg) {
			eventFlg = true;
			SetEvent ();
		}
	}
	#endregion

	#region SetUI
	private void SetUI (int money, MTonic selected) {
		for (int i = 0; i < tonicButtons.Length && i < tonicList.Count; i++) {
			MTonic mTonic = tonicList [i];
			priceTexts [i].text = mTonic.price.ToString ();
			countTexts [i].text = "x" + (mTonic.price > 0 ? money / mTonic.price : 0);
			selectedMarks [i].SetActive (selected != null && selected.id == mTonic.id);
		}
	}
	#endregion

	#region SetEvent
	private void SetEvent () {
		for (int i = 0; i < tonicButtons.Length; i++) {
			int index = i;
			tonicButtons [i].onClick.AddListener (() => {
				if (tonicList == null || index >= tonicList.Count) return;
				for (int j = 0; j < selectedMarks.Length; j++) {
					selectedMarks [j].SetActive (j == index);
				}
				SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
				if (selectEvent != null) selectEvent (tonicList [index]);
			});
		}
	}
	#endregion

	/// <summary>
	/// Sets which tonic buttons can be pressed.
	/// </summary>
	public void SetEnableButtons (bool[] isEnable) {
		for (int i = 0; i < tonicButtons.Length && i < isEnable.Length; i++) {
			tonicButtons [i].interactable = isEnable [i];
		}
	}
}
