/*
 * Pools SpawnerObject instances the way ObstacleManager pools obstacles: Spawn reuses a hidden one
 * or clones the prefab, then loads it with a template obstacle, spawn rate and height. The prefab
 * is hidden and deactivated, so clones are reparented beside it, given its scale and activated.
 * Templates flagged InitialSpawn also get six obstacles placed behind the spawner at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnerManager
{
    public SpawnerObject Prefab;
    private SpawnerObject[] pool;
    private List<SpawnerObject> actives = new List<SpawnerObject>();

    public SpawnerManager(SpawnerObject prefab) {
        Prefab = prefab;
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    public void Reset()
    {
        if (pool != null)
        {
            for (int i = 0; i < pool.Length; ++i)
            {
                pool[i].Hide();
            }
        }
    }

    public void Spawn(ObstacleObject obj, Vector3 position, float spawnHeight)
    {
        SpawnerObject inst = null;
        if (pool != null)
        {
            for (int i = 0; i < pool.Length && inst == null; ++i)
            {
                if (!pool[i].ALIVE)
                {
                    inst = pool[i];
                }
            }
        }
        if (inst == null) {
            inst = SpawnerObject.Instantiate(Prefab);
            inst.trans.SetParent(Prefab.trans.parent);
            inst.trans.localScale = Prefab.trans.localScale;
            inst.gameObject.SetActive(true);
            actives.Add(inst);
            pool = actives.ToArray();
        }
        inst.SpawnHeight = spawnHeight;
        inst.SpawnRate = obj.SpawnRate;
        // The timer starts at 0, so the first step with a negative amt.y spawns at once.
        inst.SpawnTimer = 0F;
        inst.obstacleObject = obj;
        inst.trans.position = position;
        inst.ALIVE = true;

        if (obj.InitialSpawn)
        {
            for (int i =1; i <7; ++i)
            {
                // Copy i (1 to 6) goes at position − spacing × i, where spacing scales
                // triggerVelocity by SpawnRate and by fixedDeltaTime / Game.GlobalDelta.y.
                var spacing = (Time.fixedDeltaTime / Game.GlobalDelta.y) * obj.SpawnRate * obj.triggerVelocity;
                Game.Instance.Spawn(obj, position - ((Vector3)spacing * i), spawnHeight);
            }
        }
    }

    public void Offset(Vector2 amt)
    {

        if (pool != null)
        {
            for (int i = 0; i < pool.Length; ++i)
            {
                pool[i].Offset(amt);
            }
        }
    }
}
