using System;
using UnityEngine;
using Evolve.Util;

/// <summary>
/// 無駄毛リスト: a row of slots where unwanted hairs grow (one per GROW_INTERVAL once started) and
/// are plucked for coins. The saved hair time is now - (hairs * interval) - progress, so it also
/// tells how many hairs there are (and how many grew while the game was closed).
/// </summary>
public class UnwantedhairItemList : MonoBehaviour
{
	#region 無駄毛タップイベント
	public delegate void UnwantedHairTapEvent (bool tapFlg);
	public event UnwantedHairTapEvent unwantedHairTapEvent;
	#endregion

	#region 無駄毛数変更イベント
	public delegate void ChangeUnwantedHairEvent (int unwantedHairCount);
	public event ChangeUnwantedHairEvent changeUnwantedHairEvent;
	#endregion

	#region 無駄毛を抜いたイベント
	public delegate void UnwantedHairRemoveEvent (int money, bool bananaFlg, bool goldFlg);
	public event UnwantedHairRemoveEvent unwantedHairRemoveEvent;
	#endregion

	#region インスペクタ上で設定する奴
	// 無駄毛プレファブ (Image + UnwantedhairItem)
	[SerializeField]
	private GameObject hairObj;
	// [0]->通常, [1]->バナナ, [2]->金
	[SerializeField]
	private Sprite[] hairSprites;
	#endregion

	public const int SLOT_MAX = 20;
	// 一本生える間隔（秒）
	public const float GROW_INTERVAL = 10f;
	private const float SLOT_WIDTH = 34f;

	private UnwantedhairItem[] hairs = new UnwantedhairItem[SLOT_MAX];
	private MAroma mAromaData;
	private bool startFlg;
	// 前回生えてからの経過時間
	private float growTime;

	#region Init
	/// <summary>
	/// Growth starts only once the tutorial is over (step 99); hairs already there (back from the
	/// tonic screen) keep their kind and place.
	/// </summary>
	public void Init (MAroma mAroma) {
		mAromaData = mAroma;
		startFlg = DataManager.Instance.GetTutorialStep () == 99;
		if (startFlg) {
			InitUnwantedHair (false);
		}
	}
	#endregion

	#region InitUnwantedHair
	/// <summary>
	/// While started, adds the hairs grown since the saved time; the hairs there stay (every
	/// caller passes false: nothing rebuilds the row from scratch).
	/// </summary>
	public void InitUnwantedHair (bool isReset) {
		if (!startFlg) return;

		int count = GetHairCount ();
		growTime = 0;
		string saveTime = PlayerPrefsUtil.LoadString (PlayerPrefsConfig.PREFS_KEY_UNWANTED_HAIR_TIME);
		if (!string.IsNullOrEmpty (saveTime)) {
			double elapsed = Math.Max (0, (DateTime.Now - DateTime.Parse (saveTime)).TotalSeconds);
			int grown = (int)Math.Min (SLOT_MAX, Math.Floor (elapsed / GROW_INTERVAL));
			if (grown < SLOT_MAX) {
				growTime = Mathf.Clamp ((float)(elapsed - grown * GROW_INTERVAL), 0, GROW_INTERVAL);
			}
			for (; count < grown; count++) {
				CreateUnwantedHair (true, 0, GetFreeSlot ());
			}
		}
		SaveHairTime ();
		if (changeUnwantedHairEvent != null) changeUnwantedHairEvent (count);
	}
	#endregion

	void Update () {
		if (!startFlg) return;
		if (GetHairCount () >= SLOT_MAX) {
			growTime = 0;
			return;
		}
		growTime += Time.deltaTime;
		if (growTime >= GROW_INTERVAL) {
			growTime -= GROW_INTERVAL;
			CreateUnwantedHair (true, 0, GetFreeSlot ());
			SaveHairTime ();
		}
	}

	#region CreateUnwantedHair
	/// <summary>
	/// Grows one hair in slot index. hairType 1 plain, 2 banana, 3 gold; isRandom rolls it from the aroma.
	/// </summary>
	public void CreateUnwantedHair (bool isRandom, int hairType, int index) {
		if (index < 0 || index >= SLOT_MAX) return;
		if (hairs[index] != null) Destroy (hairs[index].gameObject);

		if (isRandom) {
			hairType = 1;
			if (mAromaData != null) {
				int rand = UnityEngine.Random.Range (0, 100);
				if (rand < mAromaData.gold_rate) {
					hairType = 3;
				} else if (rand < mAromaData.gold_rate + mAromaData.banana_rate) {
					hairType = 2;
				}
			}
		}
		int coin = 0;
		if (mAromaData != null) {
			coin = hairType == 3 ? mAromaData.gold_coin : hairType == 2 ? mAromaData.banana_coin : mAromaData.coin;
		}

		GameObject obj = GameObjectFactory.CreateGameObject (hairObj, gameObject);
		obj.name = "Hair" + index;
		Vector3 pos = obj.transform.localPosition;
		pos.x = (index - (SLOT_MAX - 1) / 2f) * SLOT_WIDTH;
		obj.transform.localPosition = pos;

		Sprite sprite = hairSprites != null && hairType - 1 < hairSprites.Length ? hairSprites[hairType - 1] : null;
		hairs[index] = obj.GetComponent<UnwantedhairItem> ();
		hairs[index].Init (this, hairType, coin, sprite);

		if (changeUnwantedHairEvent != null) changeUnwantedHairEvent (GetHairCount ());
	}
	#endregion

	/// <summary>
	/// Later hairs take the new level's coins and chances.
	/// </summary>
	public void SetAromaData (MAroma mAroma) {
		mAromaData = mAroma;
	}

	/// <summary>
	/// Growth on/off; on restarts the saved time from now with the current hairs.
	/// </summary>
	public void SetStartFlgs (bool isStart) {
		startFlg = isStart;
		if (startFlg) {
			growTime = 0;
			SaveHairTime ();
		}
	}

	#region 無駄毛からの通知
	public void TapHair () {
		if (unwantedHairTapEvent != null) unwantedHairTapEvent (true);
	}

	/// <summary>
	/// 無駄毛を抜いた
	/// </summary>
	public void RemoveHair (UnwantedhairItem item, int hairType, int coin) {
		int index = Array.IndexOf (hairs, item);
		if (index >= 0) hairs[index] = null;
		Destroy (item.gameObject);
		SoundManager.Instance.PlaySE (StringUtil.ConnectStrAndInt (ResourcesConfig.SE_DIR, 3, 7));

		if (unwantedHairRemoveEvent != null) unwantedHairRemoveEvent (coin, hairType == 2, hairType == 3);
		if (changeUnwantedHairEvent != null) changeUnwantedHairEvent (GetHairCount ());
		if (unwantedHairTapEvent != null) unwantedHairTapEvent (false);
		if (startFlg) SaveHairTime ();
	}
	#endregion

	private int GetHairCount () {
		int count = 0;
		foreach (UnwantedhairItem hair in hairs) {
			if (hair != null) count++;
		}
		return count;
	}

	/// <summary>
	/// A random empty slot, -1 when full.
	/// </summary>
	private int GetFreeSlot () {
		int free = SLOT_MAX - GetHairCount ();
		if (free <= 0) return -1;
		int n = UnityEngine.Random.Range (0, free);
		for (int i = 0; i < SLOT_MAX; i++) {
			if (hairs[i] == null && n-- == 0) return i;
		}
		return -1;
	}

	private void SaveHairTime () {
		DateTime saveTime = DateTime.Now.AddSeconds (-(GetHairCount () * GROW_INTERVAL + growTime));
		PlayerPrefsUtil.SaveString (PlayerPrefsConfig.PREFS_KEY_UNWANTED_HAIR_TIME, saveTime.ToString ());
	}
}
