/*
 * Reports collisions with non-wall obstacles to the game, and holds its rigidbody at the origin
 * with no motion on every physics step.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public Game game;
    public Rigidbody2D rb2d;

    void OnCollisionEnter2D(Collision2D coll) {

        var obj = coll.gameObject.GetComponent<ObstacleObject>();
        if (obj != null && !obj.IsWall) {
            game.OnPlayerHit();
        }
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        rb2d.MovePosition(Vector2.zero);
        rb2d.velocity = Vector2.zero;
        rb2d.angularVelocity = 0F;
    }
}
