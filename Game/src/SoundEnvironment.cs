/*
 * Sound component that only sets its option key on Start.
 */
using UnityEngine;

public class SoundEnvironment : Sound
{
	void Start()
	{
		key = "Option.Sound";
	}
}
