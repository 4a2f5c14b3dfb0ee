using UnityEngine;

/// <summary>
/// Adds no behaviour beyond ObjectBase; both methods are empty.
/// </summary>
public class ObjectTest : ObjectBase {
	
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
