/*
 * Shows a countdown as a draining ring, whole seconds as text, and an end marker that travels
 * around the ring. StartTimer arms it and IsFinish reports when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiTimer : MonoBehaviour {

    public Image timerEdge;
    public Text timerText;



    public void StartTimer(float startTime){
        cd = startTime;
        startCD = cd;
        Update();
    }

    public bool IsFinish(){
        return cd <= 0f;
    }

    float cd = 0f;
    float startCD = 0f;
    public RectTransform rectStart;
    public RectTransform rectEnd;

    int cur = -1;

    void Update(){
        if (cd > 0){
            if (Game.doTimer){
                // The unscaled frame time makes the count run in real time, whatever the game's time
                // scale.
                cd = Mathf.Max(0, cd - Time.unscaledDeltaTime);
            }
            timerEdge.fillAmount = cd / startCD;
            int amt = Mathf.FloorToInt(cd);
            if (cur != amt){
                timerText.text = Util.GetNumberString(amt);
                cur = amt;
            }
            float angle = Mathf.PI * 0.5f - Mathf.PI * 2 * (1f - cd / startCD);
            // The marker starts at the top and moves clockwise on a circle of radius 44.5 units.
            rectEnd.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * 44.5f;

        }
    }
    


}
