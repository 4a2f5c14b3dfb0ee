// Engine stand-in: the components that keep their small state (sound, animation, particles, camera, render, physics).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class AudioClip : Object
	{
	}

	// Keeps the play state; no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	// Named clips, each playing until its length has passed in game time.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		float endTime = -1;

		public string playing { get; private set; }
		public bool isPlaying { get { return Time.time < endTime; } }

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public int GetClipCount() { return clips.Count; }

		public bool Play(string name)
		{
			if (!clips.ContainsKey(name))
			{
				Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			playing = name;
			endTime = Time.time + clips[name].length;
			return true;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { isPlaying = false; isPaused = true; }
	}

	public class Camera : Behaviour
	{
	}

	public class Material
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = float.PositiveInfinity;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	// No collision detection: forces and velocity move the body at each fixed step, with drag.
	public class Rigidbody : Component
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float sleepVelocity;
		public float sleepAngularVelocity;

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force = force / mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				force = force * Time.fixedDeltaTime;
			// Velocity changes at once here for every mode, whereas Unity applies Force and
			// Acceleration at the next physics step, so velocity read right after the call still
			// lacks them there.
			velocity = velocity + force;
		}

		internal void Step(float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity = velocity + gravity * dt;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			angularVelocity = angularVelocity * Mathf.Clamp01(1 - angularDrag * dt);
			transform.position = transform.position + velocity * dt;
			float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0)
				transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
		}
	}
}
