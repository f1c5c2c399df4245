using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Caps the player's speed at 16 units per second every physics step, keeping direction.
/// </summary>
public class Player_ClampVelocity : MonoBehaviour
{
	GameObject player;
	Rigidbody2D playerRb;
	Player_GroundChecker groundChecker;

	// Start is called before the first frame update
	void Start()
	{
		this.player = Game_Utils.GetPlayer();
		this.playerRb = player.GetComponent<Rigidbody2D>();
		this.groundChecker = player.GetComponent<Player_GroundChecker>();
	}

	// FixedUpdate is called once per physics step
	void FixedUpdate()
	{
		float speed = playerRb.velocity.magnitude;
		if (speed > Game_Constants.MAX_PLAYER_AIR_VELOCITY)
		{
			playerRb.velocity = playerRb.velocity.normalized * Game_Constants.MAX_PLAYER_AIR_VELOCITY;
		}
	}
}
