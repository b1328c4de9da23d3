/*
 * Editor tool that keeps a grid of obstacle clones under this object in step with its inspector
 * fields. Each Update compares every setting with a cached copy. On any change it deletes all
 * children, rebuilds the grid, then refreshes the cache, so it rebuilds only once per change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WallMaker : MonoBehaviour {
	public ObstacleObject Original;
	[Range(0,30)]
	public int col;
	[Range(0,30)]
	public int row;
	[Range(0f,2f)]
	public float colSpread;
	[Range(0f,2f)]
	public float rowSpread;
	[Range(0.05f, 1f)]
	public float scaleX;
	[Range(0.05f, 1f)]
	public float scaleY;
	public float rotation;
	public bool shift;

	private int _col;
	private int _row;
	private float _colSpread;
	private float _rowSpread;
	private float _scaleX;
	private float _scaleY;
	private bool _shift;
	private float _rotation;
	private int _shapeID;
	public void Update () {

		if (Application.isEditor) {
			int shapeID = Original == null ? -1 : (int)Original.MY_SHAPE;
			bool updated = false;

			Vector3 pos = transform.position;
			pos.z = 0;
			transform.position = pos;

			updated |= col != _col;
			updated |= row != _row;
			updated |= colSpread != _colSpread;
			updated |= rowSpread != _rowSpread;
			updated |= scaleX != _scaleX;
			updated |= scaleY != _scaleY;
			updated |= shift != _shift;
			updated |= shapeID != _shapeID;
			updated |= _rotation != rotation;

			if (updated){
				// Counting down keeps the child indices valid as each child is destroyed
				// immediately.
				for (int i = transform.childCount - 1; i >= 0; i--){
					DestroyImmediate(transform.GetChild(i).gameObject);
				}

				if (Original != null) {
					for (int r = 0; r < row; r++) {
						int _actualCol = col;
						if (shift) {
							// With shift on, odd rows gain one extra column, which staggers them.
							_actualCol += r % 2;
						}

						// Centres each row on this object: with 3 columns middle is -1, giving
						// offsets -1, 0 and 1 times colSpread; with 4 columns the offsets run from
						// -1.5 to 1.5.
						float middle = -(_actualCol - 1) * 0.5f;

						for (int c = 0; c < _actualCol; c++) {
							ObstacleObject temp = Instantiate (Original);
							temp.trans.SetParent (transform);
							
							Vector3 a = transform.position;
							Vector3 b = new Vector3 ((c + middle) * colSpread, r * rowSpread, 0);
							temp.trans.position = a + b;

							if (temp.MY_SHAPE == SHAPE.BOX) {
								// BOX clones get half the Y scale that other shapes get.
								temp.trans.localScale = new Vector3 (1f * scaleX, 0.5f * scaleY, 1);
							} else {
								temp.trans.localScale = new Vector3 (scaleX, scaleY, 1);
							}
							temp.trans.localEulerAngles = new Vector3(0f, 0f, rotation);
						}
					}
				}
				_col = col;
				_row = row;
				_colSpread = colSpread;
				_rowSpread = rowSpread;
				_scaleX = scaleX;
				_scaleY = scaleY;
				_shift = shift;
				_shapeID = shapeID;
				_rotation = rotation;
			}
		}
		
	}
}
