/*
 * A scrolling background band moved through its Rigidbody2D, which parks itself at x -50 and
 * clears ALIVE once it is a full Height below MinBound.y; with MinBound.y -3 and Height 7, that
 * happens below y -10.
 */
using UnityEngine;

public class GradientObject : MonoBehaviour
{

    public Rigidbody2D rb2D;
    public Transform trans;
    public SpriteRenderer spriteRenderer;
    public float Height;

    public bool ALIVE = true;

    public void Hide()
    {
        if (ALIVE)
        {
            this.trans.position = new Vector3(-50, 0, 0);
            ALIVE = false;
        }
    }

    public void Offset(Vector2 amt)
    {
        if (ALIVE)
        {
            rb2D.MovePosition(rb2D.position + amt);

            if (rb2D.position.y < Game.MinBound.y - Height)
            {
                Hide();
            }
        }
    }
}
