using UnityEngine;

public class CellSizeManager : MonoBehaviour {
	private UIGrid grid;
	private UISprite sprite;
	// Use this for initialization
	void Start () {
		grid = GameObject.Find ("Grid1").GetComponent<UIGrid> ();
		sprite = GameObject.Find ("cell1").GetComponent<UISprite> ();
		// Rows get 5% spacing: a 100-pixel cell gives a 105 cell height.
		grid.cellHeight = sprite.height * 1.05f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
