using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 広告バー: shows a native ad's title and description.
/// </summary>
public class DisplayAdvertise : MonoBehaviour
{
	#region インスペクタ上で設定する奴
	[SerializeField]
	private Text textTitle;
	[SerializeField]
	private Text textDescription;
	#endregion

	public void Init (GenieeManager.GenieeNativeAd nativeAd) {
		if (nativeAd == null) return;
		textTitle.text = nativeAd.title;
		textDescription.text = nativeAd.description;
	}
}
