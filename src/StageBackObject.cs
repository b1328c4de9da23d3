/*
 * A pooled background shape that moves through its Rigidbody2D and retires itself once it scrolls
 * off the bottom of the screen.
 */
using UnityEngine;

public class StageBackObject : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Transform trans;
    public SpriteRenderer spriteRenderer;

    public float Height;
    public bool ALIVE = true;

    public void Hide(){
        if (ALIVE){
            trans.position = new Vector3(-50f, 0, 0);
            ALIVE = false;
        }
    }

    public void Offset(Vector2 amt){
        if (ALIVE){
            rb2D.MovePosition(rb2D.position + amt);
            // Height is the y scale it was spawned with, so the shape hides only once it is a full
            // Height below the lower bound.
            if (rb2D.position.y < Game.MinBound.y - Height){
                Hide();
            }
        }
    }
}
