using System;
using UnityEngine;

/*
 * Master data records (Resources/Data/*.json) and the saved album record.
 */

/// <summary>
/// キャラ (rare 2 = rare chara)
/// </summary>
[Serializable]
public class MChara
{
	public int id;
	public string name;
	public int rare;
}

/// <summary>
/// キャラの形態: its hair images, whether it grows on (evo_flg 1) and the next form per meter part.
/// </summary>
[Serializable]
public class MCharaEvo
{
	public int id;
	public int chara_id;
	public int front_id;
	public int right_id;
	public int left_id;
	public int evo_flg;
	public int rare_num;
	public int next_front_id;
	public int next_left_id;
	public int next_right_id;
}

/// <summary>
/// 髪の画像 (Images/Game/Hair/hair_id)
/// </summary>
[Serializable]
public class MHair
{
	public int id;
}

/// <summary>
/// 育毛剤: price per use, meter points per use
/// </summary>
[Serializable]
public class MTonic
{
	public int id;
	public string name;
	public int price;
	public int point;
}

/// <summary>
/// アロマ: price to buy this level, need_time in minutes, coins per plain / banana / gold hair,
/// banana_rate / gold_rate in percent.
/// </summary>
[Serializable]
public class MAroma
{
	public int lv;
	public string name;
	public int price;
	public int need_time;
	public int coin;
	public int banana_coin;
	public int gold_coin;
	public int banana_rate;
	public int gold_rate;
}

/// <summary>
/// アルバム: saved per chara under PlayerPrefsConfig.PREFS_KEY_CHARA_ALBUM + chara_id
/// </summary>
[Serializable]
public class TCharaAlbumData
{
	public int chara_id;
	public int get_flg;
	public int present_flg;

	public string GetJson()
	{
		return JsonUtility.ToJson(this);
	}
}
