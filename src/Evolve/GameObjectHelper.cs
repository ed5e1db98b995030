/*
 * Sets this object's position, local or world, and its local scale from separate floats.
 */
using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// 座標とスケールの設定
	/// </summary>
	public class GameObjectHelper : MonoBehaviour
	{
		public void SetPosition(float x, float y, float z, bool isLocal)
		{
			// Local is relative to the parent; world is absolute in the scene.
			if (isLocal) transform.localPosition = new Vector3(x, y, z);
			else transform.position = new Vector3(x, y, z);
		}

		public void SetScale(float x, float y, float z)
		{
			transform.localScale = new Vector3(x, y, z);
		}
	}
}
