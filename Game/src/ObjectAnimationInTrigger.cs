/*
 * Works the same clip-cycling way as ObjectAnimation, plus one addition: leaving the trigger can
 * play the clip at exitAnimationIndex straight away. That clip skips Ready and the delays table,
 * then becomes the current clip, so the next entry moves on from it. A negative
 * exitAnimationIndex, the default, turns this off.
 */
using UnityEngine;

public class ObjectAnimationInTrigger : ObjectBase
{
	public bool onlyOnce;

	public float[] delays;

	public string[] animationName;

	public AudioSource[] audios;

	public int exitAnimationIndex = -1;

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
		if (exitAnimationIndex < 0)
			return;

		// Setting curClip after the call means a looping EndedPlay re-arms this exit clip. The
		// next NextClip also steps from it, so entry clips pick up after the exit clip.
		Play(exitAnimationIndex);
		curClip = exitAnimationIndex;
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

		if (animation.GetClipCount() <= ret)
			ret = 1;

		return ret;
	}
}
