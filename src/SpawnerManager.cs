using System.Collections.Generic;
using UnityEngine;

public class SpawnerManager
{
    public SpawnerObject Prefab;
    private SpawnerObject[] optz;
    private List<SpawnerObject> actives = new List<SpawnerObject>();

    public SpawnerManager(SpawnerObject prefab) {
        Prefab = prefab;
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    public void Reset()
    {
        if (optz != null)
        {
            for (int i = 0; i < optz.Length; ++i)
            {
                optz[i].Hide();
            }
        }
    }

    public void Spawn(ObstacleObject obj, Vector3 position, float spawnHeight)
    {
        SpawnerObject shylmon = null;
        if (optz != null)
        {
            for (int i = 0; i < optz.Length && shylmon == null; ++i)
            {
                if (!optz[i].ALIVE)
                {
                    shylmon = optz[i];
                }
            }
        }
        if (shylmon == null) {
            shylmon = (SpawnerObject)SpawnerObject.Instantiate(Prefab);
            shylmon.trans.SetParent(Prefab.trans.parent);
            shylmon.trans.localScale = Prefab.trans.localScale;
            shylmon.gameObject.SetActive(true);
            actives.Add(shylmon);
            optz = actives.ToArray();
        }
        shylmon.SpawnHeight = spawnHeight;
        shylmon.SpawnRate = obj.SpawnRate;
        shylmon.SpawnTimer = 0F;
        shylmon.obstacleObject = obj;
        shylmon.trans.position = position;
        shylmon.ALIVE = true;

        if (obj.InitialSpawn)
        {
            for (int i =1; i <7; ++i)
            {
                var shapeSizeer = (Time.fixedDeltaTime / Game.GlobalDelta.y) * obj.SpawnRate * obj.triggerVelocity;
                Game.Instance.Spawn(obj, position - ((Vector3)shapeSizeer * i), spawnHeight);
            }
        }
    }

    public void Offset(Vector2 amt)
    {

        if (optz != null)
        {
            for (int i = 0; i < optz.Length; ++i)
            {
                optz[i].Offset(amt);
            }
        }
    }
}
