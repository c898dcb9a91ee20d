/*
 * Pins an anchor where a click or tap ray hits an object named with "wall" or "kyojin", and draws
 * a line from anchorRoot to it each frame while the button is held. Releasing the button, or the
 * player's isCatched flag, drops the anchor. onTouch replaces the anchor, turns the player toward
 * it, marks the spot through BissManager and plays sounds through BGMmanger.
 */
using UnityEngine;

public class AnchorManager : MonoBehaviour {

	public bool isAnchored;
	public GameObject anchoredObject;
	private LineRenderer line;
	public GameObject anchorRoot;
	public Vector2 tappedPoint;
	private mainChara player;


	// Use this for initialization
	void Start () {
		isAnchored = false;
		line = GetComponent<LineRenderer> ();
		anchorRoot = GameObject.Find ("AnchorRoot");
		player = GameObject.Find ("player").GetComponent<mainChara> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Being caught overrides all input: the anchor is dropped and no touch is handled this
		// frame.
		if (player.isCatched) {
			isAnchored = false;
			line.enabled = false;
			return;
		}

		if (Input.GetMouseButtonUp(0)) {
			isAnchored = false;
			line.enabled = false;
			BGMmanger.jet.Stop();
		}
		if (Input.GetMouseButtonDown (0)) {
			print ("touch");
			onTouch(Input.mousePosition);
		}
		if (isAnchored) {
			line.SetPosition(0, anchorRoot.transform.position);
			line.SetPosition(1, anchoredObject.transform.position);
		}
	}

	public void onTouch(Vector2 screenPoint) {
		if (player.isCatched) {
						return;
				}
		Ray ray = Camera.main.ScreenPointToRay(screenPoint);
		RaycastHit hit;
		if (Physics.Raycast(ray.origin,ray.direction, out hit, Mathf.Infinity)) {
			if (hit.collider.gameObject.name.StartsWith ("wall") ||
			    hit.collider.gameObject.name.StartsWith("kyojin")) {
				// Only one anchor exists at a time; a released anchor stays in the scene until the
				// next hit destroys it here.
				if (anchoredObject != null) {
					Destroy(anchoredObject);
				}
				player.isReversed = hit.point.x < player.transform.position.x;
				tappedPoint = screenPoint;
				anchoredObject = new GameObject();
				anchoredObject.name = "anchor";
				anchoredObject.transform.position = hit.point;
				anchoredObject.transform.parent = hit.collider.gameObject.transform;
				isAnchored = true;
				line.enabled = true;
				BissManager.addBiss(hit.point + new Vector3(0,0,-0.05f));
				BGMmanger.shot.Play();
				BGMmanger.jet.Play();
			}
		}
	}
}
