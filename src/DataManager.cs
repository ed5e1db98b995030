using System;
using System.Collections.Generic;
using UnityEngine;
using Evolve.Util;

/// <summary>
/// Master data (read once from Resources/Data/*.json), the flags held for the run, and the saved
/// player data (tutorial step, money, album).
/// </summary>
public class DataManager
{
	[Serializable]
	private class Table<T>
	{
		public T[] items;
	}

	private static DataManager instance;
	public static DataManager Instance
	{
		get
		{
			if (instance == null) instance = new DataManager();
			return instance;
		}
	}

	private MChara[] mCharas;
	private MCharaEvo[] mCharaEvos;
	private MHair[] mHairs;
	private MTonic[] mTonics;
	private MAroma[] mAromas;

	private bool shareFlg;
	private bool adDisplayFlg;
	private bool changeGameSceneFlg;
	private int money;

	private DataManager()
	{
		mCharas = Load<MChara>("m_chara");
		mCharaEvos = Load<MCharaEvo>("m_chara_evo");
		mHairs = Load<MHair>("m_hair");
		mTonics = Load<MTonic>("m_tonic");
		mAromas = Load<MAroma>("m_aroma");
	}

	private static T[] Load<T>(string name)
	{
		TextAsset text = Resources.Load<TextAsset>("Data/" + name);
		Table<T> table = text == null ? null : JsonUtility.FromJson<Table<T>>(text.text);
		return table != null && table.items != null ? table.items : new T[0];
	}

	#region マスタ
	public MChara GetMChara(int id) { return Array.Find(mCharas, m => m.id == id); }
	public int GetMCharaCount() { return mCharas.Length; }
	public MCharaEvo GetMCharaEvoById(int id) { return Array.Find(mCharaEvos, m => m.id == id); }
	public MHair GetMHair(int id) { return Array.Find(mHairs, m => m.id == id); }
	public MTonic GetMTonic(int id) { return Array.Find(mTonics, m => m.id == id); }
	public List<MTonic> GetMTonicList() { return new List<MTonic>(mTonics); }
	public MAroma GetMAroma(int lv) { return Array.Find(mAromas, m => m.lv == lv); }

	/// <summary>
	/// The next form: the part with the most meter points (ties: front, left, right) picks the
	/// current form's next id; null when there is none (a final form).
	/// </summary>
	public MCharaEvo GetMCharaEvo(int currentEvoId, int frontLv, int leftLv, int rightLv)
	{
		MCharaEvo now = GetMCharaEvoById(currentEvoId);
		if (now == null) return null;
		int nextId;
		if (frontLv >= leftLv && frontLv >= rightLv) nextId = now.next_front_id;
		else if (leftLv >= rightLv) nextId = now.next_left_id;
		else nextId = now.next_right_id;
		return nextId == 0 ? null : GetMCharaEvoById(nextId);
	}
	#endregion

	#region フラグ (held for the run)
	public bool GetShareFlg() { return shareFlg; }
	public void SetShareFlg(bool flg) { shareFlg = flg; }
	public bool GetAdDisplayFlg() { return adDisplayFlg; }
	public void SetAdDisplayFlg(bool flg) { adDisplayFlg = flg; }
	public bool GetChangeGameSceneFlg() { return changeGameSceneFlg; }
	public void SetChangeGameSceneFlg(bool flg) { changeGameSceneFlg = flg; }
	#endregion

	#region 保存データ
	/// <summary>
	/// 1 for a new player, 99 once the tutorial is over.
	/// </summary>
	public int GetTutorialStep() { return PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_TUTORIAL_STEP, 1); }
	public void SetTutorialStep(int step) { PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_TUTORIAL_STEP, step); }

	public void LoadMoneyData() { money = PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_MONEY, 0); }
	public int GetMoneyData() { return money; }

	/// <summary>
	/// The album record of chara index + 1 (get_flg 0 when none is saved); null for no such chara.
	/// </summary>
	public TCharaAlbumData GetLoadTCharaAlbumData(int index)
	{
		MChara mChara = GetMChara(index + 1);
		if (mChara == null) return null;
		string json = PlayerPrefsUtil.LoadString(PlayerPrefsConfig.PREFS_KEY_CHARA_ALBUM + mChara.id);
		if (string.IsNullOrEmpty(json)) return new TCharaAlbumData { chara_id = mChara.id };
		return JsonUtility.FromJson<TCharaAlbumData>(json);
	}

	public void SetTCharaAlbumData(int charaId, string json)
	{
		PlayerPrefsUtil.SaveString(PlayerPrefsConfig.PREFS_KEY_CHARA_ALBUM + charaId, json);
	}
	#endregion
}
