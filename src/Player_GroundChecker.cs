using UnityEngine;
using UnityEngine.UI;

public class Player_GroundChecker : MonoBehaviour
{
	private bool isOnGround;
	private Animator facesAnimator;

	public AudioClip collideWithGroundSound;
	public GameObject dustParticle;
	/// <summary>
	/// Seconds left before the ground sound may play again; Start sets it to 1 so the spawn landing
	/// stays silent.
	/// </summary>
	public float collisionSoundCooldown;

	// Start is called before the first frame update
	void Start()
	{
		this.isOnGround = false;
		this.facesAnimator = GetComponentInParent<Animator>();
		this.collisionSoundCooldown = 1;
	}

	// Update is called once per frame
	void Update()
	{
		// Update the collision sound cool down
		if (collisionSoundCooldown > 0)
		{
			collisionSoundCooldown -= Time.deltaTime;
		}
	}

	public bool IsOnGround()
	{
		return this.isOnGround;
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		// Instead of using the collisionSoundCooldown timer as a literal cooldown,
		// we also take advantage of the fact that a full cooldown also doesn't 
		// allow for repeated collide with ground sounds to occur
		float magnitude = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>().velocity.magnitude;
		if (magnitude > 4.0f)
		{
			Game_Utils.GetPlayer().GetComponent<Animator>().SetTrigger("Moji Hurt");
		}

		if (Game_Utils.GetSoundEffectAudioSource() && collideWithGroundSound && this.collisionSoundCooldown <= 0)
		{
			this.collisionSoundCooldown = 0.5f;

			// Volume scales linearly with speed: 4 gives 0.5, and 8 or more is clamped to 1.
			float soundVol = Game_Extensions.MapToRange(magnitude, 0, 8f, 0f, 1f);
			soundVol = Mathf.Clamp(soundVol, 0f, 1f);
			Game_Utils.GetSoundEffectAudioSource().PlayOneShot(collideWithGroundSound, soundVol);

			// Dust spawns only when the sound plays, so it shares the 0.5 s cooldown.
			Instantiate(dustParticle, coll.contacts[0].point, Quaternion.identity);
		}

		if (coll.gameObject.tag == Game_Constants.GROUND_TAG)
		{
			this.isOnGround = true;
			this.facesAnimator.SetBool("IsOnGround", true);
		}
	}

	private void OnCollisionStay2D(Collision2D coll)
	{
		if (coll.gameObject.tag == Game_Constants.GROUND_TAG)
		{
			this.isOnGround = true;
		}

		// The face animator is set for any touching collider, while isOnGround tracks only
		// "Ground"-tagged ones.
		this.facesAnimator.SetBool("IsOnGround", true);
	}

	private void OnCollisionExit2D(Collision2D coll)
	{
		if (coll.gameObject.tag == Game_Constants.GROUND_TAG)
		{
			this.isOnGround = false;
		}

		// Leaving any collider clears both, even if the player still touches other ground.
		this.facesAnimator.SetBool("IsOnGround", false);
	}
}
