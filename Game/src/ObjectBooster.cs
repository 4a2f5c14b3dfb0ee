/*
 * Single-use pickup. The first trigger contact whose root object has a fixed name calls
 * TakeBooster on the GameController. It then disables every renderer and collider beneath the
 * object, inactive children included. Restart reactivates the object and re-enables them so it can
 * be taken again.
 */
using UnityEngine;

public class ObjectBooster : MonoBehaviour
{
	public GameController game;

	bool used;

	public void Restart()
	{
		used = false;

		gameObject.SetActive(true);
		Show();
	}

	void Show()
	{
		Renderer[] ards = GetComponentsInChildren<Renderer>(true);
		foreach (Renderer ard in ards)
			ard.enabled = true;
		
		Collider[] acls = GetComponentsInChildren<Collider>(true);
		foreach (Collider acl in acls)
			acl.enabled = true;
	}

	void Hide()
	{
		Renderer[] ards = GetComponentsInChildren<Renderer>(true);
		foreach (Renderer ard in ards)
			ard.enabled = false;
		
		Collider[] acls = GetComponentsInChildren<Collider>(true);
		foreach (Collider acl in acls)
			acl.enabled = false;
	}
	void Start()
	{
		game = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other) 
	{
		if (used)
			return;

		GameObject obj = other.transform.root.gameObject;
		if (obj.name.Equals("DorvotroCar"))
		{
			game.TakeBooster();
			used = true;

			Hide();
		}
    }
}
