/*
 * A scrolling spawner that moves with each Offset step, hides below the lower bound, and spawns
 * its template obstacle each time amt.y has added up to −SpawnRate.
 */
using UnityEngine;

public class SpawnerObject : MonoBehaviour {

    public Rigidbody2D rb2D;
    public Transform trans;
    public bool ALIVE = true;

    public ObstacleObject obstacleObject;

    public float SpawnRate;
    public float SpawnTimer;
    public float SpawnHeight;

    public void Hide() {
        if (ALIVE) {
            trans.position = new Vector3(-50, 0, 0);
            ALIVE = false;
        }
    }

    public void Offset(Vector2 amt)
    {

        if (ALIVE)
        {
            rb2D.MovePosition(rb2D.position+amt);

            SpawnHeight = Mathf.Max(SpawnHeight + amt.y,0);
            if (rb2D.position.y < Game.MinBound.y)
            {
                Hide();
            }

            // Example: with SpawnRate 2 and amt.y −0.5 per step, the timer goes 0 → −0.5 (spawn,
            // back to 1.5), 1.0, 0.5, 0.0, −0.5 (spawn), so one obstacle appears every four steps.
            if ((SpawnTimer += amt.y) < 0)
            {
                SpawnTimer += SpawnRate;
                Game.Instance.Spawn(obstacleObject, rb2D.position, SpawnHeight);
            }
        }
    }
}
