/*
 * Moves the player sideways on the ground and lets it flick or spin, all driven by the pointer
 * position each physics step. Player_InputHandler calls ActivateGroundControl when a press lands
 * on the player while no arm is grabbing; that sets canMove and records the press position and
 * time. While canMove holds, the player accelerates toward the pointer on the ground and spins
 * toward it in the air. A release within half a second turns the drag into a flick, and any
 * release clears canMove. Prop_BouncyMushroom clears it through SetCanGroundMove.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Player_GroundChecker))]
[RequireComponent(typeof(Rigidbody2D))]
public class Player_MoveLeftAndRight : MonoBehaviour
{
	Rigidbody2D rb;
	Player_GroundChecker gc;
	bool canMove;

	GameObject mojiGlow;
	Vector2 inputStartPos;
	float startTime;

	// Start is called before the first frame update
	void Start()
	{
		this.rb = GetComponent<Rigidbody2D>();
		this.gc = GetComponent<Player_GroundChecker>();
		this.mojiGlow = GameObject.Find(Game_Constants.MOJI_GLOW_NAME);

		canMove = false;
		startTime = 0;
	}

	// FixedUpdate is called once per physics step
	void FixedUpdate()
	{
		// The glow shows whether ground control is armed.
		mojiGlow.SetActive(canMove);

		// Handle flick movement
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount == 0 ||
			Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			TryFlickMovement(Game_Utils.GetUserTouchWorldPos());
			canMove = false;
		}
		// Input for debug with mouse click
		else if (!Input.GetMouseButton(0))
		{
			TryFlickMovement(Game_Utils.GetUserClickWorldPos());
			canMove = false;
		}

		if (!gc.IsOnGround() && canMove)
		{
			SpinMoji();
		}

		// Can only do directional stuff if we can move around
		if (!gc.IsOnGround())
		{
			return;
		}

		if (Input.touchCount > 0)
		{
			Vector2 touchPos = Game_Utils.GetUserTouchWorldPos();
			MovePlayerTowardsPos(touchPos);
		}

		// If using the mouse as input, e.g. in the editor, we still need to handle movement
		else
		{
			Vector2 mousePos = Game_Utils.GetUserClickWorldPos();
			MovePlayerTowardsPos(mousePos);
		}
	}

	public void ActivateGroundControl()
	{
		canMove = true;
		if (Input.touchCount > 0)
		{
			inputStartPos = Game_Utils.GetUserTouchWorldPos();
		}
		else
		{
			inputStartPos = Game_Utils.GetUserClickWorldPos();
		}
		startTime = Time.time;
	}

	public void SetCanGroundMove(bool canGroundMove)
	{
		this.canMove = canGroundMove;
	}

	/// <summary>
	/// Only the horizontal push follows the pointer, but the clamp limits the whole velocity,
	/// vertical part included; a pointer exactly level with the player counts as left.
	/// </summary>
	void MovePlayerTowardsPos(Vector2 newPos)
	{
		if (!canMove)
		{
			return;
		}

		Vector2 toNewPos = newPos - Game_Utils.GetPlayerWorldPosition();
		float dotRight = Vector2.Dot(toNewPos, Vector2.right);
		if (dotRight > 0)
		{
			rb.velocity += Vector2.right * Game_Constants.PLAYER_ACCELERATION_SPEED * Time.fixedDeltaTime;
		}
		else
		{
			rb.velocity += Vector2.left * Game_Constants.PLAYER_ACCELERATION_SPEED * Time.fixedDeltaTime;
		}

		float speed = rb.velocity.magnitude;
		if (speed > Game_Constants.MAX_PLAYER_GROUND_VELOCITY)
		{
			rb.velocity = rb.velocity.normalized * Game_Constants.MAX_PLAYER_GROUND_VELOCITY;
		}
	}

	void TryFlickMovement(Vector2 lastUserInputPos)
	{
		// Example: on the ground, a drag of (2, 1) has length about 2.24, scaled by 1.2 to about
		// 2.68, all added rightward before the clamp.
		if (canMove && Time.time - startTime < 0.5f)
		{
			Vector2 inputDisplacement = lastUserInputPos - inputStartPos;
			float dist = inputDisplacement.magnitude;
			if (!gc.IsOnGround())
			{
				dist *= 0.5f;
			}
			else
			{
				dist *= 1.2f;
			}

			float dotRight = Vector2.Dot(inputDisplacement, Vector2.right);
			if (dotRight > 0)
			{
				rb.velocity += Vector2.right * dist;
			}
			else
			{
				rb.velocity += Vector2.left * dist;
			}

			float speed = rb.velocity.magnitude;
			if (speed > Game_Constants.MAX_PLAYER_GROUND_VELOCITY)
			{
				rb.velocity = rb.velocity.normalized * Game_Constants.MAX_PLAYER_GROUND_VELOCITY;
			}

			// Zeroing startTime makes the half-second check fail on later releases.
			startTime = 0;
		}
	}

	void SpinMoji()
	{
		// Get the input pos used for ground movement
		Vector2 inputPos;
		if (Input.touchCount > 0)
		{
			inputPos = Game_Utils.GetUserTouchWorldPos();
		}
		else
		{
			inputPos = Game_Utils.GetUserClickWorldPos();
		}

		Vector2 playerPos = Game_Utils.GetPlayerWorldPosition();
		// Example: a pointer 2 units to the right gives -200, so the player turns clockwise toward
		// it.
		this.rb.angularVelocity = (inputPos.x - playerPos.x) * -100;
	}
}
