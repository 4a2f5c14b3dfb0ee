/*
 * Records the object's starting position, rotation and rigidbody settings in Start, and Restart
 * puts them back and stops the body. Restart also re-creates a FixedJoint that was present at
 * Start. Gravity stays off until game time passes gravityTime*100, checked in FixedUpdate. Start
 * must run before Restart, since Restart reads the stored values.
 */
using UnityEngine;

public class ObjectSwingback : MonoBehaviour {
	
	public GameController game;
	
	public float gravityTime;
	public bool gravityOn=true;
	
	private Vector3 posOrigin;
	private Quaternion rotOrigin;
	private bool isKinematicOrigin;
	private bool useGravityOrigin;
	public bool useHingeJoint=false;
	private GameObject connectedBody;
	private float breakForce;
	
	public void Restart()
	{
		transform.position=posOrigin;
		transform.rotation=rotOrigin;
		rigidbody.isKinematic=isKinematicOrigin;
		gravityOn=false;
		if(useHingeJoint)
		{
			FixedJoint joint=GetComponent(typeof(FixedJoint)) as FixedJoint;
			
			// A joint is added only when none exists, so a joint that survived is not duplicated;
			// a new one gets the stored partner and breakForce.
			if(joint==null)
			{
				FixedJoint Fjoint=gameObject.AddComponent(typeof(FixedJoint)) as FixedJoint;
				Fjoint.connectedBody=connectedBody.rigidbody;
				Fjoint.breakForce=breakForce;
			}
		}
	
		//velocity, angularVelocity, sleepAngularVelocity and sleepVelocity
		if(!rigidbody.isKinematic)
		{
			rigidbody.velocity=Vector3.zero;
			rigidbody.angularVelocity=Vector3.zero;
		}
		
		rigidbody.sleepAngularVelocity=0;
		rigidbody.sleepVelocity=0;
		rigidbody.Sleep();
		
	}
	
	// Use this for initialization
	void Start () {
		game=GameObject.Find("GameController").GetComponent(typeof(GameController)) as GameController;
		
		//copy state of object
		posOrigin=transform.position;
		rotOrigin=transform.rotation;
		isKinematicOrigin=rigidbody.isKinematic;
		useGravityOrigin=rigidbody.useGravity;
		
		if(!gravityOn)
			rigidbody.useGravity=false;
		
		FixedJoint joint=GetComponent(typeof(FixedJoint)) as FixedJoint;
		if(joint)
		{
			useHingeJoint=true;
			connectedBody=joint.connectedBody.gameObject;
			breakForce=joint.breakForce;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate()
	{
		// For example, gravityTime 0.5 restores the original gravity once GetGameTime exceeds 50,
		// and this happens once per restart.
		if(!gravityOn && gravityTime*100 < game.GetGameTime()){
			rigidbody.useGravity=useGravityOrigin;
			gravityOn=true;
		}
	}
}
