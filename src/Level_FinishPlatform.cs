using UnityEngine;

/// <summary>
/// The star at the finish: touching it wins the level. It is hidden rather than deactivated, so
/// Level_VictoryManager can still find it to Reset.
/// </summary>
public class Level_FinishPlatform : MonoBehaviour
{
	public AudioClip victorySound;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag != Game_Constants.PLAYER_TAG || Game_Utils.GetVictoryManager().IsVictorious())
		{
			return;
		}

		SetStarShown(false);

		if (Game_Utils.GetMusicAudioSource())
		{
			Game_Utils.GetMusicAudioSource().Pause();
		}

		if (Game_Utils.GetSoundEffectAudioSource() && victorySound)
		{
			Game_Utils.GetSoundEffectAudioSource().PlayOneShot(victorySound);
		}

		Game_Utils.GetVictoryManager().TriggerVictory();
	}

	public void Reset()
	{
		SetStarShown(true);
	}

	void SetStarShown(bool isShown)
	{
		GetComponent<SpriteRenderer>().enabled = isShown;
		GetComponent<Collider2D>().enabled = isShown;
	}
}
