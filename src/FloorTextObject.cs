/*
 * A physics-moved text label that shifts by the scroll amount in Offset and hides itself once it
 * drops one unit below the play area.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloorTextObject : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Transform trans;
    public Text txt;

    public bool ALIVE = true;

    public void Hide() {
        if (ALIVE) {
            trans.position = new Vector3(0, -10, 0);
            ALIVE = false;
        }
    }

    public void Offset(Vector2 amt) {
        if (ALIVE) {
            rb2D.MovePosition(rb2D.position + amt);
            if (rb2D.position.y < Game.MinBound.y - 1) {
                Hide();
            }
        }
    }
}
