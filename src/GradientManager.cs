using System.Collections.Generic;
using UnityEngine;

public class GradientManager
{
    public GradientObject Prefab;

    GradientObject[] optz;

    List<GradientObject> actives = new List<GradientObject>();

    public GradientManager(GradientObject prefab)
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

    public void Spawn(Vector3 scale, Vector3 pos, Color colorBot, Color colorTop)
    {
        GradientObject optzz = null;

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

        scale.x = 10;
        optzz.Height = scale.y;

        optzz.trans.localScale = scale;

        optzz.trans.position = pos;

        optzz.spriteRenderer.material.SetColor("_ColorT", colorTop);
        optzz.spriteRenderer.material.SetColor("_ColorB", colorBot);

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
