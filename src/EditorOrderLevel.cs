/*
 * Empty component that is marked to run in edit mode and has no behaviour of its own.
 */
using UnityEngine;
[ExecuteInEditMode]
public class EditorOrderLevel : MonoBehaviour
{}
