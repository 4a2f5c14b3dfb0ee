using UnityEngine;

/// <summary>
/// The player's car: the pedals push it along its heading in D or back in R, and the wheel turns it while it moves.
/// </summary>
public class Car : MonoBehaviour
{
	public float power = 20;
	public float brakePower = 30;
	public float turnSpeed = 9;
	public float boostSpeed = 10;

	GameController game;
	SmoothFollow follow;

	bool downAcc;
	bool downBreak;
	bool gearD = true;
	float angleHandler;

	Vector3 posOrigin;
	Quaternion rotOrigin;

	public void SetDownAcc(bool down)
	{
		downAcc = down;
	}

	public void SetDownBreak(bool down)
	{
		downBreak = down;
	}

	public void SetAngleHandler(float angle)
	{
		angleHandler = angle;
	}

	public void SetGearD(bool gearD)
	{
		this.gearD = gearD;
	}

	/// <summary>
	/// 1 is the normal drag.
	/// </summary>
	public void Slow(float drag)
	{
		rigidbody.drag = drag;
	}

	public void Boost()
	{
		rigidbody.AddForce(transform.rotation * Vector3.forward * boostSpeed, ForceMode.VelocityChange);
	}

	public void Stop()
	{
		downAcc = false;
		downBreak = false;
		rigidbody.velocity = Vector3.zero;
	}

	public void Restart()
	{
		Stop();
		angleHandler = 0;
		gearD = true;
		Slow(1);
		transform.position = posOrigin;
		transform.rotation = rotOrigin;
	}

	void Start()
	{
		game = GameObject.Find("GameController").GetComponent<GameController>();
		follow = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		posOrigin = transform.position;
		rotOrigin = transform.rotation;
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		float speed = Vector3.Dot(rigidbody.velocity, transform.rotation * Vector3.forward);

		if (downAcc)
			speed += (gearD ? power : -power) * dt;
		if (downBreak)
			speed -= Mathf.Sign(speed) * Mathf.Min(Mathf.Abs(speed), brakePower * dt);

		// A full turn of the wheel (360) at 10 units a second turns the car 90 degrees a second.
		transform.rotation = Quaternion.AngleAxis(angleHandler / 360 * turnSpeed * speed * dt, Vector3.up) * transform.rotation;
		rigidbody.velocity = transform.rotation * Vector3.forward * speed;

		follow.targetSpeed = Mathf.Abs(speed);
	}

	void OnCollisionEnter(Collision collision)
	{
		game.Crash();
	}
}
