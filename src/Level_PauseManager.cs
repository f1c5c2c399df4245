using UnityEngine;

/// <summary>
/// Pauses by stopping time and showing the pause menu and its overlay; both are hidden at start.
/// </summary>
public class Level_PauseManager : MonoBehaviour
{
	GameObject pauseMenuOverlay;
	GameObject pauseMenu;
	bool isPaused;

	// Start is called before the first frame update
	void Start()
	{
		pauseMenuOverlay = GameObject.Find(Game_Constants.PAUSE_MENU_OVERLAY_NAME);
		pauseMenu = GameObject.Find(Game_Constants.PAUSE_MENU_NAME);

		UnpauseGame();
	}

	public void PauseGame()
	{
		SetPaused(true);
	}

	public void UnpauseGame()
	{
		SetPaused(false);
	}

	public bool IsPaused()
	{
		return isPaused;
	}

	void SetPaused(bool paused)
	{
		isPaused = paused;
		Time.timeScale = paused ? 0f : 1f;

		pauseMenuOverlay.SetActive(paused);
		pauseMenu.SetActive(paused);
	}
}
