using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens with an overview from the finish down to the player, then follows the player vertically.
/// A held first or second input drags the view; at victory the camera zooms in on the player.
/// </summary>
public class Level_VerticalCamera : MonoBehaviour
{
	public enum CameraMode
	{
		CAMERA_MODE_OVERVIEW,
		CAMERA_MODE_FOLLOW_PLAYER,
		CAMERA_MODE_TRACK_INPUT,
		CAMERA_MODE_VICTORY_ZOOM
	}

	// World units per second while the overview scrolls down
	public float overviewSpeed = 4f;

	// Orthographic size and speed of the victory zoom
	public float victoryZoomSize = 2.5f;
	public float victoryZoomSpeed = 3f;

	CameraMode currentMode;
	Camera levelCamera;
	float normalSize;
	float normalX;

	GameObject skipOverviewButton;

	// 0 for the first touch or left button, 1 for the second touch or right button
	int trackedInput;
	Vector2 lastTrackedScreenPos;

	// Start is called before the first frame update
	void Start()
	{
		levelCamera = GetComponent<Camera>();
		normalSize = levelCamera.orthographicSize;
		normalX = transform.position.x;

		skipOverviewButton = GameObject.Find(Game_Constants.SKIP_OVERVIEW_NAME);
		skipOverviewButton.GetComponent<Button>().onClick.AddListener(SkipOverview);

		// The overview starts at the finish
		float finishY = GameObject.Find(Game_Constants.FINISH_PLATFORM_NAME).transform.position.y;
		SetCameraY(finishY);
		currentMode = CameraMode.CAMERA_MODE_OVERVIEW;
	}

	// LateUpdate runs after the player has moved this frame
	void LateUpdate()
	{
		if (Game_Utils.GetVictoryManager().IsVictorious() && currentMode != CameraMode.CAMERA_MODE_VICTORY_ZOOM)
		{
			currentMode = CameraMode.CAMERA_MODE_VICTORY_ZOOM;
		}

		if (currentMode == CameraMode.CAMERA_MODE_OVERVIEW)
		{
			float followY = CalcFollowY();
			float newY = Mathf.MoveTowards(transform.position.y, followY, overviewSpeed * Time.deltaTime);
			SetCameraY(newY);

			if (newY == followY)
			{
				EndOverview(false);
			}
		}
		else if (currentMode == CameraMode.CAMERA_MODE_FOLLOW_PLAYER)
		{
			SetCameraY(CalcFollowY());
		}
		else if (currentMode == CameraMode.CAMERA_MODE_TRACK_INPUT)
		{
			TrackInput();
		}
		else if (currentMode == CameraMode.CAMERA_MODE_VICTORY_ZOOM)
		{
			ZoomOnPlayer();
		}
	}

	public CameraMode GetCurrentMode()
	{
		return currentMode;
	}

	public void TrackFirstInput()
	{
		StartTracking(0);
	}

	public void TrackSecondInput()
	{
		StartTracking(1);
	}

	public void SkipOverview()
	{
		if (currentMode == CameraMode.CAMERA_MODE_OVERVIEW)
		{
			EndOverview(true);
		}
	}

	public void ResetToNormalMode()
	{
		currentMode = CameraMode.CAMERA_MODE_FOLLOW_PLAYER;
		levelCamera.orthographicSize = normalSize;
		transform.position = new Vector3(normalX, transform.position.y, transform.position.z);
	}

	void EndOverview(bool wasSkipped)
	{
		currentMode = CameraMode.CAMERA_MODE_FOLLOW_PLAYER;

		UI_LevelSummary levelSummary = GameObject.Find(Game_Constants.HUD_LEVEL_SUMMARY_NAME).GetComponent<UI_LevelSummary>();
		if (wasSkipped)
		{
			levelSummary.Hide();
		}
		else
		{
			levelSummary.StartFadeOut();
		}

		GameObject.Find(Game_Constants.HUD_LEVEL_TIMER_OBJECT_NAME).GetComponent<UI_LevelTimer>().StartTimer();
		skipOverviewButton.SetActive(false);
	}

	// Keeps the player between the move-down and move-up fractions of the size below the centre
	float CalcFollowY()
	{
		float playerY = Game_Utils.GetPlayerWorldPosition().y;
		float size = levelCamera.orthographicSize;

		return Mathf.Clamp(transform.position.y,
			playerY - Game_Constants.CAMERA_MOVE_UP_ORTHOGRAPHIC_PERCENT * size,
			playerY - Game_Constants.CAMERA_MOVE_DOWN_ORTHOGRAPHIC_PERCENT * size);
	}

	void StartTracking(int inputIndex)
	{
		if (currentMode != CameraMode.CAMERA_MODE_FOLLOW_PLAYER)
		{
			return;
		}

		currentMode = CameraMode.CAMERA_MODE_TRACK_INPUT;
		trackedInput = inputIndex;
		GetTrackedInput(out lastTrackedScreenPos);
	}

	void TrackInput()
	{
		Vector2 screenPos;
		if (!GetTrackedInput(out screenPos))
		{
			currentMode = CameraMode.CAMERA_MODE_FOLLOW_PLAYER;
			return;
		}

		// The view moves against the drag, so the level follows the finger
		float worldPerPixel = 2f * levelCamera.orthographicSize / Screen.height;
		SetCameraY(transform.position.y - (screenPos.y - lastTrackedScreenPos.y) * worldPerPixel);
		lastTrackedScreenPos = screenPos;
	}

	bool GetTrackedInput(out Vector2 screenPos)
	{
		if (Input.touchCount > trackedInput)
		{
			screenPos = Input.GetTouch(trackedInput).position;
			return true;
		}

		screenPos = Input.mousePosition;
		return Input.GetMouseButton(trackedInput);
	}

	void ZoomOnPlayer()
	{
		float t = victoryZoomSpeed * Time.deltaTime;
		Vector2 playerPos = Game_Utils.GetPlayerWorldPosition();
		Vector2 cameraPos = Vector2.Lerp(transform.position, playerPos, t);

		transform.position = new Vector3(cameraPos.x, cameraPos.y, transform.position.z);
		levelCamera.orthographicSize = Mathf.Lerp(levelCamera.orthographicSize, victoryZoomSize, t);
	}

	void SetCameraY(float y)
	{
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
}
