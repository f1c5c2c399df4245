using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Routes touch and mouse presses: the first touch or left click picks grab, swing, aim, ground
/// control or camera; the second touch or right click only moves the camera.
/// </summary>
public class Player_InputHandler : MonoBehaviour
{
	Player_AimAndLaunch playerAimController;
	Player_ArmsController playerArmsController;
	Player_Swing playerSwingController;
	Player_MoveLeftAndRight playerMoveLeftAndRight;
	Level_VerticalCamera levelCamera;

	// Start is called before the first frame update
	void Start()
	{
		playerAimController = Game_Utils.GetPlayer().GetComponent<Player_AimAndLaunch>();
		playerArmsController = Game_Utils.GetPlayer().GetComponent<Player_ArmsController>();
		playerSwingController = Game_Utils.GetPlayer().GetComponent<Player_Swing>();
		playerMoveLeftAndRight = Game_Utils.GetPlayer().GetComponent<Player_MoveLeftAndRight>();

		levelCamera = GameObject.Find(Game_Constants.MAIN_CAMERA_NAME).GetComponent<Level_VerticalCamera>();
	}

	// Update is called once per frame
	void Update()
	{
		// Don't allow any inputs if we're paused
		Level_PauseManager pauser = Game_Utils.GetPauseManager();
		if (pauser.IsPaused())
		{
			return;
		}

		// Only touches in the Began phase count, so a held finger fires once.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			HandleFirstInputBeganEvent(Game_Utils.GetUserTouchWorldPos());
		}
		// Input for debug with mouse click
		else if (Input.GetMouseButtonDown(0))
		{
			HandleFirstInputBeganEvent(Game_Utils.GetUserClickWorldPos());
		}

		if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began)
		{
			HandleSecondInputBeganEvent(Game_Utils.GetUserTouchWorldPos());
		}
		else if (Input.GetMouseButtonDown(1))
		{
			HandleSecondInputBeganEvent(Game_Utils.GetUserClickWorldPos());
		}
	}

	void HandleFirstInputBeganEvent(Vector2 inputEventWorldPos)
	{
		bool isInputOverlappingPlayer = IsInputOverlappingPlayerTouchRadius(inputEventWorldPos);

		ArrayList overlappingGrabbables = new ArrayList();
		GameObject[] grabbableObjects = GameObject.FindGameObjectsWithTag(Game_Constants.GRABBABLE_TAG);
		foreach (GameObject grabbableObject in grabbableObjects)
		{
			Prop_Grabbable grabbable = grabbableObject.GetComponent<Prop_Grabbable>();
			// A tap must land within the grabbable's own touch radius and the grabbable must be
			// within the player's grab radius.
			if (!IsInputOverlappingGrabbableTouchRadius(grabbable, inputEventWorldPos))
			{
				continue;
			}

			if (playerArmsController.IsGrabbableCloseEnough(grabbable))
			{
				overlappingGrabbables.Add(grabbableObject);
			}
		}

		// There's no player, no grabbables overlapping the input - enable mobile camera input
		if (!isInputOverlappingPlayer && overlappingGrabbables.Count == 0)
		{
			levelCamera.TrackFirstInput();
			return;
		}
		// There's no player, but there is at least one grabbable overlapping the input
		// Grab the closest one.
		else if (!isInputOverlappingPlayer && overlappingGrabbables.Count > 0)
		{
			GameObject closestGrabbableObject = CalcClosestGrabbable(overlappingGrabbables);
			if (closestGrabbableObject)
			{
				Prop_Grabbable closestGrabbable = closestGrabbableObject.GetComponent<Prop_Grabbable>();
				if (closestGrabbable)
				{
					closestGrabbable.HandleGrabAttempt(inputEventWorldPos);
				}
			}
			return;
		}
		// Input is overlapping the player, and there are some overlapping grabbables.
		// Check to see if we're not grabbing anything, and if so, grab the closest one
		else if (overlappingGrabbables.Count > 0 && !playerArmsController.AreAnyArmsGrabbing())
		{
			GameObject closestGrabbableObject = CalcClosestGrabbable(overlappingGrabbables);
			if (closestGrabbableObject)
			{
				Prop_Grabbable closestGrabbable = closestGrabbableObject.GetComponent<Prop_Grabbable>();
				if (closestGrabbable)
				{
					closestGrabbable.HandleGrabAttempt(inputEventWorldPos);
				}
			}
			return;
		}
		// Input is overlapping the player and there's nothing new to grab
		// If we're not grabbing anything, activate ground control
		else if (!playerArmsController.AreAnyArmsGrabbing())
		{
			playerMoveLeftAndRight.ActivateGroundControl();
		}

		// If we're grabbing with both arms, handle the input event accordingly
		if (playerArmsController.AreBothArmsGrabbing())
		{
			playerAimController.HandleInputBeganEvent(inputEventWorldPos);
		}
		// If we're grabbing with one arm, then we can swing
		else if (playerArmsController.AreAnyArmsGrabbing())
		{
			// Track the input event
			playerSwingController.TrackStartPos(inputEventWorldPos);
		}
		// If neither are grabbing and there are no grabbable objects within range
		else if (isInputOverlappingPlayer && overlappingGrabbables.Count == 0)
		{
			playerAimController.HandleInputBeganEvent(inputEventWorldPos);
		}
	}

	void HandleSecondInputBeganEvent(Vector2 inputEventWorldPos)
	{
		// Right now, the only thing we allow for this is moving the camera
		levelCamera.TrackSecondInput();
	}

	void HandleInputEndedEvent(Vector2 inputEventWorldPos)
	{

	}

	bool IsInputOverlappingPlayerTouchRadius(Vector2 inputEventWorldPos)
	{
		float dist = (inputEventWorldPos - Game_Utils.GetPlayerWorldPosition()).magnitude;
		// Tap must be within 1 unit of the player's centre to count as touching the player.
		return dist < 1.0f;
	}

	bool IsInputOverlappingGrabbableTouchRadius(Prop_Grabbable grabbable, Vector2 inputEventWorldPos)
	{
		if (grabbable == null)
		{
			return false;
		}

		float dist = (inputEventWorldPos - Game_Extensions.ToVector2(grabbable.transform.position)).magnitude;
		return dist < grabbable.GetGrabbableRadius();
	}

	GameObject CalcClosestGrabbable(ArrayList grabbables)
	{
		Vector2 playerPos = Game_Utils.GetPlayerWorldPosition();
		GameObject closestGrabbable = null;
		// Returns null for an empty list; ties keep the earlier entry.
		float closestGrabbableDist = float.MaxValue;

		foreach (GameObject grabbableObject in grabbables)
		{
			Vector2 grabbablePos = Game_Extensions.ToVector2(grabbableObject.transform.position);
			Vector2 vecToGrabbable = grabbablePos - playerPos;
			float dist = vecToGrabbable.magnitude;
			if (dist < closestGrabbableDist)
			{
				closestGrabbable = grabbableObject;
				closestGrabbableDist = dist;
			}
		}

		return closestGrabbable;
	}
}
