using UnityEngine;

/// <summary>
/// Relays this child's trigger events to its parent; root objects drop them.
/// </summary>
public class CollisionTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if(transform.parent)
			transform.parent.SendMessage("OnTriggerEnter",other);
	}
	void OnTriggerExit(Collider other)
	{
		if(transform.parent)
			transform.parent.SendMessage("OnTriggerExit",other);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
