// Stands in for the maker's native device plugin (Evolve.Plugin): local push notifications and
// the SNS share sheet. Each call prints one line instead of reaching the device.
using System;
using System.IO;
using UnityEngine;

namespace Evolve.Plugin
{
	public class PushManager
	{
		private static PushManager instance;
		public static PushManager Instance { get { return instance ?? (instance = new PushManager()); } }

		public void Init()
		{
			Console.WriteLine("push: init");
		}

		public void SetEnablePushByTag(string tag, bool isEnable)
		{
			Console.WriteLine("push: " + (isEnable ? "enabled" : "disabled") + " [" + tag + "]");
		}

		public void SetLocalPush(DateTime time, string text, string tag)
		{
			Console.WriteLine("push: " + time.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + " [" + tag + "]");
		}

		public void DeleteAllLocalPush()
		{
			Console.WriteLine("push: cleared");
		}
	}

	public static class SNSBinding
	{
		public static void PostSnsChooser(string text, string url, string imagePath)
		{
			Console.WriteLine("share: " + text + (string.IsNullOrEmpty(url) ? "" : " " + url) + " " + imagePath);
		}

		public static string GetImagePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, name);
		}
	}
}
