using UnityEngine;

/// <summary>
/// Holds only a public speed setting; this class does nothing per frame.
/// </summary>
public class AnimationController : MonoBehaviour {
	
	public float speed=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
