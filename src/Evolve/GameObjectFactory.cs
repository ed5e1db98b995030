using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// プレファブの生成
	/// </summary>
	public static class GameObjectFactory
	{
		/// <summary>
		/// An instance of prefab under parent (at the scene root for null); null for a null prefab.
		/// </summary>
		public static GameObject CreateGameObject(GameObject prefab, GameObject parent)
		{
			if (prefab == null) return null;
			GameObject obj = Object.Instantiate(prefab);
			if (parent != null) obj.transform.SetParent(parent.transform, false);
			return obj;
		}

		/// <summary>
		/// The same for the prefab at a Resources path.
		/// </summary>
		public static GameObject CreateGameObject(string resourcesPath, GameObject parent)
		{
			return CreateGameObject(Resources.Load<GameObject>(resourcesPath), parent);
		}
	}
}
