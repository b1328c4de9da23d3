/*
 * Deactivates its own GameObject as soon as it wakes, so it is hidden at load.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour {

	void Awake () {
        gameObject.SetActive(false);
	}
}
