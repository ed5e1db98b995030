using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

/// <summary>
/// ヘッダー: the coins, the share button and the backgrounds that EV_Action.SetHeaderVisible switches.
/// </summary>
public class Header : MonoBehaviour
{
	#region SNSボタンタップイベント
	/// <summary>
	/// SNSボタンタップイベント
	/// </summary>
	public delegate void SnsOnClickEvent ();
	public event SnsOnClickEvent snsOnClickEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Text textMoney;
	// [0]->シェア, [1]->もう一つ
	[SerializeField]
	private Button[] headerButtons;
	[SerializeField]
	private GameObject[] backgrounds;
	#endregion

	void Start () {
		SetEvent ();
	}

	#region SetMoneyText
	/// <summary>
	/// 所持金表示 (e.g. 1234567 -> "1,234,567")
	/// </summary>
	public void SetMoneyText (int money) {
		textMoney.text = money.ToString ("N0", System.Globalization.CultureInfo.InvariantCulture);
	}
	#endregion

	#region SetButton
	/// <summary>
	/// ボタンと背景の表示切替 (null leaves that part as it is)
	/// </summary>
	public void SetButton (bool[] buttons, bool[] isBackgrounds) {
		for (int i = 0; buttons != null && i < headerButtons.Length && i < buttons.Length; i++) {
			headerButtons[i].gameObject.SetActive (buttons[i]);
		}
		for (int i = 0; isBackgrounds != null && i < backgrounds.Length && i < isBackgrounds.Length; i++) {
			backgrounds[i].SetActive (isBackgrounds[i]);
		}
	}
	#endregion

	public void SetHeaderAllDisable () {
		SetInteractable (false);
	}

	public void SetHeaderAllEnable () {
		SetInteractable (true);
	}

	private void SetInteractable (bool isEnable) {
		foreach (Button button in headerButtons) {
			button.interactable = isEnable;
		}
	}

	#region SetEvent
	/// <summary>
	/// シェアボタン: sets the share flag and locks the header until the share popup closes.
	/// </summary>
	private void SetEvent () {
		headerButtons[0].onClick.AddListener (() => {
			SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 1, 7));
			DataManager.Instance.SetShareFlg (true);
			SetHeaderAllDisable ();
			if (snsOnClickEvent != null) snsOnClickEvent ();
		});
	}
	#endregion
}
