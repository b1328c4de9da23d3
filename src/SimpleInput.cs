/*
 * Turns pointer or touch input into a target point for a rigidbody and moves the body straight to
 * that point on each physics step, kept inside the play bounds.
 */
using UnityEngine;

public class SimpleInput : MonoBehaviour
{
    public Game game;
    bool FreshInput;
    public Rigidbody2D body;
    public Vector3 TargetPosition;

    // Use this for initialization
    void Awake()
    {
        TargetPosition = body.position;
    }

    void Update()
    {
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            Vector3 tmpMousePosition = Input.mousePosition;
            if(FreshInput)
            {
                TargetPosition = body.position;
            }

            Vector3 pointer = Camera.main.ScreenToWorldPoint(tmpMousePosition);
            // The target sits above the pointer by 1 + 6 × clamp01(0.9 × y / Screen.height) units:
            // 1 at the bottom edge, 3.7 at mid-screen and 6.4 at the top.
            TargetPosition = pointer + new Vector3(0, 1+ (Mathf.Clamp01((Input.mousePosition.y-(Input.mousePosition.y*.1F))/ Screen.height) * 6), 0);

            FreshInput = false;
        }
        else
        {
            FreshInput = true;
        }
    }

    void FixedUpdate()
    {
        var halfsize = .225F;

         // x is limited to −4..4 as well as to the game bounds, and both axes are inset by the
         // 0.225 half-size.
         float mx = Mathf.Max(Game.MinBound.x, -4F);
        float Mx = Mathf.Min(Game.MaxBound.x, 4F);
        float my = Game.MinBound.y;
        float My = Game.MaxBound.y;

        TargetPosition.x = Mathf.Clamp(TargetPosition.x, mx+halfsize , Mx-halfsize);
        TargetPosition.y = Mathf.Clamp(TargetPosition.y, my + halfsize, My - halfsize);

        body.velocity = Vector2.zero;
        body.angularVelocity = 0F;
        // speed is the full offset, so the body reaches the clamped target in one step.
        Vector2 speed = ((Vector2)TargetPosition - body.position);
        body.MovePosition(body.position + speed);
    }
}
