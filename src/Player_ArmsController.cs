using UnityEngine;

/// <summary>
/// Coordinates the two arms: picks which arm grabs, releases on a second tap of a held target, and
/// keeps the arm sockets and renderers in step with each arm's grab state.
/// </summary>
public class Player_ArmsController : MonoBehaviour
{
	// Individual Arm Information
	Player_ArmPhysics leftArmPhysics;
	Player_ArmPhysics rightArmPhysics;
	Player_ArmRenderer leftArmRenderer;
	Player_ArmRenderer rightArmRenderer;

	Player_ArmSockets playerArmSockets;
	Player_AimAndLaunch playerAimAndLaunch;
	Rigidbody2D playerRb;

	public float grabRadius = Game_Constants.MAX_PLAYER_GRAB_RADIUS;

	float lastGrabTime;

	// Start is called before the first frame update
	void Start()
	{
		// Both arms are looked up by scene object name, so renaming "Left Arm" or "Right Arm"
		// breaks every lookup here.
		leftArmPhysics = GameObject.Find("Left Arm").GetComponent<Player_ArmPhysics>();
		rightArmPhysics = GameObject.Find("Right Arm").GetComponent<Player_ArmPhysics>();
		leftArmRenderer = GameObject.Find("Left Arm").GetComponent<Player_ArmRenderer>();
		rightArmRenderer = GameObject.Find("Right Arm").GetComponent<Player_ArmRenderer>();

		playerArmSockets = Game_Utils.GetPlayer().GetComponent<Player_ArmSockets>();
		playerAimAndLaunch = Game_Utils.GetPlayer().GetComponent<Player_AimAndLaunch>();
		playerRb = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>();

		lastGrabTime = 0;
	}

	// FixedUpdate is called once per physics step
	void FixedUpdate()
	{
		// If we're both grabbing stuff, we zero out the rigidbody's rotational velocity so that we don't get dizzy
		if (AreBothArmsGrabbing())
		{
			playerRb.angularVelocity = 0.0f;
		}

		// Glow effect for grabbables that we're close to
		UpdateGrabbableGlows();
	}

	public void TryGrabbing(Prop_Grabbable grabbable)
	{
		// Let go if an arm already holds this target, unless it was grabbed only just now
		if (leftArmPhysics.IsGrabbingTarget(grabbable))
		{
			if (this.TimeSinceLastGrab() < 0.5f)
			{
				return;
			}

			leftArmPhysics.LetGo();
			leftArmRenderer.SetShouldRender(false, null);
			playerArmSockets.DisableLeftArmSocket();

			if (Game_Utils.GetSoundEffectAudioSource() && grabbable.releaseSound)
			{
				Game_Utils.GetSoundEffectAudioSource().PlayOneShot(grabbable.releaseSound);
			}

			return;
		}
		else if (rightArmPhysics.IsGrabbingTarget(grabbable))
		{
			if (this.TimeSinceLastGrab() < 0.5f)
			{
				return;
			}

			rightArmPhysics.LetGo();
			rightArmRenderer.SetShouldRender(false, null);
			playerArmSockets.DisableRightArmSocket();

			if (Game_Utils.GetSoundEffectAudioSource() && grabbable.releaseSound)
			{
				Game_Utils.GetSoundEffectAudioSource().PlayOneShot(grabbable.releaseSound);
			}

			return;
		}

		// Try to grab the object using the arm if it's in reach
		if (!IsGrabbableCloseEnough(grabbable))
		{
			return;
		}

		// No line of sight, don't do anything
		// This means that there are no obstacles between us and the grabbable object, and that the arm's rigidbody isn't in the way
		if (!HasLineOfSight(grabbable))
		{
			return;
		}

		// Grab the object with the left arm
		if (rightArmPhysics.IsGrabbing() && !leftArmPhysics.IsGrabbing())
		{
			Grab(leftArmPhysics, leftArmRenderer, grabbable);
		}
		// Grab the object with the right arm
		else if (leftArmPhysics.IsGrabbing() && !rightArmPhysics.IsGrabbing())
		{
			Grab(rightArmPhysics, rightArmRenderer, grabbable);
		}
		// Grab the object with the arm farthest away from it
		else
		{
			float leftArmDistance = GetArmDistance(leftArmPhysics, grabbable);
			float rightArmDistance = GetArmDistance(rightArmPhysics, grabbable);

			// Equal distances fall through to the right arm.
			if (leftArmDistance > rightArmDistance)
			{
				Grab(leftArmPhysics, leftArmRenderer, grabbable);
			}
			else
			{
				Grab(rightArmPhysics, rightArmRenderer, grabbable);
			}
		}
	}

	public bool IsGrabbableCloseEnough(Prop_Grabbable grabbable)
	{
		if (grabbable == null)
		{
			return false;
		}

		float dist = (Game_Utils.GetPlayerWorldPosition() - grabbable.GetWorldPos()).magnitude;
		// Strict less-than, so a grabbable exactly grabRadius away (3.5 by default) is out of
		// reach.
		return dist < grabRadius;
	}

	void Grab(Player_ArmPhysics arm, Player_ArmRenderer renderer, Prop_Grabbable grabTarget)
	{
		playerAimAndLaunch.HideTrajectoryDots();

		// Stamped before the grab so TimeSinceLastGrab restarts for whichever arm grabbed.
		this.lastGrabTime = Time.time;
		arm.GrabTarget(grabTarget);
		renderer.SetShouldRender(true, grabTarget);

		if (arm == leftArmPhysics)
		{
			playerArmSockets.EnableLeftArmSocket();
		}
		else if (arm == rightArmPhysics)
		{
			playerArmSockets.EnableRightArmSocket();
		}
	}

	public bool HasLineOfSight(Prop_Grabbable grabbable)
	{
		if (grabbable == null)
		{
			return false;
		}

		Vector2 directionToTarget = (grabbable.GetWorldPos() - Game_Utils.GetPlayerWorldPosition()).normalized;
		// The ray starts 0.6 units out from the player centre toward the target so it does not hit
		// the player's own collider first.
		Vector2 rayOrigin = Game_Utils.GetPlayerWorldPosition() + directionToTarget * 0.6f;
		// The ray has no length limit and returns the first collider hit; sight holds only if that
		// collider's body belongs to the grabbable.
		RaycastHit2D hit = Physics2D.Raycast(rayOrigin, directionToTarget);

		return grabbable.HasRigidbody2D(hit.rigidbody);
	}

	float GetArmDistance(Player_ArmPhysics arm, Prop_Grabbable grabbable)
	{
		Vector2 a = arm.GetWorldPos();
		Vector2 b = grabbable.GetWorldPos();
		return (b - a).magnitude;
	}

	public bool AreBothArmsGrabbing()
	{
		return leftArmPhysics.IsGrabbing() && rightArmPhysics.IsGrabbing();
	}

	public bool AreAnyArmsGrabbing()
	{
		return leftArmPhysics.IsGrabbing() || rightArmPhysics.IsGrabbing();
	}

	public bool IsLeftArmGrabbing()
	{
		return leftArmPhysics.IsGrabbing();
	}

	public bool IsRightArmGrabbing()
	{
		return rightArmPhysics.IsGrabbing();
	}

	public Vector2 GetLeftArmGrabPos()
	{
		Prop_Grabbable target = leftArmPhysics.GetGrabTarget();
		if (target == null)
		{
			// Vector2.zero when the arm holds nothing, so callers must check IsLeftArmGrabbing
			// first or they get the world origin.
			return Vector2.zero;
		}

		return target.GetWorldPos();
	}

	public Vector2 GetRightArmGrabPos()
	{
		Prop_Grabbable target = rightArmPhysics.GetGrabTarget();
		if (target == null)
		{
			return Vector2.zero;
		}

		return target.GetWorldPos();
	}

	// Gets the displacement of the player's position relative to the closest arm using the arm's grab pos
	public Vector2 GetPlayerDisplacementToClosestGrabAnchor()
	{
		// If one arm is empty its grab pos is the world origin, so the origin can win the
		// comparison.
		Vector2 displacementLeft = Game_Utils.GetPlayerWorldPosition() - GetLeftArmGrabPos();
		Vector2 displacementRight = Game_Utils.GetPlayerWorldPosition() - GetRightArmGrabPos();

		if (displacementLeft.magnitude < displacementRight.magnitude)
		{
			return displacementLeft;
		}
		else
		{
			return displacementRight;
		}
	}

	public void DisableSpringJoints()
	{
		leftArmPhysics.DisableSpringJoint();
		rightArmPhysics.DisableSpringJoint();

		playerArmSockets.DisableLeftArmSocket();
		playerArmSockets.DisableRightArmSocket();
	}

	public void EnableSpringJoints()
	{
		leftArmPhysics.EnableSpringJoint();
		rightArmPhysics.EnableSpringJoint();

		playerArmSockets.EnableLeftArmSocket();
		playerArmSockets.EnableRightArmSocket();
	}

	public void LetBothArmsGo()
	{
		if (IsLeftArmGrabbing())
		{
			leftArmPhysics.LetGo();
			leftArmRenderer.SetShouldRender(false, null);
			playerArmSockets.DisableLeftArmSocket();
		}

		if (IsRightArmGrabbing())
		{
			rightArmPhysics.LetGo();
			rightArmRenderer.SetShouldRender(false, null);
			playerArmSockets.DisableRightArmSocket();
		}
	}

	// Calculates the center point of the two anchors
	public Vector2 GetCenterPoint()
	{
		if (!AreBothArmsGrabbing())
		{
			// Returns the world origin unless both arms hold something.
			return Vector2.zero;
		}

		Vector2 leftPos = GetLeftArmGrabPos();
		Vector2 rightPos = GetRightArmGrabPos();
		Vector2 vecContainingAnchors = rightPos - leftPos;

		// Midpoint: anchors at (0,0) and (4,2) give (2,1).
		return leftPos + vecContainingAnchors / 2.0f;
	}

	public float TimeSinceLastGrab()
	{
		return Time.time - lastGrabTime;
	}

	public void SetArmsWidthScale(float widthScale)
	{
		leftArmRenderer.SetWidthScale(widthScale);
		rightArmRenderer.SetWidthScale(widthScale);
	}

	void UpdateGrabbableGlows()
	{
		// Runs every physics step over all objects tagged "Grabbable", with one raycast per object
		// that is in range.
		GameObject[] grabbableObjects = GameObject.FindGameObjectsWithTag(Game_Constants.GRABBABLE_TAG);
		foreach (GameObject grabbableObject in grabbableObjects)
		{
			Prop_Grabbable grabbable = grabbableObject.GetComponent<Prop_Grabbable>();
			if (grabbable == null)
			{
				continue;
			}

			// Glow only when both in reach and in line of sight; the cheaper distance test runs
			// first.
			if (!IsGrabbableCloseEnough(grabbable) || !HasLineOfSight(grabbable))
			{
				grabbable.StopInRangeGlow();
			}
			else
			{
				grabbable.InRangeGlow();
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(transform.position, grabRadius);
	}
}
