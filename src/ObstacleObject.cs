/*
 * Drives one pooled obstacle or wall in a vertically scrolling field. A pool manager loads an
 * instance from a template with Copy, then calls Offset once per scroll step with the scroll
 * amount and scroll velocity. Walls are kinematic and move at the scroll velocity plus a limited
 * push once triggered. Obstacles start in a scripted ForcedMove mode with gravity off and are
 * released to gravity when displaced or below FreefallY, unless LockPosition pins them. Either
 * kind hides itself once it leaves the play area.
 */
using UnityEngine;
[SelectionBase]
[ExecuteInEditMode]
public class ObstacleObject : MonoBehaviour {
    public SHAPE MY_SHAPE;
    [HideInInspector]
    public Rigidbody2D rb2D;
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public SpriteRenderer cccSpriteRenderer;
    [HideInInspector]
    public bool ForcedMove;
    [HideInInspector]
    public BoxCollider2D bc2D;
    [HideInInspector]
    public CapsuleCollider2D cc2D;
    [HideInInspector]
    public CapsuleCollider2D ccc2D;
    [HideInInspector]
    public bool ALIVE=true;
    [HideInInspector]
    public float extends;

    public float FreefallY;

    public bool IsWall;

    /// <summary>
    /// triggerDistanceY counts down by each step's amt.y, and triggerPositionY is a height; either
    /// condition starts the triggered move.
    /// </summary>
    public float triggerDistanceY = 100F;
    public float triggerPositionY = -100f;
    public Vector2 triggerVelocity;
    public bool LockPosition;
    /// <summary>
    /// Set once an obstacle has been within the top bound, so obstacles spawned above it are not
    /// removed before they enter.
    /// </summary>
    private bool InBoundOnce;

    public float triggerVelocityAngle;
    public float triggerVelocityPower;

    /// <summary>
    /// Distance the triggered move may still cover; Copy resets it to triggerMoveLimit.
    /// </summary>
    private float triggerMoveLimitRemaining;
    /// <summary>
    /// Where the body should be this step if nothing has disturbed it.
    /// </summary>
    private Vector3 ExpectedPosition;
    public float triggerMoveLimit;
    public float SpawnRate;
    public bool InitialSpawn;
    public float LevelHeight;

    /// <summary>
    /// Makes the object a dynamic, white obstacle on the Enemy layer, which Player counts as a hit.
    /// </summary>
    public void InitObstacle() {

        spriteRenderer.color = Color.white;
        rb2D.bodyType = RigidbodyType2D.Dynamic;
        gameObject.layer = LayerMask.NameToLayer("Enemy");

        if (cccSpriteRenderer != null)
        {
            cccSpriteRenderer.color = Color.white;
            cccSpriteRenderer.gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
        IsWall = false;
    }

    /// <summary>
    /// Makes the object a kinematic, black wall on the Wall layer; Player ignores collisions with
    /// walls.
    /// </summary>
    public void InitWall()
    {
        spriteRenderer.color = Color.black;
        rb2D.bodyType = RigidbodyType2D.Kinematic;
        gameObject.layer = LayerMask.NameToLayer("Wall");

        if (cccSpriteRenderer != null)
        {
            cccSpriteRenderer.color = Color.black;
            cccSpriteRenderer.gameObject.layer = LayerMask.NameToLayer("Wall");
        }
        IsWall = true;
    }

    /// <summary>
    /// Only SQUARE, PLUS and MINUS copy sizes from the template; other shapes keep their own
    /// geometry. The branch below depends on this instance's IsWall, not the template's.
    /// </summary>
    public void Copy(ObstacleObject original, Vector3 position) {

        if (MY_SHAPE == SHAPE.CIRCLE)
        {
        }

        if (MY_SHAPE == SHAPE.SQUARE) {
            spriteRenderer.drawMode = original.spriteRenderer.drawMode;
            // Sprite size is copied only in sliced mode.
            if (spriteRenderer.drawMode == SpriteDrawMode.Sliced)
            {
                spriteRenderer.size = original.spriteRenderer.size;
            }
            bc2D.size = original.bc2D.size;
        }

        if (MY_SHAPE == SHAPE.PLUS)
        {
            spriteRenderer.size = original.spriteRenderer.size;
            cccSpriteRenderer.size = original.cccSpriteRenderer.size;
            cc2D.size = original.cc2D.size;
            ccc2D.size = original.ccc2D.size;
        }

        if (MY_SHAPE == SHAPE.MINUS)
        {
            spriteRenderer.size = original.spriteRenderer.size;
            cc2D.size = original.cc2D.size;
        }
        if (MY_SHAPE == SHAPE.HEX)
        {
        }

        if (MY_SHAPE == SHAPE.TRIANGLE)
        {
        }

        if (MY_SHAPE == SHAPE.STAR)
        {
        }

        // Walls copy trigger and look settings but not FreefallY, LockPosition, mass or gravity.
        if (IsWall) {
            triggerDistanceY = original.triggerDistanceY;
            triggerPositionY = original.triggerPositionY;
            triggerVelocity = original.triggerVelocity;
            triggerMoveLimit = original.triggerMoveLimit;
            trans.localScale = original.trans.localScale;
            trans.localRotation = original.trans.localRotation;
            trans.position = position;
            spriteRenderer.color = original.spriteRenderer.color;
            spriteRenderer.sprite = original.spriteRenderer.sprite;
            extends = original.extends;
            rb2D.velocity = Vector3.zero;
            rb2D.angularVelocity = 0F;
            rb2D.simulated = true;
            triggerMoveLimitRemaining = triggerMoveLimit;
        }

        
        else
        {
            InBoundOnce = false;
            FreefallY = original.FreefallY;
            triggerDistanceY = original.triggerDistanceY;
            triggerPositionY = original.triggerPositionY;
            triggerVelocity = original.triggerVelocity;
            triggerMoveLimit = original.triggerMoveLimit;
            trans.localScale = original.trans.localScale;
            trans.localRotation = original.trans.localRotation;
            // The spawn point also seeds ExpectedPosition, which ForcedMove compares the body's
            // position against.
            ExpectedPosition = trans.position = position;
            spriteRenderer.color = original.spriteRenderer.color;
            spriteRenderer.sprite = original.spriteRenderer.sprite;
            LockPosition = original.LockPosition;
            extends = original.extends;
            // Gravity starts off; ForcedMove steers the body until it is released.
            rb2D.gravityScale = 0;
            rb2D.velocity = Vector3.zero;
            rb2D.angularVelocity = 0F;
            rb2D.mass = original.rb2D.mass;
            rb2D.simulated = true;
            ForcedMove = true;
            triggerMoveLimitRemaining = triggerMoveLimit;
        }
    }

    public void Hide() {
        // Parks the object below the origin with physics off; calling it again while hidden does
        // nothing.
        if (ALIVE) {
            trans.position = new Vector3(0, -10, 0);
            ALIVE = false;
            rb2D.velocity = Vector3.zero;
            rb2D.angularVelocity = 0F;
            rb2D.simulated = false;
        }
    }

    public void Offset(Vector2 amt, Vector2 scrollVelocity) {
        if (ALIVE) {
            if (IsWall)
            {
                triggerDistanceY += amt.y;
                float y = rb2D.position.y;
                // Hides the wall once its top edge (y + extends) drops below the lower bound.
                if ((y + extends) < Game.MinBound.y)
                {
                    Hide();
                }
                else
                {

                    if (y < triggerPositionY || triggerDistanceY <= 0)
                    {
                        if (triggerMoveLimitRemaining > 0)
                        {
                            // The per-step displacement is capped by what remains of the move
                            // limit. Example: triggerVelocity (0, −5), fixedDeltaTime 0.02 and
                            // 0.05 remaining give v = (0, −0.1), trimmed to (0, −0.05). The limit
                            // drops to 0, and the velocity becomes scroll velocity plus (0, −2.5);
                            // later steps use the scroll velocity alone.
                            var v = triggerVelocity * Time.fixedDeltaTime;
                            v = v.normalized * Mathf.Min(v.magnitude, triggerMoveLimitRemaining);
                            triggerMoveLimitRemaining -= v.magnitude;
                            rb2D.velocity = scrollVelocity + (v / Time.fixedDeltaTime);
                        }
                        else
                        {
                            rb2D.velocity = scrollVelocity;
                        }
                    }

                    else
                    {
                        rb2D.velocity = scrollVelocity;
                    }
                }
            }
            else
            {
                triggerDistanceY += amt.y;
                // LevelHeight never goes below 0, so the top bound falls back to MaxBound.y.
                LevelHeight = Mathf.Max(LevelHeight + amt.y, 0);
                Vector2 position = rb2D.position;
                // Leaving past the top counts only after the obstacle has once been inside; the
                // bottom check below hides it either way.
                if ((position.y - extends) > (Game.MaxBound.y + (LevelHeight)))
                {
                    if (InBoundOnce)
                    {
                        Hide();
                    }
                }
                else
                {
                    InBoundOnce = true;
                }
                if ((position.y + extends) < Game.MinBound.y)
                {
                    Hide();
                }



                else if (LockPosition)
                {
                    // A locked obstacle follows the scroll exactly through MovePosition, and its
                    // spin is capped at ±50 degrees per second.
                    ExpectedPosition.x += amt.x;
                    ExpectedPosition.y += amt.y;
                    rb2D.MovePosition(ExpectedPosition);
                    var mt = 50;
                    var angularVelocity = rb2D.angularVelocity;
                    if (angularVelocity < -mt || angularVelocity > mt)
                    {
                        rb2D.angularVelocity = Mathf.Clamp(angularVelocity, -mt, mt);
                    }
                }

                else if (ForcedMove)
                {
                    var xx = ExpectedPosition.x - position.x;
                    var yy = ExpectedPosition.y - position.y;
                    var gravityv = scrollVelocity;

                    // A deviation above 1e-6 from the predicted position means something pushed
                    // the body, so it is released to gravity.
                    if (xx < -0.000001F || xx > 0.000001F || yy < -0.000001F || yy > 0.000001F)
                    {
                        ForcedMove = false;
                        rb2D.gravityScale = 1F;
                    }

                    if (position.y < triggerPositionY || triggerDistanceY <= 0)
                    {
                        if (triggerMoveLimitRemaining > 0)
                        {
                            var v = triggerVelocity * Time.fixedDeltaTime;
                            v = v.normalized * Mathf.Min(v.magnitude, triggerMoveLimitRemaining);
                            triggerMoveLimitRemaining -= v.magnitude;
                            gravityv += (v / Time.fixedDeltaTime);
                        }
                    }

                    // Dropping below FreefallY also releases it.
                    if (position.y < FreefallY)
                    {
                        ForcedMove = false;
                        rb2D.gravityScale = 1F;
                    }
                    rb2D.velocity = gravityv;

                    // Predicts where this velocity puts the body after one fixed step, for the
                    // next deviation check.
                    ExpectedPosition = position + (gravityv * Time.fixedDeltaTime);
                }

                else
                {
                    var velocity = rb2D.velocity;
                    var velLimit = 10F;
                    // Released obstacles are capped at speed 10 and spin ±200, with speed compared
                    // squared to avoid a square root.
                    if (velocity.sqrMagnitude > (velLimit * velLimit))
                    {
                        rb2D.velocity = velocity.normalized * (velLimit);
                    }

                    var mt = 200;
                    var angularVelocity = rb2D.angularVelocity;
                    if (angularVelocity < -mt || angularVelocity > mt)
                    {
                        rb2D.angularVelocity = Mathf.Clamp(angularVelocity, -mt, mt);
                    }
                }
            }
        }
    }
}
