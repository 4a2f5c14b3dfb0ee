/*
 * Toggle variant of ObjectAnimation: successive trigger entries alternate clip 1 and clip 2,
 * starting with 1, and onlyOnce still limits it to one entry.
 */
using UnityEngine;

public class ObjectFloor : ObjectAnimation
{
	bool on;

	public override void TriggerEnter()
	{
		if (onlyOnce && 0 < playCount)
		{
			print("TriggerEnter : onlyOnce");
			return;
		}

		if (on)
			Ready(2);
		else
			Ready(1);

		on = !on;

		++playCount;
	}

	public override void TriggerExit()
	{
	}

	public override void Play(int clip)
	{
		base.Play(clip);
	}

	public override void Restart()
	{
		base.Restart();
	}
}
