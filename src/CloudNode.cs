/*
 * One puff of a Cloud, re-scattered by Randomize from its grid slot using its owner's jitter and
 * scale settings and its row's colour.
 */
using UnityEngine;

public class CloudNode : MonoBehaviour {
    public SpriteRenderer sr;
    public Transform t;
    public Cloud owner;

    [HideInInspector]
    public Vector3 OriginalPos;
    [HideInInspector]
    public int Row;
       
    public void Randomize() {
        Vector3 RandomPos = OriginalPos;
        // Jitter is added before scaling, so scaleX and scaleY stretch both the grid spacing and
        // the jitter.
        RandomPos.x += Random.Range(-owner.posOffset, owner.posOffset); 
        RandomPos.y += Random.Range(-owner.posOffset, owner.posOffset);
        RandomPos.x *= owner.scaleX;
        RandomPos.y *= owner.scaleY;

        Vector3 RandomScale = Vector3.one;
        // The range runs from min to min plus max, so the defaults give 0.5 to 1.0.
        RandomScale.x = Random.Range(owner.scaleXmin, owner.scaleXmin + owner.scaleXmax);
        RandomScale.y = Random.Range(owner.scaleYmin, owner.scaleYmin + owner.scaleYmax);

        Vector3 RandomEulerAngles = Vector3.one;
        RandomEulerAngles.z = Random.Range(0f, 360f);

        t.localPosition = RandomPos;
        t.localScale = RandomScale;
        t.localEulerAngles = RandomEulerAngles;
        // Relies on owner.colors having been filled by Cloud.Init and Randomize, with Row within
        // its length.
        sr.color = owner.colors[Row];
    }
}
