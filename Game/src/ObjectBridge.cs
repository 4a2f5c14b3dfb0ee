/*
 * Animation object whose trigger only arms clip 1, and only while nothing is playing. Starting any
 * clip disables the target collider, and Restart turns it back on.
 */
using UnityEngine;

public class ObjectBridge : ObjectAnimation
{
	public Collider target;

	public override void TriggerEnter()
	{
		if (!animation.isPlaying)
			Ready(1);
	}

	public override void TriggerExit()
	{
	}

	public override void Play(int clip)
	{
		base.Play(clip);

		if (target != null)
			target.enabled = false;
	}

	public override void Restart()
	{
		base.Restart();

		if (target != null)
			target.enabled = true;
	}
}
