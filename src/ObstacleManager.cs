/*
 * Pools ObstacleObject instances cloned from one prefab. Spawn reuses the first instance that is
 * not ALIVE or clones a new one, loads it from a template with Copy, and marks it ALIVE. Reset
 * hides every instance, and Offset forwards each scroll step to all of them; the pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager
{
    public ObstacleObject Prefab;
    private ObstacleObject[] pool;
    private List<ObstacleObject> actives= new List<ObstacleObject>();

    public ObstacleManager(ObstacleObject prefab) {
        Prefab = prefab;
        Prefab.Hide();
    }

    public void Reset()
    {
        if (pool != null)
        {
            for (int i =0; i <pool.Length; ++i)
            {
                pool[i].Hide();
            }
        }
    }

    public void Spawn(ObstacleObject original, Vector3 position, float levelHeight)
    {
        ObstacleObject inst = null;
        bool isNew = true;
        if (pool != null)
        {
            for (int i = 0; i < pool.Length; ++i)
            {
                if (!pool[i].ALIVE)
                {
                    inst = pool[i];
                    isNew = false;
                    break;
                }
            }
        }
        if (isNew) {
            inst = ObstacleObject.Instantiate(Prefab);
            inst.name = string.Empty;
            actives.Add(inst);
            // The array is rebuilt from the list after each growth, so Reset, Spawn and Offset
            // loop over a plain array.
            pool = actives.ToArray();
        }

        inst.Copy(original, position);
        inst.ALIVE = true;
        inst.LevelHeight = levelHeight;
    }

    public void Offset(Vector2 amt, Vector2 scrollVelocity)
    {

        if (pool != null)
        {
            for (int i = 0; i < pool.Length; ++i)
            {
                pool[i].Offset(amt, scrollVelocity);
            }
        }
    }
}
