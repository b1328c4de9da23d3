using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager
{
    public ObstacleObject Prefab;
    private ObstacleObject[] optz;
    private List<ObstacleObject> actives= new List<ObstacleObject>();

    public ObstacleManager(ObstacleObject prefab) {
        Prefab = prefab;
        Prefab.Hide();
    }

    public void Reset()
    {
        if (optz != null)
        {
            for (int i =0; i <optz.Length; ++i)
            {
                optz[i].Hide();
            }
        }
    }

    public void Spawn(ObstacleObject original, Vector3 position, float levelHeight)
    {
        ObstacleObject shylmon = null;
        bool firstActive = true;
        if (optz != null)
        {
            for (int i = 0; i < optz.Length; ++i)
            {
                if (!optz[i].ALIVE)
                {
                    shylmon = optz[i];
                    firstActive = false;
                    break;
                }
            }
        }
        if (firstActive) {
            shylmon = (ObstacleObject)ObstacleObject.Instantiate(Prefab);
            shylmon.name = string.Empty;
            actives.Add(shylmon);
            optz = actives.ToArray();
        }

        shylmon.Copy(original, position);
        shylmon.ALIVE = true;
        shylmon.LevelHeight = levelHeight;
    }

    public void Offset(Vector2 off1, Vector2 off2)
    {

        if (optz != null)
        {
            for (int i = 0; i < optz.Length; ++i)
            {
                optz[i].Offset(off1, off2);
            }
        }
    }
}
