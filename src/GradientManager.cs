/*
 * Pools background gradient bands cloned from one hidden template, reusing the first band whose
 * ALIVE flag is false and otherwise cloning under the template's parent. Spawn sizes a band to the
 * given height at a fixed width of 10, places it and sets the shader's top and bottom colors.
 * Offset scrolls every band, and each band hides itself once it drops below the play area, which
 * frees it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class GradientManager
{
    public GradientObject Prefab;

    GradientObject[] pool;

    List<GradientObject> actives = new List<GradientObject>();

    public GradientManager(GradientObject prefab)
    {
        Prefab = prefab;
        Prefab.Hide();
        prefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiding parks each band and clears ALIVE; the pool itself never shrinks.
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

    public void Spawn(Vector3 scale, Vector3 pos, Color colorBot, Color colorTop)
    {
        GradientObject inst = null;

        if (pool != null)
        {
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
            pool = actives.ToArray();
        }

        // The width is forced to 10 whatever the caller passes, and Height is kept so the band can
        // tell when it has fully left the screen.
        scale.x = 10;
        inst.Height = scale.y;

        inst.trans.localScale = scale;

        inst.trans.position = pos;

        // Renderer.material gives this renderer its own material instance, so each band keeps its
        // own colors.
        inst.spriteRenderer.material.SetColor("_ColorT", colorTop);
        inst.spriteRenderer.material.SetColor("_ColorB", colorBot);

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
