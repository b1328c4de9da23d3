/*
 * Runs in the editor and rebuilds its children as a downward stack of copies of Original whenever
 * the layer count, the template's shape or any layer dimension changes. Each layer is wider than
 * the one above it. The underscore fields hold the values used by the last rebuild, so frames with
 * no change do nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LayerMaker : MonoBehaviour
{
    [Range(0,50)]
    public int Layers;

    public ObstacleObject Original;
    public float layerHeight;
    public float layerWidth;
    public float layerSpread;

    private int _Layers;
    private int _shapeID;
    private float _layerHeight;
    private float _layerWidth;
    private float _layerSpread;

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            var shapeid = Original == null ? -1 : (int)Original.MY_SHAPE;
            bool changed = false;
            var position = this.transform.position;
            // The object is pinned to z = 0 on every editor frame.
            position.z = 0;
            this.transform.position = position;

            changed |= Layers != _Layers;
            changed |= shapeid != _shapeID;
            changed |= layerHeight != _layerHeight;
            changed |= layerWidth != _layerWidth;
            changed |= layerSpread != _layerSpread;

            if (changed)
            {
                // Children are destroyed from the last index down, because each DestroyImmediate
                // removes one child and shifts the later indices.
                for (int i = transform.childCount - 1; i >= 0; --i)
                    DestroyImmediate(transform.GetChild(i).gameObject);
                if (Original != null)
                {
                    int start = 0;
                    // A MINUS layer's length is proportional to i, so index 0 would have zero
                    // length and is skipped.
                    if (Original.MY_SHAPE == SHAPE.MINUS)
                        start = 1;

                    for (int i= start; i< Layers; ++i)
                    {
                        var newOb = Instantiate(Original);
                        newOb.trans.SetParent(this.transform);
                        // Layer i sits i × (layerHeight + layerSpread) below the origin; with
                        // height 0.5 and spread 0.25, layers land at 0, −0.75 and −1.5.
                        newOb.trans.localPosition = new Vector3(0, -i * (layerHeight + layerSpread), 0);
                        if (newOb.MY_SHAPE == SHAPE.MINUS)
                        {
                            // MINUS copies are lengthened through collider and sprite size rather
                            // than scale, then turned 90°. At height 0.5, layer 2 gets a length of
                            // (2 + 1) × 2 = 6.
                            newOb.cc2D.size = new Vector2(1F, ((layerHeight*4) + 1F) * i);
                            newOb.spriteRenderer.size = new Vector2(1F, ((layerHeight * 4) + 1F)* i);
                            newOb.trans.localScale = Vector2.one * layerWidth *0.5F;
                            newOb.trans.localEulerAngles = new Vector3(0, 0, 90);
                        }
                        else
                        {
                            // Other shapes start from a layerHeight square and widen by layerWidth
                            // per layer.
                            newOb.trans.localScale = new Vector3(layerHeight+(layerWidth*i), layerHeight, 1);
                            newOb.trans.localEulerAngles = new Vector3(0, 0, 0);
                        }
                                
                    }
                }
                // Cached only after the rebuild, so the next frame compares against what was
                // actually built.
                _shapeID = shapeid;
                _Layers = Layers;
                _layerHeight = layerHeight;
                _layerSpread = layerSpread;
                _layerWidth = layerWidth;
            }
        }
    }
}
