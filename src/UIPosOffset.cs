/*
 * Pins a UI element to a screen edge on Awake. It assumes a canvas 300 units high and takes the
 * width from the screen aspect. Forced reapplies the placement.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIPosOffset : MonoBehaviour {

    public int xOffset;
    public int yOffset;

    public int LeftLimit = int.MinValue;
    public int RightLimit = int.MaxValue;

    void Awake(){

        float canvasHeight = 300f;
        float canvasWidth = canvasHeight * Screen.width / Screen.height;


        RectTransform rect = GetComponent<RectTransform>();

        Vector3 newPos = rect.anchoredPosition;

        // A negative offset measures in from the right or top edge, and a positive one from the
        // left or bottom. For a 1920×1080 screen with xOffset -20, x = 533.3 - 20 = 513.3.
        if (xOffset < 0){
            newPos.x = canvasWidth + xOffset;
        }

        if (xOffset > 0){
            newPos.x = -canvasWidth + xOffset;
        }

        if (yOffset < 0){
            newPos.y = canvasHeight + yOffset;
        }

        if (yOffset > 0){
            newPos.y = -canvasHeight + yOffset;
        }

        if (xOffset > 0){
            newPos.x = Mathf.Max(newPos.x, LeftLimit);
        }else{
            newPos.x = Mathf.Min(newPos.x, RightLimit);
        }

        rect.anchoredPosition = newPos;
    }

    public void Forced(){
        Awake();
    }
}
