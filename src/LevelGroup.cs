/*
 * Keeps a group's levels as one pool (allLevels) and as separate sub-pools (sepLevels), and fills
 * randomLevels by shuffling them. CleanUP drops inactive levels and empty sub-pools.
 * RandomizeStart shuffles each sub-pool and concatenates them in order, while RandomizeEverything
 * shuffles the whole pool into the existing randomLevels array.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LevelGroup : MonoBehaviour
{
    public Level[] levels;
    public Level[] randomLevels;
    public LevelMOD allLevels;
    public LevelMOD[] sepLevels;

    public void CleanUP()
    {
        allLevels.CleanUP();
        List<LevelMOD> kept = new List<LevelMOD>();
        for (int i =0; i< sepLevels.Length; ++i)
        {
            sepLevels[i].CleanUP();
            if (sepLevels[i].levels != null)
            {
                if (sepLevels[i].levels.Length > 0)
                {
                    kept.Add(sepLevels[i]);
                }
            }
        }
        // Sub-pools left with no active levels are dropped from sepLevels.
        sepLevels = kept.ToArray();
    }

    public Level[] RandomizeStart(int forbidden)
    {
        List<Level> levs = new List<Level>();

        if (sepLevels != null)
        {
            for (int i = 0; i < sepLevels.Length; ++i)
            {
                var group = sepLevels[i];
                sepLevels[i].Randomize(forbidden);
                for (int j = 0; j < group.levels.Length; ++j)
                {
                    levs.Add(group.levels[j]);
                }
            }
        }
        randomLevels = levs.ToArray();
        return randomLevels;
    }

    public Level[] RandomizeEverything(int forbidden)
    {
        allLevels.Randomize(forbidden);
        for (int i = 0; i < allLevels.levels.Length; ++i)
        {
            // Writes into the existing randomLevels array, which must already have at least
            // allLevels.levels.Length slots.
            randomLevels[i] = allLevels.levels[i];
        }
        return randomLevels;
    }

    [System.Serializable]
    public class LevelMOD
    {
        public Level[] levels;

        public void Randomize(int forbidden)
        {
            if (levels.Length > 1)
            {
                var len = levels.Length;
                // The whole shuffle repeats until the first level's UID differs from forbidden;
                // lists of 0 or 1 levels are left as they are.
                do
                {
                    for (int t = 0; t < len; t++)
                    {
                        // Fisher–Yates shuffle: integer Random.Range excludes its upper bound, so
                        // r runs from t to len − 1.
                        int r = Random.Range(t, len);
                        Level tmp = levels[t];
                        levels[t] = levels[r];
                        levels[r] = tmp;
                    }
                } while (levels[0].UID == forbidden);
            }
        }

        public void CleanUP()
        {
            List<Level> kept = new List<Level>();
            for (int i = 0; i < levels.Length; ++i)
            {
                // activeSelf checks only the level object's own flag, not its parents'.
                if (levels[i].gameObject.activeSelf)
                    kept.Add(levels[i]);
            }
            levels = kept.ToArray();
        }
    }
}
