/*
 * Slows a Car while its colliders fill the trigger. When a fourth Player-tagged collider arrives
 * it calls Slow with drag, and when the count falls from four it calls Slow(1).
 */
using UnityEngine;

public class TriggerSlow : MonoBehaviour
{
	int enteredColliderCount;

	public float drag = 2;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other) 
	{
		if (enteredColliderCount == 4)
			return;
		
		if (other.gameObject.CompareTag("Player"))
		{
			enteredColliderCount++;
		}
		
		if (enteredColliderCount == 4)
		{
			// The Car is looked up on the parent of the Player collider that completed the count.
			// Slow is therefore only called when those colliders sit directly under the Car
			// object.
			Car car = other.gameObject.transform.parent.gameObject.GetComponent<Car>();
			if (car != null)
				car.Slow(drag);
		}
	}

	void OnTriggerExit(Collider other) 
	{
		int savedCount = enteredColliderCount;
		
		if (other.gameObject.CompareTag("Player"))
		{
			enteredColliderCount--;
		}
		
		if (savedCount == 4 && enteredColliderCount < 4)
		{
			Car car = other.gameObject.transform.parent.gameObject.GetComponent<Car>();
			if (car != null)
				car.Slow(1);
		}
	}
}
