using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 白フェード: fades a white screen in and out with the new form's name
/// </summary>
public class WhiteOutItem : MonoBehaviour {

	#region 白フェード終了イベント
	/// <summary>
	/// 白フェード終了イベント
	/// </summary>
	public delegate void WhiteOutEndEvent ();
	public event WhiteOutEndEvent whiteOutEndEvent;
	#endregion

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Image imgWhite;
	[SerializeField]
	private Text textName;
	#endregion

	// フェードイン, 保持, フェードアウト (seconds)
	private const float FADE_TIME = 0.5f;
	private const float HOLD_TIME = 0.5f;

	private float time;
	private bool isRunning;

	#region 白フェード開始
	/// <summary>
	/// Starts the white-out; whiteOutEndEvent is raised about 1.5 s later.
	/// </summary>
	public void SetWhiteOut (MChara mChara, bool rare) {
		string name = mChara != null ? mChara.name : string.Empty;
		textName.text = rare ? "稀有成长！\r\n" + name : name + "\r\n成长了！";
		textName.gameObject.SetActive (false);
		SetAlpha (0f);
		time = 0f;
		isRunning = true;
	}
	#endregion

	void Update () {
		if (!isRunning) return;
		time += Time.deltaTime;
		if (time < FADE_TIME) {
			SetAlpha (time / FADE_TIME);
		} else if (time < FADE_TIME + HOLD_TIME) {
			SetAlpha (1f);
			textName.gameObject.SetActive (true);
		} else if (time < FADE_TIME * 2 + HOLD_TIME) {
			SetAlpha (1f - (time - FADE_TIME - HOLD_TIME) / FADE_TIME);
		} else {
			SetAlpha (0f);
			isRunning = false;
			if (whiteOutEndEvent != null) whiteOutEndEvent ();
		}
	}

	private void SetAlpha (float alpha) {
		imgWhite.color = new Color (1f, 1f, 1f, alpha);
	}
}
