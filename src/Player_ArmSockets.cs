using UnityEngine;

/// <summary>
/// Holds two weak target joints that pull the player's left and right sides toward what each arm
/// has grabbed.
/// </summary>
public class Player_ArmSockets : MonoBehaviour {

	private TargetJoint2D m_leftArmSocketJoint;
	private TargetJoint2D m_rightArmSocketJoint;

	// reference to arms
	private Player_ArmPhysics leftArmPhysics;
	private Player_ArmPhysics rightArmPhysics;
	
	void Start () 
	{
		leftArmPhysics = GameObject.Find("Left Arm").GetComponent<Player_ArmPhysics>();
		rightArmPhysics = GameObject.Find("Right Arm").GetComponent<Player_ArmPhysics>();

		// create two target joints (for each arm) to allow the player to "warp" back to his arm target
		m_leftArmSocketJoint = this.gameObject.AddComponent<TargetJoint2D>();
		m_rightArmSocketJoint = this.gameObject.AddComponent<TargetJoint2D>();

		// anchor them on the player to be rotated with him 
		m_leftArmSocketJoint.anchor = new Vector2(-1f, 0f);
		m_rightArmSocketJoint.anchor = new Vector2(1f, 0f);
		m_leftArmSocketJoint.autoConfigureTarget = false;
		m_rightArmSocketJoint.autoConfigureTarget = false;

		// animate the warping back to the hands currently grabbing
		m_leftArmSocketJoint.frequency = 0.15f;
		m_rightArmSocketJoint.frequency = 0.15f;

		// disable them by default
		m_leftArmSocketJoint.enabled = false;
		m_rightArmSocketJoint.enabled = false;
	}

	void LateUpdate() {
	}
	
	public void EnableLeftArmSocket() {
		// warp target to be the grab target
		m_leftArmSocketJoint.enabled = true;
		// The target is read once when enabled, so a grabbed object that moves is not followed
		// until this is called again.
		m_leftArmSocketJoint.target = leftArmPhysics.GetGrabTarget().GetWorldPos();
	}

	public void DisableLeftArmSocket() {
		m_leftArmSocketJoint.enabled = false;
	}

	public void EnableRightArmSocket() {
		// warp target to be the grab target
		m_rightArmSocketJoint.enabled = true;
		m_rightArmSocketJoint.target = rightArmPhysics.GetGrabTarget().GetWorldPos();
	}

	public void DisableRightArmSocket() {
		m_rightArmSocketJoint.enabled = false;
	}
}
