using UnityEngine;

/// <summary>
/// One arm: owns a spring joint on the player that pulls it toward whatever this arm has grabbed.
/// </summary>
public class Player_ArmPhysics : MonoBehaviour {

	/* VARIABLES */

	// joint used for grabbing stuff
	public SpringJoint2D m_springJoint;

	// grab target is this arm's grab target (a star, silhouette, trail, etc.)
	private Prop_Grabbable m_grabTarget;

	[Header("Other Prefabs")]
	public	GameObject	LeafParticle;

	/* MONOBEHAVIOR METHODS */
	void Start () {
		// create the join used for grabbing things
		m_springJoint = Game_Utils.GetPlayer().AddComponent<SpringJoint2D>();

		// default parameters
		m_springJoint.anchor = transform.localPosition;
		m_springJoint.autoConfigureDistance = false;

		// default settings to feel out
		m_springJoint.frequency 	= 1.5f;
		m_springJoint.dampingRatio	= 1.5f;
		m_springJoint.distance		= 1f;

		m_springJoint.enableCollision = true;

		// disable by default.
		m_springJoint.enabled = false;
	}
	
	void Update () {
		// only continue if this arm is actually grabbing something
		if (m_grabTarget != null) {
			// Connected every frame in case the target's rigidbody changes while it is held.
			m_springJoint.connectedBody = m_grabTarget.GetGrabbableRigidbody();
		}
	}

	/* GETTING THINGS */

	public Vector2 GetWorldPos() {
		return Game_Extensions.ToVector2(transform.position);
	}

	public Prop_Grabbable GetGrabTarget() {
		return m_grabTarget;
	}

	/* STATE */

	// is this arm grabbing anthything?
	public bool IsGrabbing() {
		return m_grabTarget != null;
	}

	public bool IsGrabbingTarget(Prop_Grabbable grabbable) {
		return m_grabTarget == grabbable;
	}

	/* ACTIONS */

	public void GrabTarget(Prop_Grabbable newGrabTarget)
	{
		// deglow the current target first
		if (m_grabTarget) {
			// The old target is unglowed first so that grabbing again without letting go never
			// leaves two glowing.
			m_grabTarget.StopGrabbedGlow();
		}

		// grab!
		m_grabTarget = newGrabTarget;
		m_grabTarget.StartGrabbedGlow();

		// physics setup
		m_springJoint.connectedBody = m_grabTarget.GetGrabbableRigidbody();
		m_springJoint.enabled = true;

		// audio snap: 
		if (Game_Utils.GetSoundEffectAudioSource()) {
			// PlayOneShot is called with the target's grabSound as it stands.
			Game_Utils.GetSoundEffectAudioSource().PlayOneShot(m_grabTarget.grabSound);
		}

		//spawn leaf particle
		Instantiate(LeafParticle, m_grabTarget.transform.position, LeafParticle.transform.rotation);
	}

	public void LetGo() {
		// Assumes a target is held; call only when IsGrabbing is true.
		m_grabTarget.StopGrabbedGlow();
		m_grabTarget = null;

		//disable the spring joint, and remove its connection
		m_springJoint.enabled = false;
		m_springJoint.connectedBody = null;
	}

	public void DisableSpringJoint() {
		m_springJoint.enabled = false;
	}

	public void EnableSpringJoint() {
		m_springJoint.enabled = true;
	}

}
