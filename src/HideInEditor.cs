/*
 * Holds two serialised lists of UI texts and images and has no behaviour of its own.
 */
using UnityEngine;

public class HideInEditor : MonoBehaviour
{
    public UnityEngine.UI.Text[] texts;
    public UnityEngine.UI.Image[] images;
}
