using UnityEngine;

public class Block : MonoBehaviour {
	public int Id;
	public int Row, Col;
	public string Type;

	/// <summary>
	/// Keeps the cell and type, tags the object with the type ("Brick", "Water", "Stone", "Tree")
	/// and shows tile id.
	/// </summary>
	public void Init (int id, int row, int col, string type) {
		Id = id;
		Row = row;
		Col = col;
		Type = type;
		gameObject.tag = type;
		GetComponent<SpriteRenderer> ().sprite = ManagerController.Instance.ImgsBlock [id];
	}
}
