using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evolve.Util
{
	/// <summary>
	/// Scene changes, the scene stack, popups on top and the back key. Lives across scenes.
	/// </summary>
	public class SceneManager : MonoBehaviour
	{
		/// <summary>
		/// A scene path with the values handed to it and its back key event.
		/// </summary>
		public class Scene
		{
			public delegate void BackKeyEvent();
			public event BackKeyEvent backKeyEvent;

			private string path;
			private Dictionary<string, string> values = new Dictionary<string, string>();

			public Scene(string path)
			{
				this.path = path;
			}

			public string GetScenePath()
			{
				return path;
			}

			public void SetStringVal(string key, string val)
			{
				values[key] = val;
			}

			public string GetStringVal(string key, string defaultVal)
			{
				string val;
				return values.TryGetValue(key, out val) ? val : defaultVal;
			}

			public void OnBackKey()
			{
				if (backKeyEvent != null) backKeyEvent();
			}
		}

		private static SceneManager instance;
		public static SceneManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject obj = new GameObject("SceneManager");
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<SceneManager>();
				}
				return instance;
			}
		}

		// true from GoToScene until the scene has loaded
		public bool isSceneLoad;

		private Scene nowScene;
		private Stack<Scene> sceneStack = new Stack<Scene>();
		private List<CanvasPopupEntity> popups = new List<CanvasPopupEntity>();
		private CanvasPopupEntity confirmPopup;

		#region シーン遷移
		/// <summary>
		/// Makes scene the now-scene (pushed on the stack if isAddStack) and loads it next frame.
		/// </summary>
		public void GoToScene(Scene scene, bool isAddStack)
		{
			isSceneLoad = true;
			if (isAddStack) sceneStack.Push(scene);
			nowScene = scene;
			StartCoroutine(LoadSceneCoroutine(scene));
		}

		private IEnumerator LoadSceneCoroutine(Scene scene)
		{
			yield return null;
			popups.Clear();
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene.GetScenePath());
			isSceneLoad = false;
		}

		public Scene GetNowScene()
		{
			if (nowScene == null) nowScene = new Scene(string.Empty);
			return nowScene;
		}

		public void ClearSceneStack()
		{
			sceneStack.Clear();
		}
		#endregion

		#region ポップアップ
		/// <summary>
		/// Puts the popup on top: the back key goes to it.
		/// </summary>
		public void AddPopup(CanvasPopupEntity popup)
		{
			popups.Remove(popup);
			popups.Add(popup);
		}

		/// <summary>
		/// Asks whether to quit: yes quits, no closes.
		/// </summary>
		public void CheckFinish()
		{
			if (confirmPopup != null) return;
			GameObject obj = GameObjectFactory.CreateGameObject(ResourcesConfig.PREFAB_PATH + "Common/ConfirmPopup", null);
			if (obj == null) return;
			CanvasPopupEntity popup = obj.GetComponent<CanvasPopupEntity>();
			confirmPopup = popup;
			SetText(obj.transform, "Title", StringConstants.POPUP_CLOSE_TITLE);
			SetText(obj.transform, "Detail", StringConstants.POPUP_CLOSE_DETAIL);
			SetText(obj.transform.FindChild("OK"), "Text", StringConstants.POPUP_COMMON_BUTTON_YES);
			SetText(obj.transform.FindChild("NG"), "Text", StringConstants.POPUP_COMMON_BUTTON_NO);
			popup.SetOkAction(() => Application.Quit(), true);
			popup.SetNgAction(() => popup.Hide(true), true);
			popup.backKeyEvent += () => popup.Hide(true);
			AddPopup(popup);
			popup.Show(true);
		}

		private static void SetText(Transform parent, string child, string text)
		{
			Transform t = parent == null ? null : parent.FindChild(child);
			if (t != null && t.GetComponent<Text>() != null) t.GetComponent<Text>().text = text;
		}
		#endregion

		void Update()
		{
			if (isSceneLoad || !Input.GetKeyDown(KeyCode.Escape)) return;
			// the top live popup gets the back key, else the scene
			for (int i = popups.Count - 1; i >= 0; i--)
			{
				if (popups[i] == null)
				{
					popups.RemoveAt(i);
					continue;
				}
				popups[i].OnBackKey();
				return;
			}
			if (nowScene != null) nowScene.OnBackKey();
		}
	}
}
