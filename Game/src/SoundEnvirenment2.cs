/*
 * Ambient sound that plays at full volume when a collider enters its trigger and stops on exit.
 * When minRandTime is positive, it also replays at random intervals between minRandTime and
 * maxRandTime, counted down each frame.
 */
using UnityEngine;

public class SoundEnvirenment2 : Sound
{
	bool sound;

	public float minRandTime;
	public float maxRandTime;
	public float randomTime;

	void Start()
	{
		key = "Option.Sound";
		
		if (0 < minRandTime)
			StartRandomTime();
	}

	void StartRandomTime()
	{
		randomTime = Random.Range(minRandTime, maxRandTime);
		print("StartRandomTime : randomTime = " + randomTime);
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (sound)
			return;
		
		sound = true;
		
		Play(true, 1);
    }
	
	void OnTriggerExit(Collider other) 
	{
		sound = false;
		Play(false, -1);
	}

	void Update()
	{
		if (minRandTime <= 0)
			return;

		if (randomTime < 0)
		{
			// Play only starts the source if it has stopped, so an interval shorter than the clip
			// just draws a new interval.
			Play(true, -1);
			
			StartRandomTime();
		}

		randomTime -= Time.deltaTime;
	}
}
