/**
 * StringConstants.cs
 * 
 * 文字列定数定義
 */

public static class StringConstants
{
	#region with ResourcesConnfig
	// ゲームタイトル名
	public static readonly string 	GAME_TITLE		= string.Empty;

	// 課金白金名
	public const string CURRENCY_NAME_DIA = "有償";	
	/// <summary>
	/// const values are compiled into the code that uses them, so changing one requires rebuilding
	/// that code, unlike the static readonly fields below.
	/// </summary>
	public const string CURRENCY_NAME_COIN = "コイン";	
	#endregion

	// ポップアップ　共通ボタン名
	public static readonly string	POPUP_COMMON_BUTTON_OK 				= "OK";
	/// <summary>
	/// Shared labels for popup buttons, referenced by name wherever popups are built.
	/// </summary>
	public static readonly string	POPUP_COMMON_BUTTON_YES 			= "好的";
	public static readonly string	POPUP_COMMON_BUTTON_NO 				= "不要";
	public static readonly string	POPUP_COMMON_BUTTON_CANCEL 			= "取消";
	public static readonly string	POPUP_COMMON_BUTTON_BACK 			= "返回";
	public static readonly string	POPUP_COMMON_BUTTON_TITLE 			= "去标题画面";
	public static readonly string	POPUP_COMMON_BUTTON_DIA_SHOP 		= "去有偿购买页面";
	public static readonly string	POPUP_COMMON_BUTTON_BUY 			= "购买";
	public static readonly string	POPUP_COMMON_BUTTON_SET 			= "设置";
	public static readonly string	POPUP_COMMON_BUTTON_REMOVE 			= "取下";
	public static readonly string	POPUP_COMMON_BUTTON_CLOSE 			= "关闭";

	// 共通エラータイトル
	public static readonly string	POPUP_ERROR_TITLE = "故障";

	/// <summary>
	/// Starts with two CR LF pairs, so appending it to a detail message leaves one blank line
	/// before the label; the label ends in a colon, ready for an error code to be appended.
	/// </summary>
	public static readonly string	POPUP_ERRORCODE_TEXT = "\r\n\r\n故障编号：";

	// Snsメッセージ
	public static readonly string	SNS_TEXT_ANDROID = "不知该长出什么样的头发！？拔除废毛养育头发吧！https://play.google.com/store/apps/details?id=com.example.hairgame #直到秃子长好头发为止";
	/// <summary>
	/// iOS counterpart of SNS_TEXT_ANDROID; the two share texts differ only in their store link.
	/// </summary>
	public static readonly string	SNS_TEXT_IOS = "不知该长出什么样的头发！？拔除废毛养育头发吧！https://itunes.apple.com/jp/app/id0000000000 #直到秃子长好头发为止";


	#region ネットワーク通信エラー
	// ネットワーク通信エラータイトル
	public static readonly string	POPUP_CONNECT_ERROR_TITLE = "通信故障";

	// ネットワーク通信エラー詳細
	public static readonly string	POPUP_CONNECT_ERROR_DETAIL = "发生了通信故障。\r\n将进行重连。";

	// リトライボタン名
	public static readonly string	POPUP_COMMON_BUTTON_RETRY 				= "重连";
	#endregion


	#region 画像データダウンロードエラー
	// 画像データダウンロードエラータイトル
	public static readonly string	POPUP_DOWNLOAD_ERROR_TITLE = "数据故障";

	// 画像データダウンロードエラー詳細
	public static readonly string	POPUP_DOWNLOAD_ERROR_DETAIL = "数据下载保存失败了。\r\n如果多次失败的话还请确认下手机容量。";
	#endregion


	#region アプリ終了時
	// アプリ終了時確認タイトル
	public static readonly string	POPUP_CLOSE_TITLE	= "结束确认";

	// アプリ終了時確認詳細
	public static readonly string	POPUP_CLOSE_DETAIL	= "要结束游戏吗？";
	#endregion
}
