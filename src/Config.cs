/*
 * Config.cs
 *
 * Resources paths, PlayerPrefs keys, scene names, game constants and Spine names.
 */

/// <summary>
/// Resources paths (without extension)
/// </summary>
public static class ResourcesConfig
{
	public const string LOCAL_IMAGE_PATH = "Images/";
	public const string CHARA_PLAYER_DIR = "Chara/Player/";
	public const string CHARA_PLAYER_EYE_DIR = "Chara/Eye/";
	public const string GAME_ALBUM_CHARA_DIR = "Images/Album/Chara/chara_";
	public const string GAME_ALBUM_HATENA_DIR = "Images/Album/hatena";
	public const string GAME_ALBUM_RARE_BG_DIR = "Images/Album/frame_rare";
	public const string GAME_ALBUM_NORMAL_BG_DIR = "Images/Album/frame_normal";
	public const string GAME_HAIR_DIR = "Images/Game/Hair/hair_";
	public const string GAME_MASK_DIR = "Images/Game/Mask/mask_";
	public const string PREFAB_PATH = "Prefabs/";
	public const string SE_DIR = "Sound/SE/se_";
	public const string BGM_DIR = "Sound/BGM/bgm_";
	public const string SNS_PICTURE_NAME = "sns_capture.png";

	// サウンド番号の桁数
	public const int MP3 = 7;
}

/// <summary>
/// PlayerPrefs keys
/// </summary>
public static class PlayerPrefsConfig
{
	public const string PREFS_KEY_MONEY = "money";
	public const string PREFS_KEY_AROMA_LV = "aroma_lv";
	public const string PREFS_KEY_AROMA_TIME = "aroma_time";
	public const string PREFS_KEY_BANANA_COUNT = "banana_count";
	public const string PREFS_KEY_GOLD_COUNT = "gold_count";
	public const string PREFS_KEY_CHARA_EVO_ID = "chara_evo_id";
	public const string PREFS_KEY_TONIC_LIMIT_START_TIME = "tonic_limit_start_time";
	public const string PREFS_KEY_TONIC_METER = "tonic_meter";
	public const string PREFS_KEY_UNWANTED_HAIR_TIME = "unwanted_hair_time";
	public const string PREFS_KEY_TUTORIAL_STEP = "tutorial_step";
	// + chara id
	public const string PREFS_KEY_CHARA_ALBUM = "chara_album_";

	public static class PUSH
	{
		public const string PREFS_KEY_PUSH_TAG_FINISH = "push_tag_finish";
	}
}

/// <summary>
/// Scene names
/// </summary>
public static class SceneConfig
{
	public const string PATH_GAME = "Game";
	public const string PATH_ALBUM = "Album";
	public const string PATH_RESULT = "Result";
}

/// <summary>
/// Game constants
/// </summary>
public static class GameConstants
{
	#region レア形態 (form ids)
	public const int GAME_TONIC_EVO_BOTTOM_ARMPIT1 = 9;	// 蛋壳宝宝
	public const int GAME_TONIC_EVO_HIPPY_ARMPIT = 10;	// 嬉皮猩猩
	public const int GAME_TONIC_EVO_SHOULDER_HIND = 12;	// 肩毛老爷
	public const int GAME_TONIC_EVO_SHOULDER_FOR = 15;	// 肩毛王子
	#endregion

	#region レアに化けうる通常キャラ (chara ids)
	public const int GAME_EVO_DIR_CHARA_ID_ARMPITS = 7;
	public const int GAME_EVO_DIR_CHARA_ID_ARMPITS_NANJ = 8;
	public const int GAME_EVO_DIR_CHARA_ID_BOTTOM_THIGH = 11;
	public const int GAME_EVO_DIR_CHARA_ID_SHOULDER_HIND = 13;
	#endregion

	// チュートリアルのテロップ
	public static readonly string[] TUTORIAL_TELOP = new string[]
	{
		"按住废毛再松开就能拔掉，把它们全拔掉吧！",
		"拔掉废毛就能得到金币！",
		"金币可以用来买芳香剂和生发水哦！",
		"点一下芳香剂按钮吧！",
		"芳香剂能让废毛长得更多、更值钱！",
		"用金币买下一级芳香剂吧！",
		"芳香剂放好了！等时间到了就会生效。",
		"接下来点一下生发水按钮吧！",
		"在这里选择要用的生发水。",
		"这是生发槽，集满了头发就会成长！",
		"点第一个按钮，给前面的头发用生发水吧！",
		"继续用生发水，直到生发槽集满！",
		"头发成长了！发型变了哦！",
		"哪里用得最多，就会长成不同的发型！",
		"教程结束！继续拔废毛、养头发吧！",
	};
}

/// <summary>
/// Spine skin and animation names, as the skeleton data has them
/// </summary>
public static class ProjectSpineUtil
{
	public static class PLAYER
	{
		public const string DEFAULT_SKIN_NAME = "default";
		public const string MN_WAIT = "wait";
		public const string MN_HAPPY = "happy";
		public const string MN_SAD = "sad";
	}

	public static class EYE
	{
		public const string DEFAULT_SKIN_NAME = "default";
		public const string MN_EGG = "egg";
		public const string MN_GORILLA = "gorilla";
		public const string MN_PRINCE = "prince";
		public const string MN_TONO = "tono";
	}
}
