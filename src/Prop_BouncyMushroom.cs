/*
 * Bounces whatever hits it. OnCollisionEnter2D plays the animation, spawns spores and stores the
 * contact; the next LateUpdate then sets the body's velocity.
 */
using UnityEngine;

public class Prop_BouncyMushroom : MonoBehaviour
{
	private Animator anim;

	bool doBouncePlayer;
	Vector2 bounceDir;
	Rigidbody2D bounceBody;

	Player_MoveLeftAndRight playerGroundMove;

	public GameObject sporeParticle;
	public float m_launchSpeed = 16f;

	// Start is called before the first frame update
	void Start()
	{
		this.playerGroundMove = Game_Utils.GetPlayer().GetComponent<Player_MoveLeftAndRight>();

		anim = GetComponent<Animator>();

		this.doBouncePlayer = false;
		this.bounceDir = Vector2.zero;
		this.bounceBody = null;
	}

	private void LateUpdate()
	{
		if (doBouncePlayer)
		{
			// Disarming ground control stops steering and flicks from changing the launch
			// velocity.
			playerGroundMove.SetCanGroundMove(false);

			bounceBody.velocity = Vector2.zero;
			bounceBody.velocity = -1f * bounceDir * m_launchSpeed;
			doBouncePlayer = false;
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		anim.SetTrigger("Bounce");

		// A later collision before LateUpdate overwrites the pending direction and body.
		ContactPoint2D contactPoint = coll.contacts[0];
		bounceDir = contactPoint.normal;
		doBouncePlayer = true;
		bounceBody = coll.rigidbody;

		Instantiate(sporeParticle, coll.contacts[0].point, Quaternion.identity);
	}
}
