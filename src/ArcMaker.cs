/*
 * Runs in the editor on every Update and rebuilds a ring of copies of an obstacle prefab whenever
 * an inspector setting or the prefab's shape changes. The underscore fields hold the settings from
 * the last build, so comparing them with the public ones detects an edit. On a change, all
 * children are destroyed and new copies are placed around the holder at spread-degree steps,
 * scaled, optionally turned to face out, and set up as walls or obstacles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ArcMaker : MonoBehaviour {
    public ObstacleObject Original;

    [Range(1,100)] public int amount;
    [Range(1, 170)] public int spread;
    [Range(0, 4)] public float fromCenter;
    [Range(0.05f, 1.0f)] public float scale;
    public bool faceOut;
    [Range(0, 360)] public int faceOutRotation;
    public bool IsWall;

    private int _amount;
    private int _spread;
    private float _fromCenter;
    private float _scale;
    private bool _faceOut;
    private int _faceOutRotation;
    private bool _iswall;

    /// <summary>
    /// Starts at -2, which differs from the -1 used for a missing prefab, so the first Update
    /// rebuilds even when every other setting is still at its default.
    /// </summary>
    private int lastShapeID = -2;
    public void Update() {
        if (Application.isEditor) {
            var pos = transform.position;
            pos.z = 0;
            transform.position = pos;

            int shapeID = (Original == null) ? -1 : (int)Original.MY_SHAPE;
            bool regen = false;
            regen |= amount != _amount;
            regen |= spread != _spread;
            regen |= fromCenter != _fromCenter;
            regen |= scale != _scale;
            regen |= shapeID != lastShapeID;
            regen |= faceOut != _faceOut;
            regen |= faceOutRotation != _faceOutRotation;
            regen |= IsWall != _iswall;

            if(regen) {
                // Goes in reverse so that destroying a child doesn't shift the indices still to be
                // visited.
                for (int i = transform.childCount - 1; i >= 0; --i) {
                    DestroyImmediate(transform.GetChild(i).gameObject);
                }

                if(Original != null) {
                    float deg = 0f;
                    var iters = amount;
                    // With no radius every copy would sit on the centre, so only one is made.
                    if(fromCenter <= 0.0001f) { iters = 1; }
                    for (int i = 0; i < iters; ++i) {
                        var inst = Instantiate(Original);
                        inst.trans.SetParent(transform);

                        var p0 = transform.position;
                        // Unit vector at deg: with spread 90 the copies sit at 0, 90, 180 and 270
                        // degrees.
                        var p1 = new Vector3(Mathf.Cos(deg * Mathf.Deg2Rad), Mathf.Sin(deg * Mathf.Deg2Rad), 0f);
                        inst.trans.position = p0 + p1 * fromCenter;
                        if(Original.MY_SHAPE == SHAPE.BOX) {
                            inst.trans.localScale = new Vector3(1, 0.3f, 1) * scale;
                        } else {
                            inst.trans.localScale = Vector3.one * scale;
                        }
                        if (faceOut) {
                            // Subtracting 90 turns each copy's local up axis to point away from
                            // the centre, and faceOutRotation adds a further twist.
                            inst.trans.localEulerAngles = new Vector3(0, 0, deg - 90 + faceOutRotation);
                        }

                        var obs = inst.GetComponent<ObstacleObject>();
                        if(obs != null) {
                            if (IsWall) {
                                obs.InitWall();
                            } else {
                                obs.InitObstacle();
                            }
                        }

                        deg += spread;
                        // Stops once the ring closes so that no copy overlaps the first: with
                        // spread 90 and amount 10, only four are made.
                        if(deg >= 359.9999f) { break; }
                    }
                }

                // Stores the settings just built so that later Updates rebuild only after a new
                // edit.
                _amount = amount;
                _spread = spread;
                _fromCenter = fromCenter;
                _scale = scale;
                _faceOut = faceOut;
                _faceOutRotation = faceOutRotation;
                _iswall = IsWall;
                lastShapeID = shapeID;
            }
        }
    }
}
