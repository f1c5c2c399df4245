/*
 * Gathers fixed tuning values for player movement, touch input, grabbing, aiming and the camera,
 * plus the tag, layer and GameObject name strings that other code compares against. Being const,
 * each value is baked into the code that reads it, so changing one needs a rebuild of every user.
 */
using UnityEngine;

/// 
/// A list of constants that are useful in the game when we need to guarantee
/// and expect a certain variable to be a certain value, e.g. the radius of the player.
///

public static class Game_Constants {
    
    // Player
    public const float PLAYER_RADIUS = 0.5f;
    public const float MAX_PLAYER_GROUND_VELOCITY = 8f;
    /// <summary>
    /// Air speed cap is twice the ground cap of 8.
    /// </summary>
    public const float MAX_PLAYER_AIR_VELOCITY = 16f;
    public const float PLAYER_ACCELERATION_SPEED = 20f;
    public const float PLAYER_TILT_ACCELERATION_SPEED = 10f;

    public const float PLAYER_STOP_MOVEMENT_TOUCH_DEADZONE_RADIUS = 1f;
    /// <summary>
    /// The stop deadzone radius of 1 is half this roll radius of 2.
    /// </summary>
    public const float PLAYER_TOUCH_TO_ROLL_RADIUS = 2f;

    public const float DEFAULT_GRABBABLE_GRAB_RADIUS = 0.8f;
    /// <summary>
    /// The default grab radius of 0.8 sits well under this 3.5 cap.
    /// </summary>
    public const float MAX_PLAYER_GRAB_RADIUS = 3.5f;
    public const float GRAB_TO_AIM_COOLDOWN_SECONDS = 0.5f;

    public const float MAX_PLAYER_AIM_DISTANCE = 2.5f;
    public const float PLAYER_TOUCH_TO_AIM_RADIUS = 1f;
    public const float PLAYER_ARM_WIDTH = 0.15f;

    public const float CAMERA_MOVE_UP_ORTHOGRAPHIC_PERCENT = -0.2f;
    /// <summary>
    /// Both camera values are negative; the downward one is three times the upward one.
    /// </summary>
    public const float CAMERA_MOVE_DOWN_ORTHOGRAPHIC_PERCENT = -0.6f;

    // Experimental Control Schemes
    public const bool ENABLE_TILT_CONTROL = false;

    // Tags
    public const string PLAYER_TAG = "Player";
    public const string LEFT_ARM_TAG = "Left Arm";
    public const string RIGHT_ARM_TAG = "Right Arm";
    public const string GROUND_TAG = "Ground";
	/// <summary>
	/// Holds a layer name, not a tag, though it sits among the tags; the mask below sets only bit 8
	/// (1&lt;&lt;8 = 256), which in Unity's mask form selects layer index 8.
	/// </summary>
	public const string COLLIDABLE_ENVIRONMENT_LAYER = "Collidable Environment";
	public const string GRABBABLE_TAG = "Grabbable";
    public const string COLLECTIBLE_TAG = "Collectible";
	
	// Layers
	public const int COLLIDABLE_ENVIRONMENT_LAYER_MASK = (1<<8);
	
    // Game Object names
    public const string FINISH_PLATFORM_NAME = "Finish";
    public const string MAIN_CAMERA_NAME = "Main Camera";
    public const string SKIP_OVERVIEW_NAME = "Skip Overview";
    public const string MOJI_GLOW_NAME = "Moji Glow";
    public const string MUSIC_PLAYER_NAME = "Music Player";
    /// <summary>
    /// These strings must match object names exactly, spaces and case included.
    /// </summary>
    public const string SOUND_EFFECT_PLAYER_NAME = "Sound Effect Player";

    // UI 
    public const string LEVEL_SCRIPTS_NAME = "LevelScripts";

    public const string HUD_LEVEL_TIMER_OBJECT_NAME = "UI_Timer";
    public const string HUD_LEVEL_TIMER_TEXT_NAME = "Timer Text";
    public const string HUD_LEVEL_GOAL_TIME_TEXT_NAME = "Goal Time";

    public const string HUD_LEVEL_NUMBER_NAME = "Level Number";
    public const string HUD_LEVEL_NAME_NAME = "Level Name";
    public const string HUD_LEVEL_SUMMARY_NAME = "Level Summary";
    /// <summary>
    /// Distinct from HUD_LEVEL_GOAL_TIME_TEXT_NAME, which is just "Goal Time".
    /// </summary>
    public const string HUD_LEVEL_GOAL_TIME_NAME = "Level Goal Time";

    public const string PAUSE_MENU_OVERLAY_NAME = "Pause Menu Overlay";
    public const string PAUSE_MENU_NAME = "Pause Menu";

    public const string PLAYER_SPAWN_POINT_OBJECT_NAME = "Spawn Point";

    // UI - Trajectory
    public const string TRAJECTORY_DOTS_OBJECT_NAME = "TrajectoryDot";

    // UI - Collectible counter
    public const string COLLECTIBLE_COUNTER_OBJECT_NAME = "Apple Text";

    // UI - Victory (sverg, shame)
    public const string LEVEL_VICTORY_OBJECT_NAME = "Victory Menu";
    public const string LEVEL_VICTORY_BANNER_NAME = "Victory Banner";
    public const string LEVEL_VICTORY_MODAL_NAME = "Victory Modal";
    /// <summary>
    /// One name per victory badge: apple, time and mastery.
    /// </summary>
    public const string LEVEL_VICTORY_APPLE_BADGE_NAME = "Apple Badge";
    public const string LEVEL_VICTORY_TIME_BADGE_NAME = "Time Badge";
    public const string LEVEL_VICTORY_MASTERY_BADGE_NAME = "Mastery Badge";
}
