using UnityEngine;

/// <summary>
/// Drives the object along a straight line between two world points, easing with moveCurve.
/// </summary>
public class Prop_MoveBackAndForth : MonoBehaviour
{
    public Vector2 startPos = Vector2.zero;
    public Vector2 endPos = Vector2.zero;
    public float cycleDurationSeconds = 1.0f;
    public AnimationCurve moveCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    private float timer;
    private float previousFraction;
    public bool flipAtEachEnd = true;
    private bool facingRight;

    // Start is called before the first frame update
    void Start()
    {
        // PingPong makes the curve run forward then back once timer passes 1, so a full
        // out-and-back takes twice cycleDurationSeconds.
        moveCurve.postWrapMode = WrapMode.PingPong;
        transform.position = startPos;
        timer = 0.0f;
        previousFraction = 0.0f;
        facingRight = true;
    }

    void FixedUpdate()
    {
        // Timer counts in cycles rather than seconds: with a cycle of 2 s, one second of physics
        // adds 0.5.
        timer += Time.fixedDeltaTime / cycleDurationSeconds;
        float currentFraction = moveCurve.Evaluate(timer);

        if (flipAtEachEnd)
        {
            // An unchanged fraction also counts as moving left, which can flip the object when the
            // curve holds flat at an end.
            if (currentFraction > previousFraction)
            {
                FaceRight();
            }
            else
            {
                FaceLeft();
            }
        }

        // Positions are absolute world coordinates, so a parent's transform does not offset the
        // path.
        transform.position = startPos + (endPos - startPos) * currentFraction;

        previousFraction = currentFraction;
    }

    void FaceRight()
    {
        if (!facingRight)
        {
            // For now, the value of the X scale doesn't matter, but I know that
            // for characters or other things with direction it will matter
            Vector3 scale = transform.localScale;
            scale.x = Mathf.Abs(scale.x);
            transform.localScale = scale;

            facingRight = true;
        }
    }

    void FaceLeft()
    {
        if (facingRight)
        {
            // For now, the value of the X scale doesn't matter, but I know that
            // for characters or other things with direction it will matter
            Vector3 scale = transform.localScale;
            // Negating relies on facingRight being accurate; a prefab that starts with a negative
            // X scale will begin mirrored.
            scale.x *= -1;
            transform.localScale = scale;

            facingRight = false;
        }
    }

    // Back at the start, facing right, with the cycle restarted
    public void Reset()
    {
        transform.position = startPos;
        timer = 0.0f;
        previousFraction = 0.0f;
        FaceRight();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(startPos, endPos);
    }
}
