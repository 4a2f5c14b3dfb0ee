/*
 * Music variant whose Enable also starts or stops the cached source to match, not only muting it.
 */
using UnityEngine;

public class SoundBGM : Sound 
{
	void Start()
	{
		key = "Sound.BGM";
	}

	public void Enable(bool enable)
	{
		base.Enable(enable);

		if (asBGM.isPlaying != enable)
		{
			if (enable)
				asBGM.Play();
			else
				asBGM.Stop();
		}
	}
}
