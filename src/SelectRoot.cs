/*
 * Marks an object so that clicking one of its children in the Scene view selects this object.
 */
using UnityEngine;

[SelectionBase]
public class SelectRoot : MonoBehaviour
{
}
