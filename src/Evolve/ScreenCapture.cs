/*
 * Builds a width-by-height texture one frame after Capture and wraps it in a centre-pivot sprite.
 * It writes the texture as a PNG to the path SNSBinding.GetImagePath gives, then hands the sprite
 * to finishCapture subscribers.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Evolve.Plugin;

namespace Evolve.Util
{
	/// <summary>
	/// 画面キャプチャ: after the frame, a sprite of the area, saved where SNSBinding finds it
	/// (blank, as nothing renders).
	/// </summary>
	public class ScreenCapture : MonoBehaviour
	{
		public class CaptureResult
		{
			public Sprite sprite;
		}

		public delegate void FinishCapture(CaptureResult result);
		public event FinishCapture finishCapture;

		public void Capture(int x, int y, int width, int height)
		{
			StartCoroutine(CaptureCoroutine(width, height));
		}

		private IEnumerator CaptureCoroutine(int width, int height)
		{
			// 描画終了待ち
			yield return null;
			Texture2D texture = new Texture2D(width, height);
			texture.name = Path.GetFileNameWithoutExtension(ResourcesConfig.SNS_PICTURE_NAME);
			CaptureResult result = new CaptureResult();
			result.sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			string path = SNSBinding.GetImagePath(ResourcesConfig.SNS_PICTURE_NAME);
			// WriteAllBytes needs the folder to exist; creating an existing one does nothing.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, texture.EncodeToPNG());
			// Raised only after the file is written; a failing write ends the coroutine before
			// this.
			if (finishCapture != null) finishCapture(result);
		}
	}
}
