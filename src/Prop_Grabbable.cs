/*
 * Turns this prop into a target the player can grab by tapping it. At Start the body is made
 * kinematic with no gravity and the collider becomes a trigger. The player's arms controller is
 * cached at the same time, so Start must run before HandleGrabAttempt. A touch is passed on to
 * TryGrabbing only when it lies inside the grab radius, and that radius grows with the player's
 * speed. The remaining methods give callers the prop's position, grab point and body, and switch
 * the animator flags that drive the glow states.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Animator))]
public class Prop_Grabbable : MonoBehaviour
{
    private Player_ArmsController armsController;
    private Rigidbody2D rb;
    private CircleCollider2D cc;

    public Vector2 grabbableAnchorPoint;
    public float grabbableRadius = Game_Constants.DEFAULT_GRABBABLE_GRAB_RADIUS;
    private Animator animator;

    private Rigidbody2D playerRb;
    public AudioClip grabSound;
    public AudioClip releaseSound;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0.0f;
        rb.isKinematic = true;

        cc = GetComponent<CircleCollider2D>();
        cc.isTrigger = true;

        armsController = Game_Utils.GetPlayer().GetComponent<Player_ArmsController>();

        animator = GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HandleGrabAttempt(Vector2 touchWorldPos)
    {
        if (!IsTouchCloseEnough(touchWorldPos))
        {
            return;
        }

        armsController.TryGrabbing(this);
    }

    bool IsTouchCloseEnough(Vector2 touchPos)
    {
        float distance = (touchPos - transform.position.ToVector2()).magnitude;
        // Strict less-than, so a touch exactly on the radius does not count as close enough.
        return distance < GetGrabbableRadius();
    }

    public float GetGrabbableRadius()
    {
        playerRb = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>();
        // The radius grows with player speed. For example, a base radius of 1 and a speed of 20
        // give 1 + 20 * 0.1 = 3.
        return grabbableRadius + Mathf.Abs(playerRb.velocity.magnitude * 0.1f);
    }

    public Vector2 GetWorldPos()
    {
        return transform.position.ToVector2();
    }

    public Vector2 GetGrabPoint()
    {
        // The anchor is added as a plain world offset, so the prop's rotation and scale do not
        // move it.
        return GetWorldPos() + grabbableAnchorPoint;
    }

    public Rigidbody2D GetGrabbableRigidbody()
    {
        return rb;
    }

    public bool HasRigidbody2D(Rigidbody2D otherRb)
    {
        return rb == otherRb;
    }

    public void InRangeGlow()
    {
        animator.SetBool("IsInRange", true);
    }

    public void StopInRangeGlow()
    {
        animator.SetBool("IsInRange", false);
    }

    public void StartGrabbedGlow()
    {
        animator.SetBool("IsGrabbed", true);
    }

    public void StopGrabbedGlow()
    {
        animator.SetBool("IsGrabbed", false);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 1, 0);
        var p = GetGrabPoint();
        Gizmos.DrawSphere(new Vector3(p.x, p.y, 0), 0.1f);

        Gizmos.color = Color.magenta;
        // The gizmo calls the same radius method, so it shows the range at the player's current
        // speed.
        Gizmos.DrawWireSphere(transform.position, GetGrabbableRadius());
    }
}
