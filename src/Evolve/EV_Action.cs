using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// Base of a screen: header, footer, loading object and the resume event.
	/// </summary>
	public class EV_Action : MonoBehaviour
	{
		#region 復帰イベント
		/// <summary>
		/// Raised when the app comes back from the background.
		/// </summary>
		public delegate void OnResumeListener();
		public event OnResumeListener onResumeListener;
		#endregion

		#region インスペクタ上で設定する奴
		[SerializeField]
		protected GameObject headerRoot;
		[SerializeField]
		protected GameObject footerRoot;
		[SerializeField]
		protected GameObject loadingObj;
		#endregion

		public void SetLoadingObj(bool isActive)
		{
			if (loadingObj != null) loadingObj.SetActive(isActive);
		}

		/// <summary>
		/// Shows or hides the header and sets its buttons and backgrounds.
		/// </summary>
		public void SetHeaderVisible(bool visible, bool[] buttons, bool[] backgrounds)
		{
			headerRoot.SetActive(visible);
			headerRoot.transform.FindChild("Header").GetComponent<Header>().SetButton(buttons, backgrounds);
		}

		/// <summary>
		/// Shows or hides the footer and sets its buttons, backgrounds and enables.
		/// </summary>
		public void SetFooterVisible(bool visible, bool[] buttons, bool[] backgrounds, bool[] enables)
		{
			footerRoot.SetActive(visible);
			footerRoot.transform.FindChild("Footer").GetComponent<Footer>().SetButton(buttons, backgrounds, enables);
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus && onResumeListener != null) onResumeListener();
		}
	}
}
