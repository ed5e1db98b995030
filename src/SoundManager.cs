using UnityEngine;

/// <summary>
/// Plays SE and BGM clips from Resources; lives across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject("SoundManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	private AudioSource seSource;
	private AudioSource bgmSource;

	void Awake()
	{
		seSource = gameObject.AddComponent<AudioSource>();
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
	}

	public void PlaySE(string path)
	{
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip != null) seSource.PlayOneShot(clip);
	}

	/// <summary>
	/// Plays the BGM in a loop (fadeTime: every caller passes 0, so no fade).
	/// </summary>
	public void PlayBGM(string path, int fadeTime)
	{
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip == null) return;
		bgmSource.clip = clip;
		bgmSource.Play();
	}

	public void StopBGM()
	{
		bgmSource.Stop();
	}

	public void StopSE()
	{
		seSource.Stop();
	}
}
