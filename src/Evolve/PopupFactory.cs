using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// ポップアップの登録
	/// </summary>
	public static class PopupFactory
	{
		/// <summary>
		/// Puts the popup on top of the SceneManager's popups, where the back key reaches it.
		/// </summary>
		public static void MakePopupWindow(GameObject popup)
		{
			if (popup == null) return;
			CanvasPopupEntity entity = popup.GetComponent<CanvasPopupEntity>();
			if (entity != null) SceneManager.Instance.AddPopup(entity);
		}
	}
}
