/*
 * Physics prop held still until Play enables gravity and dynamic simulation and starts its Sound
 * if present. Restart restores the pose recorded in Start and makes it kinematic and asleep again.
 */
using UnityEngine;

public class ObjectRigid : ObjectBase
{
	Vector3 posOrigin;
	Quaternion rotOrigin;

	public override void TriggerExit()
	{
	}

	public override void Play()
	{
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;

		Sound sound = GetComponent<Sound>();
		if (sound)
			sound.Play(true, -1);
	}

	public override void Restart()
	{
		base.Restart();

		transform.position = posOrigin;
		transform.rotation = rotOrigin;

		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		rigidbody.Sleep();
	}

	void Start()
	{
		rigidbody.useGravity = false;
		posOrigin = transform.position;
		rotOrigin = transform.rotation;
	}
}
