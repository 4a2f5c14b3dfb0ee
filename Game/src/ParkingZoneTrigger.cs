/*
 * Counts Player-tagged colliders inside the zone and asks the GameController to clear the level
 * when the count reaches four. IsEnter reports that same four-collider condition, and Enable or
 * Restart zeroes the count.
 */
using UnityEngine;

public class ParkingZoneTrigger : MonoBehaviour
{
	public enum State
	{
		None,
		Enter,
		Revert
	}

	public State state;

	public int animationIndex;

	public bool enable = true;

	public bool bSendMessage;

	public int enteredColliderCount;

	public void Enable(bool v)
	{
		enable = v;
		enteredColliderCount = 0;
	}

	public void Restart()
	{
		enteredColliderCount = 0;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (!enable)
			return;

		if (other.gameObject.CompareTag("Player"))
		{
			enteredColliderCount++;

			// Fires on every step up to exactly four, so dropping to three and re-entering clears
			// the level again.
			if (enteredColliderCount == 4)
			{
				GameController game = GameObject.Find("GameController").GetComponent<GameController>();
				if (game != null)
					game.ClearLevel();
			}
		}

		// Runs for every entering collider of any tag, so MsgEntered repeats on each entry while
		// the count stays at four.
		if (bSendMessage && IsEnter())
		{
			SendMessage("MsgEntered", animationIndex);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (!enable)
			return;
		if (other.gameObject.CompareTag("Player"))
		{
			enteredColliderCount--;
		}
	}

	public bool IsEnter()
	{
		return enteredColliderCount == 4;
	}

	public State GetState()
	{
		return state;
	}
}
