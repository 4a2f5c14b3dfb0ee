/*
 * Orbit camera. Each LateUpdate it places itself distance back from the target along a rotation
 * built from a pitch (angle) and a yaw (target yaw plus rotationY), then looks at a point height
 * plus targetHeight above the target. Drag input changes yaw and pitch directly, and when not
 * panning both ease back toward WantedRotationY and WantedAngle. In smooth mode distance follows
 * targetSpeed and yaw is damped. Otherwise distance steps toward wantedDistance at a fixed speed.
 * Start switches to a close driver view when the GameController reports driver mode.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour 
{
	const float Angle = 25;

	public Transform target;

	public float height = 2;
	public float targetHeight = 1;

	public float WantedAngle = 65;
	public float WantedRotationY;

	public float distanceSpeed = 15.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public bool smoothMode;
	public float targetSpeed;

	float angle = 65;
	float maxDistance = 20;
	float minDistance = 20;
	float distance = 20;

	float rotationY;

	public float wantedDistance;
	
	bool panning = false;
	float dragSpeedX = 10.0f;
	float dragSpeedY = 10.0f;
	
	private Vector2 oldPosition;

	bool driverMode;

	public void ChangeDirection(bool bFront)
	{
		if (bFront)
		{
			WantedRotationY = 0;
			WantedAngle = 29.24f;
		}
		else
		{
			WantedRotationY = 180;
			WantedAngle = 60;
		}
	}

	public void ChangeRotationY(float angle)
	{
		WantedRotationY = angle;
	}

	public void ChangeDistance(float dist)
	{
		wantedDistance = dist;
	}

	public void DragStart(Vector2 position)
	{
		oldPosition = position;
		panning = true;
	}
	
	public void Drag(Vector2 position)
	{
		if (!panning)
			return;
		
		Vector2 deltaPosition = position - oldPosition;
		oldPosition = position;
		
		float deltaMouseX = deltaPosition.x;
		float deltaMouseY = deltaPosition.y;
		
		rotationY += deltaMouseX * dragSpeedX * Time.deltaTime;
		angle += deltaMouseY * dragSpeedY * Time.deltaTime;
		
		// Clamps pitch to 20..80 degrees, so 85 becomes 80 and 10 becomes 20.
		angle = Mathf.Min(Mathf.Max(20, angle), 80);
	}
	
	public void DragEnd()
	{
		panning = false;
	}

	public void SetSmoothMode(bool on)
	{
		smoothMode = on;
	}

	public void Panning(bool on)
	{
		panning = on;
	}

	void Start()
	{
		GameController game = GameObject.Find("GameController").GetComponent<GameController>();
		driverMode = game.GetDriverMode();

		wantedDistance = distance;

		if (driverMode)
		{
			// Driver mode follows an object found by name at close range instead of the assigned
			// target.
			target = GameObject.Find("targetCar").transform;
			height = 0;
			wantedDistance = distance = 2.5f;
			WantedAngle = angle = 29.24f;
			targetHeight = 1.4f;

		}
	}

	void Update()
	{
	}

	void LateUpdate () 
	{
		if(!target)
			return;

		float wantedRotationA = target.eulerAngles.y + rotationY;
		float wantedHeight = target.position.y + height;
		
		float currentRotationA = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		if (smoothMode)
		{
			// minDistance and maxDistance are both 20 here, so this yields 20 for any targetSpeed.
			distance = minDistance + (maxDistance - minDistance) * targetSpeed / 13.5f;

			currentRotationA = Mathf.LerpAngle(currentRotationA, wantedRotationA, rotationDamping * Time.deltaTime);
		}
		else
		{
			if (wantedDistance != distance)
			{
				// Moves distanceSpeed units per second and snaps once the sign flips, so it never
				// overshoots. From 20 toward 2.5 at 15 per second, it arrives after about 1.17
				// seconds.
				float sign = Mathf.Sign(wantedDistance - distance);
				distance += Time.deltaTime * distanceSpeed * sign;
				if (sign != Mathf.Sign(wantedDistance - distance))
					distance = wantedDistance;
			}

			currentRotationA = wantedRotationA;
		}


		if (!panning)
		{
			// LerpAngle takes the short way round, so easing from 350 to 10 passes through 0, not
			// 180.
			rotationY = Mathf.LerpAngle(rotationY, WantedRotationY, rotationDamping * Time.deltaTime);
			angle = Mathf.LerpAngle(angle, WantedAngle, rotationDamping * Time.deltaTime);
		}


		currentHeight = wantedHeight;

		Quaternion currentRotation = Quaternion.Euler(angle, currentRotationA, 0);

		transform.position = target.position;
		// A positive pitch tilts forward downward, so subtracting it places the camera above and
		// behind the target.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		Vector3 lookPos = target.transform.position;
		lookPos.y = currentHeight + targetHeight;
		transform.LookAt(lookPos);
	}
}
