using UnityEngine;

/// <summary>
/// On the Spine prefab: turns the iTween scale completions into events for CharaItemList.
/// </summary>
public class CharaScaleEventItem : MonoBehaviour
{
	#region スケールダウン終了イベント
	public delegate void ScaleDownEndEvent ();
	public event ScaleDownEndEvent scaleDownEndEvent;
	#endregion

	#region スケールアップ終了イベント
	public delegate void ScaleUpEndEvent ();
	public event ScaleUpEndEvent scaleUpEndEvent;
	#endregion

	public void ScaleDownCompleteHandler () {
		if (scaleDownEndEvent != null) scaleDownEndEvent ();
	}

	public void ScaleUpCompleteHandler () {
		if (scaleUpEndEvent != null) scaleUpEndEvent ();
	}
}
