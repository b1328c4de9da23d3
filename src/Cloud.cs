/*
 * A background cloud made of a 4 by 9 grid of puff sprites. Init creates the puffs once and gives
 * each one a row and a sorting order. Randomize builds a per-row colour gradient that the puffs
 * read as they re-scatter themselves. Offset moves the cloud by the scroll amount and hides it
 * once it sinks below the play area.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cloud : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Transform trans;
    public CloudNode prefab;
    public SpriteRenderer hider;
    public Color[] colors;

    public bool ALIVE = true;

    private int row = 4;
    private int col = 9;
    private List<CloudNode> nodes = new List<CloudNode>();

    public float posOffset = 0.2f;
    public float scaleXmin = 0.5f;
    public float scaleXmax = 0.5f;
    public float scaleYmin = 0.5f;
    public float scaleYmax = 0.5f;
    public float scaleX = 1;
    public float scaleY = 1;

    public void Hide() {
        if (ALIVE) {
            // Parks the cloud below the view, and clearing ALIVE lets the manager hand it out
            // again.
            trans.position = new Vector3(0, -10, 0);
            ALIVE = false;
        }
    }

    public void Offset(Vector2 amt) {
        if (ALIVE) {
            rb2D.MovePosition(rb2D.position + amt);
            if (rb2D.position.y < Game.MinBound.y - 4) {
                Hide();
            }
        }
    }

    public void Init() {
        // Must be sized before Randomize runs, because each puff indexes it by its row.
        colors = new Color[row];
        for (int j = 0; j < row; ++j) {
            for (int i = 0; i < col; ++i) {
                var inst = Instantiate(prefab);
                // Centres the columns on x, so with 9 columns x runs from -4 to 4, and rows stack
                // upward one unit apart.
                inst.OriginalPos = new Vector3(i - (col - 1) * 0.5f, j, 0);
                inst.t.SetParent(prefab.transform.parent);
                inst.Row = j;
                // Lower rows get higher orders and draw over upper ones, so row 0 gets 4 and row 3
                // gets 1.
                inst.sr.sortingOrder = row - j;
                nodes.Add(inst);
            }
        }
        Randomize(Color.black, Color.white);
    }

    public void Randomize(Color a, Color b) {
        for (int i = 0; i < row; ++i) {
            // Blends from a toward b: with 4 rows the weights are 0, 0.25, 0.5 and 0.75, so no row
            // fully reaches b.
            colors[i] = Color.Lerp(a, b, row > 1 ? (float)i / (float)row : 1);
        }
        for (int i = 0; i < nodes.Count; ++i) {
            nodes[i].Randomize();
        }
        hider.sortingOrder = row;
        hider.color = a;
    }

}
