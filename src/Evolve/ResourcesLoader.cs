using UnityEngine;

namespace Evolve.Util
{
	/// <summary>
	/// Resources からの読み込み
	/// </summary>
	public static class ResourcesLoader
	{
		/// <summary>
		/// The sprite at the Resources path (null when absent). The atlas name and pivot are kept
		/// for the callers; the sprite carries its own pivot.
		/// </summary>
		public static Sprite Load2DSprite(string atlas, string path, float pivotX, float pivotY)
		{
			return Resources.Load<Sprite>(path);
		}
	}
}
