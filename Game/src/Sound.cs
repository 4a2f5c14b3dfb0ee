/*
 * Base for audio components. Awake caches the AudioSource, and Play starts or stops it only when
 * its state differs from the request, setting volume first if one is given. Enable only mutes or
 * unmutes.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public enum SoundType
	{
		BGM,
		ENVIRENMENT
	}

	public bool onlyCollision;

	protected string key = string.Empty;

	protected AudioSource asBGM;

	public bool showDebug;

	public void Enable(bool enable)
	{
		if (audio == null)
			return;

		audio.mute = !enable;

		if (onlyCollision)
			return;
	}

	public void Play(bool play, float volume = -1)
	{
		DebugPrint("Play " + play);

		// A negative volume, the default, keeps the current volume.
		if (0 <= volume)
			asBGM.volume = volume;

		if (asBGM.isPlaying != play)
		{
			if (play)
				asBGM.Play();
			else
				asBGM.Stop();
		}
	}

	void Awake()
	{
		asBGM = gameObject.GetComponent<AudioSource>();
	}

	void Start()
	{
	}

	void DebugPrint(string text)
	{
		if (showDebug)
			Debug.Log(text);
	}
}
