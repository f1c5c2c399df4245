/*
 * Draws one arm as a two-point line from this object to the grab target's grab point, both at z 1.
 * SetShouldRender switches it on or off, and while it is on, LateUpdate redraws it every frame and
 * rescales its width.
 */
using UnityEngine;

public class Player_ArmRenderer : MonoBehaviour {

	public Material armMaterial;

	private LineRenderer armRenderer;

	/* STATE */
	private Prop_Grabbable grabTarget;

	private float armWidth = Game_Constants.PLAYER_ARM_WIDTH;

	/* MONOBEHAVIOR METHODS */
	void Start () {
		armRenderer = gameObject.AddComponent<LineRenderer>();
		armRenderer.sortingLayerName = "Foreground";
		armRenderer.SetWidth(armWidth, armWidth);
		armRenderer.material = armMaterial;
		armRenderer.useWorldSpace = true;
		armRenderer.enabled = false;
	}

	void LateUpdate () {
		if (armRenderer.enabled == true) {
			UpdateDrawPositions();
		}
	}

	/// <summary>
	/// A non-null target is needed whenever shouldRender is true, because UpdateDrawPositions reads
	/// it right away and then again on each LateUpdate.
	/// </summary>
	public void SetShouldRender(bool shouldRender, Prop_Grabbable newGrabTarget) {
		grabTarget = newGrabTarget;
		armRenderer.enabled = shouldRender;

		if (shouldRender) {
			UpdateDrawPositions();
		}
	}

	private void UpdateDrawPositions() {
		Vector3 from = new Vector3(transform.position.x, transform.position.y, 1);
		Vector3 to = new Vector3(grabTarget.GetGrabPoint().x, grabTarget.GetGrabPoint().y, 1);

		armRenderer.SetPosition(0, from);
		armRenderer.SetPosition(1, to);

		ScaleArm();
	}

	public void SetWidthScale(float widthScale) 
	{
		armWidth = Game_Constants.PLAYER_ARM_WIDTH * widthScale;
		armRenderer.SetWidth(armWidth, armWidth);
	}

	/// <summary>
	/// The width scale follows the player-to-grab-point distance: 1 unit maps to 1.25 and 4 units
	/// to 0.6, so the arm gets thinner as it stretches.
	/// </summary>
	private void ScaleArm() {
		// thicken width on arms based on distance
		float dist = (Game_Utils.GetPlayerWorldPosition() - grabTarget.GetGrabPoint()).magnitude;

		// map
		float newScale = Game_Extensions.MapToRange(dist, 1f, 4f, 1.25f, 0.6f);

		SetWidthScale(newScale);
	}
}
