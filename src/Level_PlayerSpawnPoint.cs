/*
 * Moves the player-tagged object onto this spawn point's world position.
 */
using UnityEngine;

public class Level_PlayerSpawnPoint : MonoBehaviour
{
	public void ResetPlayerPosition()
	{
		Game_Utils.GetPlayer().transform.position = transform.position;
	}
}
