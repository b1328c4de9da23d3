/*
 * Keeps a reusable set of clouds. Spawn takes the first cloud that isn't ALIVE, or else clones the
 * hidden, disabled template. Reset and Offset fan out to every cloud in the set, and pool is an
 * array copy of the list that is rebuilt each time a cloud is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManager {
    public Cloud Prefab;
    private Cloud[] pool;
    private List<Cloud> actives = new List<Cloud>();

    public CloudManager(Cloud prefab) {
        Prefab = prefab;
        // The template is hidden and disabled, and it is never added to the set, so it neither
        // shows nor scrolls.
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    public void Reset() {
        if (pool != null) {
            for (int i = 0; i < pool.Length; ++i)
                pool[i].Hide();
        }
    }

    public void Spawn(Vector3 pos, Color a, Color b) {
        Cloud inst = null;

        if (pool != null) {
            for (int i = 0; i < pool.Length && inst == null; ++i) {
                if (!pool[i].ALIVE) {
                    inst = pool[i];
                }
            }
        }

        if (inst == null) {
            inst = GameObject.Instantiate(Prefab);
            inst.trans.SetParent(Prefab.trans.parent);
            inst.trans.localScale = Prefab.trans.localScale;
            // Init runs once per clone to build its puffs, and reused clouds are only
            // re-randomized.
            inst.Init();
            inst.gameObject.SetActive(true);
            actives.Add(inst);
            pool = actives.ToArray();
        }

        // Colours, position and ALIVE are reset on every spawn, whether the cloud is new or
        // reused.
        inst.Randomize(a, b);
        inst.trans.position = pos;
        inst.ALIVE = true;
    }

    public void Offset(Vector2 amt) {
        if (pool != null) {
            for (int i = 0; i < pool.Length; ++i) {
                pool[i].Offset(amt);
            }
        }
    }
}
