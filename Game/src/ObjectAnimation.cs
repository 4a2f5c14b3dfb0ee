/*
 * Plays numbered clips of the legacy Animation component. Each trigger entry advances curClip and
 * arms it with Ready, and ObjectBase.Update later calls Play once that clip's delay has passed.
 * Clip 0 is the idle pose that Restart returns to.
 */
using UnityEngine;

public class ObjectAnimation : ObjectBase
{
	public bool onlyOnce;

	public float[] delays;

	public string[] animationName;

	public AudioSource[] audios;

	int curClip;

	protected int playCount;

	public override void Go()
	{
		if (!autoPlay)
			return;

		Ready(1);
	}

	public override void TriggerEnter()
	{
		if (onlyOnce && 0 < playCount)
			return;

		curClip = NextClip(curClip);
		Ready(curClip);

		++playCount;
	}

	public override void TriggerExit()
	{
	}

	public override void Play()
	{
		base.Play();

		Play(curClip);
	}

	public override bool Check()
	{
		if (autoPlay || (!autoPlay && !animation.isPlaying))
			return true;

		return false;
	}

	public virtual void Play(int clip)
	{
		string ani = "Go" + clip;
		// With a two-entry animationName, clip 2 plays "Go2". A longer array overrides the name
		// for any clip, including "idle".
		if (clip == 0)
			ani = "idle";

		if (clip < animationName.Length)
			ani = animationName[clip];
		
		animation.Play(ani);

		isPlaying = true;
	}

	public override void EndedPlay()
	{
		Ready(curClip);
	}

	public override void Restart()
	{
		curClip = 0;
		playCount = 0;

		ready = false;

		Play(0);
	}

	protected void Ready(int clip)
	{
		curClip = clip;

		ready = true;

		if (curClip < delays.Length)
			startTime = Time.fixedTime + delays[curClip];
	}

	void PlaySound(AudioClip clip)
	{
		if (audio == null)
			return;

		GameController gc = GameObject.Find("GameController").GetComponent<GameController>();

		if (gc != null && gc.GetSound())
			audio.PlayOneShot(clip);
	}

	int NextClip(int clip)
	{
		int ret = clip + 1;

		// Wraps back to 1 so idle is skipped. With 3 clips, clip 2 steps to 1.
		if (animation.GetClipCount() <= ret)
			ret = 1;

		return ret;
	}
}
