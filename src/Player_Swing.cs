using UnityEngine;

/// <summary>
/// One-arm swing: a TargetJoint2D pulls the player toward the held input, and releasing adds an
/// impulse from the last frame's input movement.
/// </summary>
public class Player_Swing : MonoBehaviour
{
    public float m_swingForce = 3f;

	bool m_isTracking;
    Vector2 m_currentTrackedStartPos;

    Vector2 m_grabPos;

    Player_ArmsController m_playerArmsController;
    Rigidbody2D m_playerRigidbody;
    TargetJoint2D m_playerTargetJoint;

    Vector2 m_lastTouchedPosition;

	GameObject mojiGlow;

	// Start is called before the first frame update
	void Start()
    {
		m_playerArmsController = Game_Utils.GetPlayer().GetComponent<Player_ArmsController>();
        m_playerRigidbody = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>();
        m_playerTargetJoint = Game_Utils.GetPlayer().GetComponent<TargetJoint2D>();
		m_playerTargetJoint.enabled = false;

		mojiGlow = GameObject.Find(Game_Constants.MOJI_GLOW_NAME);
    }

    // Update is called once per frame
    void Update()
    {
		// Check for input depending on the type of device we are on
		if (m_isTracking)
		{
			if (mojiGlow)
			{
				mojiGlow.SetActive(true);
			}

			Vector2 targetJointPos = Vector2.zero;
			if (Input.touchCount > 0)
			{
				targetJointPos = Game_Utils.GetUserTouchWorldPos();
			}
			else
			{
				targetJointPos = Game_Utils.GetUserClickWorldPos();
			}

			// Can't pull back more than 2 units from the grab point
			if ((targetJointPos - m_grabPos).magnitude > 2f)
			{
				targetJointPos = m_grabPos + ((targetJointPos - m_grabPos).normalized * 2f);
			}

			m_playerTargetJoint.target = targetJointPos;

			// Player has swung far enough, reset to original pos
			if ((targetJointPos - m_currentTrackedStartPos).magnitude > 3f)
			{
				SwingPlayer(targetJointPos);
				return;
			}

			// Input for mobile release
			else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				SwingPlayer(targetJointPos);
				return;
			}

			// Input for desktop release
			else if (Input.GetMouseButtonUp(0))
			{
				SwingPlayer(targetJointPos);
				return;
			}

			// Saving pos every frame so we know where we ended
			m_lastTouchedPosition = targetJointPos;
		}
    }

    // Setter for tracked pos
    public void TrackStartPos(Vector2 startPos)
    {
        m_isTracking = true;
        m_currentTrackedStartPos = startPos;
        m_lastTouchedPosition = startPos;
        m_playerTargetJoint.target = startPos;
        m_playerTargetJoint.enabled = true;

		// Uses the left arm's anchor whenever it holds, otherwise the right; only called with one
		// arm holding.
		if (m_playerArmsController.IsLeftArmGrabbing())
		{
			m_grabPos = m_playerArmsController.GetLeftArmGrabPos();
		}
		else
		{
			m_grabPos = m_playerArmsController.GetRightArmGrabPos();
		}
    }

    void SwingPlayer(Vector2 finalTouchPos)
	{
		if (mojiGlow)
		{
			mojiGlow.SetActive(false);
		}

		// Reset to original pos so that the player doesn't zoom off
		m_isTracking = false;
        m_playerTargetJoint.enabled = false;

        // Calculating the swing vector
        Vector2 deltaTouch = finalTouchPos - m_lastTouchedPosition;

        // Apply swing force
        m_playerRigidbody.AddForce(deltaTouch * 10f, ForceMode2D.Impulse);
    }
}
