/*
 * Trigger volume that waits for four Player-tagged colliders, then forwards TriggerEnter to each
 * listed ObjectBase and starts a cooldown of delay seconds. During the cooldown a child camera, if
 * any, is enabled and OnGUI draws a background texture, and reaching four again does nothing. When
 * the count falls below four, TriggerExit is forwarded to each of them.
 */
using UnityEngine;
using System.Collections;

public class TriggerAnimationObject : MonoBehaviour
{
	public ObjectBase[] baseObjects;
	public float delay = 5f;
	public bool ReactionToPlayer = true;
	
	int enteredColliderCount;

	bool ready = true;

	Animator ani;

	Texture txBGSecondCamera;
	Camera secondCamera;

	public void Restart()
	{
		foreach (ObjectBase ob in baseObjects)
		{
			if (ob == null)
				Debug.LogError("trigger name = " + name);
		}
	}
	public bool IsEnter()
	{
		return enteredColliderCount == 4;
	}

	void Start()
	{
		txBGSecondCamera = (Texture2D)Resources.Load("Game/button_baloon_001", typeof(Texture2D));
		secondCamera = GetComponentInChildren<Camera>();
	}

	void Update()
	{
	}

	void OnGUI()
	{
		if (secondCamera != null && !ready)
		{
			NGG.DrawTextureRatio(NG.NGGUI.LAYOUT.LayoutRT, new Rect(200, 100, 297, 230), txBGSecondCamera, false);
		}
	}

	IEnumerator Wait()
	{
		ready = false;

		if (secondCamera != null)
			secondCamera.enabled = true;

		yield return new WaitForSeconds(delay);

		ready = true;

		if (secondCamera != null)
			secondCamera.enabled = false;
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
			if (!ready)
				return;

			foreach (ObjectBase ob in baseObjects)
			{
				if (ob != null)
					ob.TriggerEnter();
			}

			StartCoroutine(Wait());
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		int savedCount = enteredColliderCount;

		if (other.gameObject.CompareTag("Player"))
		{
			enteredColliderCount--;
		}

		// Comparing with the count before this exit means the forward fires once, on the step down
		// from four.
		if (savedCount == 4 && enteredColliderCount < 4)
		{
			foreach (ObjectBase ob in baseObjects)
			{
				if (ob != null)
					ob.TriggerExit();
			}
		}
	}
}
