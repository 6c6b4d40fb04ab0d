using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager INSTANCE;

	public AudioSource bgSource;
	public AudioSource effectSource;

	void Awake()
	{
		INSTANCE = this;
	}

	/// <summary>
	/// Plays the clip at path (under Resources) once.
	/// </summary>
	public void Play(string path)
	{
		effectSource.PlayOneShot(Resources.Load<AudioClip>(path));
	}

	public void StopBG()
	{
		bgSource.Stop();
	}
}
