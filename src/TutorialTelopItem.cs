using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアルテロップ
/// </summary>
public class TutorialTelopItem : MonoBehaviour {

	#region インスペクタ上で設定する奴
	[SerializeField]
	private Text textTelop;
	#endregion

	private const float SCALE_TIME = 0.3f;
	private float time;
	private bool isShow;

	#region テロップの設定
	/// <summary>
	/// Places the telop and sets its text; it grows in from nothing when isScalingUp.
	/// </summary>
	public void SetTutorialTelop (float x, float y, bool isScalingUp, string text) {
		Init (x, y, text);
		time = 0f;
		isShow = !isScalingUp;
		SetScale (isShow ? 1f : 0f);
	}
	#endregion

	#region Init
	/// <summary>
	/// Moves the telop and changes its text.
	/// </summary>
	public void Init (float x, float y, string text) {
		transform.localPosition = new Vector3 (x, y, 0f);
		textTelop.text = text;
	}
	#endregion

	void Update () {
		if (isShow) return;
		time += Time.deltaTime;
		if (time >= SCALE_TIME) {
			SetScale (1f);
			isShow = true;
		} else {
			SetScale (time / SCALE_TIME);
		}
	}

	private void SetScale (float scale) {
		transform.localScale = new Vector3 (scale, scale, 1f);
	}

	#region 表示中か教える
	/// <summary>
	/// True once the telop is fully shown.
	/// </summary>
	public bool GetIsShow () {
		return isShow;
	}
	#endregion
}
