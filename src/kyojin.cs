/*
 * Each instance joins the shared kyojins list, becomes the player's lock target if none is set,
 * and enlarges its neck by a score-based factor. Every frame, a living one is pinned to its spawn
 * height and the player's z plane. Odd ones run left and may dive, and catching ones turn toward a
 * fixed angle. death() plays the effects, removes the instance from the list, spawns a replacement
 * through kyojinMaker and adds a point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class kyojin : MonoBehaviour {

	public mainChara player;
	public GameObject neck;
	public bool isDead;
	public static ArrayList kyojins;
	public static float originHeight;
	public static float originScale;
	public Animator anim;
	static int RunState = Animator.StringToHash ("Base Layer.Run");
	public GameObject particle;
	private static GameObject myParticle;
	public bool isOdd;
	public bool isCatching;
	private Vector3 origin;
	float deadTime;


	// Use this for initialization
	void Start () {
		origin = transform.position;
		player = GameObject.Find ("player").GetComponent<mainChara> ();
		if (myParticle == null) {
			myParticle = particle;
		}
		if (kyojins == null) {
			kyojins = new ArrayList();
		}
		kyojins.Add (this);
		// These statics are overwritten while below their thresholds, so they settle on the first
		// instance spawned at height 1 or above and at scale 0.1 or above.
		if (originHeight < 1) {
			originHeight = transform.position.y;
		}
		if (originScale < 0.1) {
			originScale = transform.localScale.x;
		}

		if (player.lockedKyojin == null) {
			player.lockedKyojin = this;
		}

		neck = findObject (transform, "NeckPoint");
		anim = GetComponent<Animator> ();
		isDead = false;

		deadTime = 0;

		// The neck grows 1.4 times and shrinks 1% per point: score 0 gives 1.4, score 50 gives 0.7
		// and score 100 gives 0.
		float lescale = 1 - 0.01f * GUIManager.score;
		Vector3 neckScale = new Vector3 (neck.transform.localScale.x * 1.4f * lescale, neck.transform.localScale.y * 1.4f * lescale, neck.transform.localScale.z * 1.4f * lescale);
		neck.transform.localScale = neckScale;
	}
		
	/// <summary>
	/// Depth-first search that returns the first match, t itself included, or null.
	/// </summary>
	public GameObject findObject(Transform t, string name){
		if (t.gameObject.name.Equals (name)) {
			return t.gameObject;
		}
		for (int i = 0; i < t.childCount; i++) {
			GameObject res = findObject (t.GetChild (i), name);
			if (res != null) {
				return res;
			}
		}
		return null;
	}


	// Update is called once per frame
	void Update () {
		// Plays the dead sound once, about 2 s after death; the check on deadTime above 1 skips
		// the unset 0.
		if (Time.time - deadTime > 2 && deadTime > 1) {
			deadTime = 0;
			BGMmanger.playDead ();
		}
		if (!isDead) {
			transform.position = new Vector3 (transform.position.x, origin.y, transform.position.z);
			if (isOdd) {
				if (anim.GetCurrentAnimatorStateInfo (0).nameHash == RunState) {
					// Speed is 1.5 times the scale per second, so bigger ones run faster; the dive
					// chance is about 1% per running frame.
					transform.position += new Vector3 (-1.5f * transform.localScale.x * Time.deltaTime, 0, 0);
					if (Random.value > 0.99f) {
						anim.SetTrigger ("Dive");
					}
				}
			}
			transform.position = new Vector3 (transform.position.x, transform.position.y, player.origin.z);
			neck.transform.position = new Vector3 (neck.transform.position.x, neck.transform.position.y, player.origin.z);
			if (isCatching){
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 224, 0)), 0.3f);
			}
		}
	}

	public void death(){
		// A kill is ignored while the player is caught.
		if (player.isCatched) {
			return;
		}
		anim.SetTrigger ("Death");
		// Removed before addNewKyojin, so lockNewTitan cannot lock onto this dying one.
		kyojins.Remove (this);
		GameObject particleObj = (GameObject)GameObject.Instantiate (myParticle, neck.transform.position, Quaternion.identity);
		particleObj.transform.parent = transform;
		Destroy (neck);
		isDead = true;
		kyojinMaker.addNewKyojin ();

		Camera.main.GetComponent<camera> ().createNoise ();

		player.findObject (player.transform, "blade_l").GetComponent<TrailRenderer> ().enabled = true;
		player.findObject (player.transform, "blade_r").GetComponent<TrailRenderer> ().enabled = true;
		player.trailTime = Time.time + 2;
		BGMmanger.playDefeated ();
		deadTime = Time.time;
		GUIManager.score++;
		OneUp upText = GameObject.Find ("HudText").GetComponent<OneUp> ();
		upText.PushText ();
	}


	/// <summary>
	/// Climbs from the neck's parent, not from the neck itself, until a name starts with "kyojin".
	/// </summary>
	public static GameObject getKyojinFromNeck(GameObject neck){
		do {
			neck = neck.transform.parent.gameObject;
		} while(!neck.name.StartsWith("kyojin"));
		return neck;
	}

}
