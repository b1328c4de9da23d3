using UnityEngine;
using System.Collections.Generic;

public class FloorTextManager
{
    public FloorTextObject Prefab;

    FloorTextObject[] optz;

    List<FloorTextObject> actives = new List<FloorTextObject>();

    public FloorTextManager(FloorTextObject prefab)
    {
        Prefab = prefab;
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    public void Reset()
    {
        if (optz != null)
        {
            for (int i = 0; i < optz.Length; i++)
            {
                optz[i].Hide();
            }
        }
    }

    public void Spawn(string txt, Vector3 pos)
    {
        FloorTextObject optzz = null;

        if (optz != null)
        {
            for (int i = 0; i < optz.Length && optzz == null; i++)
            {
                if (!optz[i].ALIVE)
                {
                    optzz = optz[i];
                }
            }
        }

        if (optzz == null)
        {
            optzz = GameObject.Instantiate(Prefab);
            optzz.trans.SetParent(Prefab.trans.parent);
            optzz.trans.localScale = Prefab.trans.localScale;

            optzz.gameObject.SetActive(true);

            actives.Add(optzz);
            optz = actives.ToArray();
        }

        optzz.trans.position = pos;
        optzz.txt.text = txt;
        optzz.ALIVE = true;
    }

    public void Offset(Vector2 amt)
    {
        if (optz != null)
        {
            for (int i = 0; i < optz.Length; i++)
            {
                optz[i].Offset(amt);
            }
        }
    }
}
