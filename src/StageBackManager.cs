/*
 * Pools background shapes cloned from one prefab. Spawn revives the first dead shape or clones a
 * new one, Offset scrolls every shape, and Reset hides them all. The pool array mirrors actives
 * and is rebuilt only when the pool grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageBackManager {
    public StageBackObject Prefab;

    List<StageBackObject> actives = new List<StageBackObject>();
    public StageBackManager(StageBackObject prefab){
        Prefab = prefab;
        Prefab.Hide();
        // The prefab stays as a hidden, inactive template, so clones are switched active again
        // when they are created.
        prefab.gameObject.SetActive(false);
    }
    StageBackObject[] pool = null;
    public void Reset(){
        if (pool != null){
            for (int i = 0; i < pool.Length; i++){
                pool[i].Hide();
            }
        }
    }
    public void Spawn(Vector3 scale, Vector3 pos, Color color){

        StageBackObject temp = null;
        if (pool != null){
            for (int i = 0; i < pool.Length && temp == null; i++){
                if (!pool[i].ALIVE){
                    temp = pool[i];
                }
            }
        }
        if (temp == null){
            temp = Object.Instantiate(Prefab);
            temp.trans.SetParent(Prefab.trans.parent);
            temp.trans.localScale = Prefab.trans.localScale;
            temp.gameObject.SetActive(true);

            actives.Add(temp);
            pool = actives.ToArray();
        }

        // Stored so that Offset can hide the shape only after it has dropped this far below the
        // lower bound.
        temp.Height = scale.y;

        
        temp.trans.localScale = scale;
        temp.trans.position = pos;
        temp.spriteRenderer.color = color;

        temp.ALIVE = true;

    }

    public void Offset(Vector2 amt){
        if (pool != null){
            for (int i = 0; i < pool.Length; i++){
                pool[i].Offset(amt);
            }
        }
    }

}
