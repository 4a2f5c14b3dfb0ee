/*
 * Particle effect held paused from Start until ObjectBase schedules Play.
 */
using UnityEngine;

public class ObjectEffect : ObjectBase
{
	public override void Play()
	{
		particleSystem.Play();
	}

	void Start()
	{
		particleSystem.Pause();
	}
}
