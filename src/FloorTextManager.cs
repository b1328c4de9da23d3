/*
 * Keeps a growing pool of floor-label clones made from one hidden template. Spawn reuses the first
 * instance whose ALIVE flag is false. When none is free, it clones the template under the same
 * parent and rebuilds the pool array. Reset hides every pooled instance and Offset passes a
 * per-step shift to each, so both act on whatever Spawn has added so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorTextManager
{
    public FloorTextObject Prefab;

    FloorTextObject[] pool;

    List<FloorTextObject> actives = new List<FloorTextObject>();

    public FloorTextManager(FloorTextObject prefab)
    {
        Prefab = prefab;
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reset only hides instances and never destroys or shrinks the pool, so the next Spawn reuses
    /// them.
    /// </summary>
    public void Reset()
    {
        if (pool != null)
        {
            for (int i = 0; i < pool.Length; i++)
            {
                pool[i].Hide();
            }
        }
    }

    public void Spawn(string txt, Vector3 pos)
    {
        FloorTextObject inst = null;

        if (pool != null)
        {
            // The scan stops at the first free entry, so lower indices are reused first.
            for (int i = 0; i < pool.Length && inst == null; i++)
            {
                if (!pool[i].ALIVE)
                {
                    inst = pool[i];
                }
            }
        }

        if (inst == null)
        {
            inst = GameObject.Instantiate(Prefab);
            inst.trans.SetParent(Prefab.trans.parent);
            inst.trans.localScale = Prefab.trans.localScale;

            inst.gameObject.SetActive(true);

            actives.Add(inst);
            // ToArray copies the list, so pool is replaced by a fresh array each time a clone is
            // added and stays in step with actives.
            pool = actives.ToArray();
        }

        inst.trans.position = pos;
        inst.txt.text = txt;
        inst.ALIVE = true;
    }

    public void Offset(Vector2 amt)
    {
        if (pool != null)
        {
            for (int i = 0; i < pool.Length; i++)
            {
                pool[i].Offset(amt);
            }
        }
    }
}
