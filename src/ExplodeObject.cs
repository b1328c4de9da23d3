/*
 * A physics-driven explosion particle. Offset does not move it despite its argument. It only hides
 * the particle once the particle's 0.8-unit-wide box lies wholly outside the game bounds.
 */
using UnityEngine;

public class ExplodeObject : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Transform trans;
    public SpriteRenderer spriteRenderer;

    public bool ALIVE = true;

    public void Hide() {
        if (ALIVE) {
            // Parks the particle off to the left, zeroes its motion and stops its simulation, so
            // it is still when it is reused.
            trans.position = new Vector3(-50, 0, 0);
            ALIVE = false;
            rb2D.velocity = Vector3.zero;
            rb2D.angularVelocity = 0;
            rb2D.simulated = false;
        }
    }

    public void Offset(Vector2 amt) {
        if (ALIVE) {
            Vector2 p = rb2D.position;
            float halfSize = 0.4f;
            float minX = p.x - halfSize;
            float maxX = p.x + halfSize;
            float minY = p.y - halfSize;
            float maxY = p.y + halfSize;
            // Each test uses the far edge of the box, so a particle hides only after it has fully
            // left the bounds.
            if (maxX < Game.MinBound.x) { Hide(); }
            if (minX > Game.MaxBound.x) { Hide(); }
            if (maxY < Game.MinBound.y) { Hide(); }
            if (minY > Game.MaxBound.y) { Hide(); }
        }
    }
}
