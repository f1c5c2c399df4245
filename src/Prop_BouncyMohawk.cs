/*
 * Bounces a touching body: OnCollisionStay2D records one contact normal and body, and the next
 * LateUpdate launches it.
 */
using UnityEngine;

public class Prop_BouncyMohawk : MonoBehaviour
{
	bool doBouncePlayer;
	Vector2 bounceDir;
	Rigidbody2D bounceBody;

	public float m_launchSpeed = 8f;

	// Start is called before the first frame update
	void Start()
	{
		this.doBouncePlayer = false;
		this.bounceDir = Vector2.zero;
		this.bounceBody = null;
	}

	private void LateUpdate()
	{
		if (doBouncePlayer)
		{
			bounceBody.velocity = Vector2.zero;
			// The body's velocity is replaced, not added to, and is set to m_launchSpeed along the
			// reversed contact normal.
			bounceBody.velocity = -1f * bounceDir * m_launchSpeed;
			doBouncePlayer = false;
		}
	}

	private void OnCollisionStay2D(Collision2D coll)
	{
		if (!doBouncePlayer)
		{
			ContactPoint2D contactPoint = coll.contacts[0];
			bounceDir = contactPoint.normal;
			doBouncePlayer = true;
			bounceBody = coll.rigidbody;
		}
	}
}
