using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of the popups: OK / NG buttons, show and hide, back key.
/// </summary>
public class CanvasPopupEntity : MonoBehaviour
{
	#region バックキーイベント
	public delegate void BackKeyEvent();
	public event BackKeyEvent backKeyEvent;
	#endregion
	#region 閉じたイベント
	public delegate void OnCloseListener();
	public event OnCloseListener onCloseListener;
	#endregion

	private const float ANIMATION_TIME = 0.15f;

	#region インスペクタ上で設定する奴
	[SerializeField]
	protected Button buttonOk;
	[SerializeField]
	private Button buttonNg;
	#endregion

	private bool isHiding;
	private int animationId;

	#region ボタン設定
	/// <summary>
	/// Binds the OK button (replacing earlier actions) and shows or hides it.
	/// </summary>
	public void SetOkAction(UnityAction action, bool isVisible)
	{
		SetAction(buttonOk, action, isVisible);
	}

	/// <summary>
	/// Binds the NG button (replacing earlier actions) and shows or hides it.
	/// </summary>
	public void SetNgAction(UnityAction action, bool isVisible)
	{
		SetAction(buttonNg, action, isVisible);
	}

	private void SetAction(Button button, UnityAction action, bool isVisible)
	{
		if (button == null) return;
		button.onClick.RemoveAllListeners();
		if (action != null) button.onClick.AddListener(action);
		button.gameObject.SetActive(isVisible);
	}
	#endregion

	#region 表示・非表示
	public void Show(bool isAnimation)
	{
		gameObject.SetActive(true);
		isHiding = false; // shown again while closing: the close is called off
		if (isAnimation) StartCoroutine(Scale(0.8f, 1f, false));
	}

	/// <summary>
	/// Closes the popup: destroys it, then raises onCloseListener (once).
	/// </summary>
	public void Hide(bool isAnimation)
	{
		if (isHiding) return;
		isHiding = true;
		if (isAnimation && gameObject.activeSelf) StartCoroutine(Scale(1f, 0.8f, true));
		else Close();
	}

	private IEnumerator Scale(float from, float to, bool isClose)
	{
		int id = ++animationId;
		for (float time = 0; time < ANIMATION_TIME; time += Time.deltaTime)
		{
			if (id != animationId) yield break;
			float scale = from + (to - from) * time / ANIMATION_TIME;
			transform.localScale = new Vector3(scale, scale, scale);
			yield return null;
		}
		if (id != animationId) yield break;
		transform.localScale = new Vector3(to, to, to);
		if (isClose) Close();
	}

	private void Close()
	{
		Destroy(gameObject);
		if (onCloseListener != null) onCloseListener();
	}
	#endregion

	/// <summary>
	/// The back key (from SceneManager); ignored while closing.
	/// </summary>
	public void OnBackKey()
	{
		if (!isHiding && backKeyEvent != null) backKeyEvent();
	}
}
