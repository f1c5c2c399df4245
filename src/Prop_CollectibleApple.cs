/*
 * Collects the apple once the player is inside its trigger, playing a sound if one is set, firing
 * the player's "Apple Collect" animation trigger and spawning a particle.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class Prop_CollectibleApple : MonoBehaviour
{
	public AudioClip pickUpSound;
	public GameObject appleParticle;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if (!this.gameObject.activeSelf)
		{
			return;
		}

		if (coll.tag == Game_Constants.PLAYER_TAG)
		{
			// Deactivating first, along with the activeSelf check above, keeps the apple from
			// being collected twice.
			gameObject.SetActive(false);

			if (Game_Utils.GetSoundEffectAudioSource() && pickUpSound)
			{
				Game_Utils.GetSoundEffectAudioSource().PlayOneShot(pickUpSound);
			}

			Game_Utils.GetPlayer().GetComponent<Animator>().SetTrigger("Apple Collect");

			Instantiate(appleParticle, this.transform.position, Quaternion.identity);
		}
	}
}
