/*
 * Hides the renderers under each listed object when any collider of any tag enters, and shows them
 * again when any collider leaves. Null entries are skipped.
 */
using UnityEngine;

public class TriggerHide : MonoBehaviour
{
	public bool bShow;
	public GameObject[] objects;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other) 
	{
		print("OnTriggerEnter = " + other.gameObject.name);

		foreach (GameObject obj in objects)
		{
			if (obj != null)
			{
				// Without the include-inactive flag, renderers on inactive children are left
				// untouched.
				Renderer[] arenders = obj.GetComponentsInChildren<Renderer>();
				foreach (Renderer render in arenders)
					render.enabled = false;
			}
		}
    }

	void OnTriggerExit(Collider other) 
	{
		foreach (GameObject obj in objects)
		{
			if (obj != null)
			{
				Renderer[] arenders = obj.GetComponentsInChildren<Renderer>();
				foreach (Renderer render in arenders)
					render.enabled = true;
			}
		}
	}
}
