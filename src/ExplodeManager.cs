/*
 * Keeps reusable explosion particles in the same way as the cloud manager. SpawnGroup emits fifty
 * particles on a small ring. Spawn reuses the first hidden particle or clones the disabled
 * template. Offset lets each particle check whether it has left the bounds, and pool mirrors the
 * list as an array.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplodeManager {

    public ExplodeObject Prefab;
    private ExplodeObject[] pool;
    private List<ExplodeObject> actives = new List<ExplodeObject>();

    public ExplodeManager(ExplodeObject prefab) {
        Prefab = prefab;
        Prefab.Hide();
        
        prefab.name = string.Empty;
        prefab.gameObject.SetActive(false);
    }

    public void Reset() {
        if (pool != null) {
            for (int i = 0; i < pool.Length; ++i)
                pool[i].Hide();
        }
    }

    public void SpawnGroup(Vector3 pos) {
        var iters = 50;
        for (int i = 0; i < iters; ++i) {
            // Spaces the particles evenly: 50 steps put them 7.2 degrees apart on a ring of radius
            // 0.085.
            var deg = (float)i / (float)iters*360;
            var p0 = new Vector3(Mathf.Cos(deg * Mathf.Deg2Rad), Mathf.Sin(deg * Mathf.Deg2Rad), 0f);
            Spawn(pos + p0 * 0.085f);
        }
    }

    public void Spawn(Vector3 pos) {
        ExplodeObject inst = null;
        bool isNew = true;

        if (pool != null) {
            for (int i = 0; i < pool.Length; ++i) {
                if (!pool[i].ALIVE) {
                    inst = pool[i];
                    isNew = false;
                    break;
                }
            }
        }

        // A clone is made only when no hidden particle was found.
        if (isNew) {
            inst = GameObject.Instantiate(Prefab);
            inst.name = string.Empty;
            inst.trans.localScale = Prefab.trans.localScale;
            inst.gameObject.SetActive(true);
            actives.Add(inst);
            pool = actives.ToArray();
        }
        
        // The direction is random rather than outward from the ring, and the int overload of
        // Random.Range gives whole degrees from 0 to 359.
        var randDeg = (Random.Range(0, 360)) * Mathf.Deg2Rad;
        var speed = Random.Range(0f, 20f);
        inst.rb2D.velocity = new Vector2(Mathf.Cos(randDeg), Mathf.Sin(randDeg)) * speed;
        // A random size between 0.1 and 0.25 replaces the template scale copied at creation.
        inst.trans.localScale = Vector2.one * (Random.Range(0.1f, 0.25f));

        inst.trans.position = pos;
        // Turns back on the physics that Hide switched off, so the velocity set above takes
        // effect.
        inst.rb2D.simulated = true;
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
