using UnityEngine;

/// <summary>
/// Squashes the player's scale on impact along the axis nearest the contact normal, then eases back
/// to 1,1.
/// </summary>
public class Player_Squish : MonoBehaviour
{
	Collider2D prevColl;

	float cooldown = 0.5f;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (cooldown > 0)
		{
			cooldown -= Time.deltaTime;
		}

		// Lerp back to square scale each frame
		Vector2 currScale = transform.localScale;
		Vector2 targetScale = new Vector2(1, 1);
		if (Mathf.Abs(currScale.x - 1) > 0.001f || Mathf.Abs(currScale.y - 1) > 0.001f)
		{
			// Lerps a quarter of the remaining gap per frame, so the recovery speed depends on
			// frame rate.
			transform.localScale = Vector2.Lerp(currScale, targetScale, 0.25f);
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (cooldown > 0)
		{
			return;
		}

		cooldown = 0.5f;

		// Convert to relative local coords, so that it doesn't rotate with moji
		ContactPoint2D contactPoint = coll.contacts[0];
		Vector2 normal = contactPoint.normal;
		float angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
		float normalAngle = Mathf.Atan2(normal.y, normal.x);
		// The normal's angle minus the body's z rotation gives the contact direction in the
		// player's own frame.
		float relAngle = (normalAngle - angle);
		float relCos = Mathf.Cos(relAngle);
		float relSin = Mathf.Sin(relAngle);

		float magnitude = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>().velocity.magnitude;
		float distanceToChange = Game_Extensions.MapToRange(magnitude, 0, 8f, 0f, 0.75f);
		// Squish grows with speed up to 0.5: speed 4 gives 0.375, and speeds from about 5.3 up hit
		// the clamp.
		distanceToChange = Mathf.Clamp(distanceToChange, 0f, 0.5f);

		// X is the horizontal squish channel, Y is the vertical. Greater than means there is greater horizontal squish
		if (Mathf.Abs(relCos) > Mathf.Abs(relSin))
		{
			// Boost x if the X is dominant
			transform.localScale = new Vector3(1.0f + distanceToChange, 1.0f - distanceToChange, 1f);
		}
		else
		{
			// Boost y if the Y is dominant
			transform.localScale = new Vector3(1.0f - distanceToChange, 1.0f + distanceToChange, 1f);
		}
	}
}
