/*
 * Arranges targetRoot's children in a grid, with columnCount columns along x, rowCount rows along
 * z and stacked layers along y; each child's local position is startPosition plus its cell times
 * offset. With executeInEditModeFlag set, Update, which also runs in the editor, lays them out
 * again whenever a setting or the child count differs from what the last SortPosition stored.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSetPosition : MonoBehaviour {
	public Transform targetRoot;

	public Vector3 startPosition = Vector3.zero;
	public Vector3 offset = new Vector3(10,0,10);
	private Vector3 oldOffset = Vector3.zero;
	public int columnCount = 5;
	public int rowCount = 5;

	private int oldcolumnCount;

	private Vector3 oldStartPosition = Vector3.zero;

	private int oldRowCount = 5;
	public bool executeInEditModeFlag = false;

	public int oldChildCount = 0;

	void Reset(){
		targetRoot = this.transform;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (executeInEditModeFlag && CheckNeedSortPosition ()) {
			SortPosition ();
		}
	}

	public bool CheckNeedSortPosition(){
		if (targetRoot == null) {
			return false;
		}
		if (startPosition != oldStartPosition || offset != oldOffset || columnCount != oldcolumnCount || rowCount != oldRowCount || oldChildCount != targetRoot.childCount) {
			return true;
		}
		return false;
	} 

	[ContextMenu("SortPosition")]
	public void SortPosition(){
		oldStartPosition = startPosition;
		oldOffset = offset;
		Vector3 tempPosition = Vector3.zero;
		oldChildCount = targetRoot.childCount;
		oldcolumnCount = columnCount;
		oldRowCount = rowCount;
		for (int i = 0; i < targetRoot.childCount; i++) {
			// Example with 5 columns and 5 rows: child 27 is column 2, layer 27/25 = 1 and row
			// (27%25)/5 = 0. Both counts must be above zero.
			tempPosition = new Vector3(offset.x * (i % columnCount),offset.y * ( i / (rowCount * columnCount) ),offset.z * (i % (rowCount * columnCount) / columnCount) ) + startPosition;
			targetRoot.GetChild(i).localPosition = tempPosition;
		}
	}
}
