/*
 * Start keeps the prefabs and the player in statics, so the static addNewKyojin, called from
 * kyojin.death, can spawn replacements.
 */
using UnityEngine;

public class kyojinMaker : MonoBehaviour {

	public GameObject kyojinObj;
	public GameObject oddObj;
	private static GameObject myKyojin;
	private static GameObject myOdd;
	public static mainChara player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("player").GetComponent<mainChara> ();
		myKyojin = kyojinObj;
		myOdd = oddObj;
	}
	
	// Update is called once per frame
	void Update () {
	}


	public static void addNewKyojin(){
		// r runs from 0.5 to 1.5 and scales both height and size: r = 1.2 gives y of 1.2 ×
		// originHeight. x lands back.distance plus up to 10 ahead of the player, and one spawn in
		// six is odd.
		float r = Random.value + 0.5f;
		GameObject aKyojin = (GameObject)GameObject.Instantiate (
			(Random.Range(0,6) == 0)?myOdd:myKyojin, new Vector3(player.transform.position.x + back.distance + Random.value*10, r * (kyojin.originHeight), player.origin.z), Quaternion.Euler (new Vector3 (0, 270, 0) ));
		aKyojin.transform.localScale = new Vector3 (r, r, r) * kyojin.originScale;

		lockNewTitan ();
	}

	/// <summary>
	/// Locks the kyojin nearest the player along x; on equal distance, the earlier one stays.
	/// </summary>
	public static void lockNewTitan(){
		player.lockedKyojin = null;
		foreach (kyojin k in kyojin.kyojins) {
			if (player.lockedKyojin == null) {
				player.lockedKyojin = k;
			} else {
				if (Mathf.Abs(player.lockedKyojin.transform.position.x - player.transform.position.x) > Mathf.Abs(player.transform.position.x - k.transform.position.x)) {
					player.lockedKyojin = k;
				}
			}
		}
	}
}
