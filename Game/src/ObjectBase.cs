/*
 * Base for scripted level objects. Go or a trigger arms the object, and Update waits until fixed
 * time passes startTime, asks Check, then calls Play if allowed. For looping objects, Update also
 * calls EndedPlay once a playback flagged by isPlaying has finished.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour
{
	public bool autoPlay;
	public float delay;
	public bool loop;

	protected bool ready;
	protected float startTime;

	protected bool isPlaying;

	public void Hide()
	{
		renderer.enabled = false;
	}

	public void Show()
	{
		renderer.enabled = true;
	}

	public virtual void Go()
	{
		if (!autoPlay)
			return;

		Play();
	}

	public virtual void TriggerEnter()
	{
		Ready();
	}

	public virtual void TriggerExit()
	{
	}

	public virtual bool Check()
	{
		return true;
	}

	public virtual void Play()
	{
	}

	public virtual void Restart()
	{
		ready = false;
	}

	public virtual void EndedPlay()
	{
	}

	protected void Ready()
	{
		ready = true;

		startTime = Time.fixedTime + delay;
	}
	void Start()
	{
	}

	void Update()
	{
		if (ready && startTime < Time.fixedTime)
		{
			if (Check())
				Play();

			// Cleared even when Check refuses, so a refused start is dropped, not retried.
			ready = false;
		}

		if (animation && loop && isPlaying && !animation.isPlaying)
		{
			isPlaying = false;
			EndedPlay();
		}
	}
}
