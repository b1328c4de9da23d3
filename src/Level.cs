/*
 * Holds one level's scene references. Init rebuilds the Obstacles array from the children of
 * ObstacleParent and keeps ObstacleCount equal to its length, with null standing for no obstacles.
 */
using System.Collections.Generic;
using UnityEngine;
[ExecuteInEditMode]
public class Level : MonoBehaviour
{

    public int UID;
    public int ObstacleCount;
    [HideInInspector]
    public ObstacleObject[] Obstacles;
    [HideInInspector]
    public SpriteRenderer background;
    [Range(0,10)]
    public int Group;

    [HideInInspector]
    public Rigidbody2D LevelRigidBody;
    [HideInInspector]
    public Transform LevelSize;
    [HideInInspector]
    public Transform ObstacleParent;

    public bool USED = false;

    public void Init()
    {
        if (ObstacleParent.childCount > 0)
        {
            var n = Obstacles == null ? 0 : Obstacles.Length;

            // The array is rebuilt only when the child count differs from its length, so a
            // same-sized set of different children keeps the old array.
            if (n != ObstacleParent.childCount)
            {
                List<ObstacleObject> obs = new List<ObstacleObject>();
                var count = ObstacleParent.childCount;
                for (int i = 0; i < count; ++i)
                {
                    // A child without an ObstacleObject adds a null entry.
                    obs.Add(ObstacleParent.GetChild(i).GetComponent<ObstacleObject>());
                }
                if (obs.Count > 0)
                {
                    Obstacles = obs.ToArray();
                }
                else
                {
                    Obstacles = null;
                }
            }
        }
        else
        {
            Obstacles = null;
        }

        ObstacleCount = Obstacles == null ? 0 : Obstacles.Length;
    }
}
