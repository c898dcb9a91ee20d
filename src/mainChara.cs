/*
 * Moves the hero in the x–y plane under an anchor pull, gravity and linear drag, integrating
 * velocity and position every frame, holding y at or above its start height and z fixed. It also
 * keeps the two background tiles in back.backs ahead of the hero by removing the far tile and
 * spawning a new one. A "NeckPoint" trigger kills a giant. A "Strong_" trigger puts the hero in a
 * giant's hand, switches the music, empties the shared static lists, and hands Update over to a
 * timed zoom, blackout and ranking-scene load.
 */
using UnityEngine;

public class mainChara : MonoBehaviour {

	/// <summary>
	/// const_G scales gravity (times 1.65), const_R is the drag factor on velocity, and const_P
	/// scales the anchor pull; const_P also divides the particle emission rate, so it must not be
	/// zero.
	/// </summary>
	public float const_G;
	public float const_R;
	public float const_P;

	public Vector3 origin;
	public AnchorManager manager;
	public GameObject managerObj;
	Vector3 velocity;

	public GameObject backObj;

	public kyojin lockedKyojin;

	Animator anim;

	public bool isReversed;
	/// <summary>
	/// Time at which the blade trails switch off; Update treats values not above 1 as unset.
	/// </summary>
	public float trailTime;

	public bool isCatched;
	GameObject catchedByObj;

	public Vector3 ProjectorOrigin;
	public GameObject proj;
	public GameObject black;
	/// <summary>
	/// Time of the catch, which starts Update's catch timeline; values not above 1 count as unset.
	/// </summary>
	public float endedTime;

	public ParticleSystem ps;

	// Use this for initialization
	void Start () {
		print("asdfhawpoerghpowrpow");
		black = GameObject.Find("blackout");
		// The blackout is looked up before it is deactivated, because GameObject.Find does not
		// return inactive objects.
		black.SetActive(false);
		ProjectorOrigin = proj.transform.rotation.eulerAngles;
		origin = transform.position;
		print("asdfhawpoerghpowrpow");
		manager = managerObj.GetComponent<AnchorManager>();
		print("manage = " + manager);
		velocity = Vector3.zero;	
		anim = GetComponent<Animator>();
		isReversed = false;
		findObject(transform, "blade_l").GetComponent<TrailRenderer>().enabled = false;
		findObject(transform, "blade_r").GetComponent<TrailRenderer>().enabled = false;
		isCatched = false;
		ps.emissionRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (isCatched) {
			// Zoom eases from 60 toward 25: 0 s after the catch gives 25 + 35/1 = 60, and 1 s
			// gives 25 + 35/3 ≈ 36.7.
			Camera.main.fieldOfView = 25 + 35 / ((Time.time - endedTime) * 2 + 1);
			if (Time.time - endedTime > 3.1f && endedTime > 1) {
				black.SetActive(true);
			}
			// The scene change comes 0.4 s after the blackout.
			if (Time.time - endedTime > 3.5f && endedTime > 1) {
				if (GUIManager.score >= PlayerPrefs.GetInt("HighScore")) {
					PlayerPrefs.SetInt("HighScore", GUIManager.score);
				}
				openingManager.isBack = true;
				RankingManager.currentScore = GUIManager.score;
				Application.LoadLevel("ranking");
				// Zeroing endedTime fails the endedTime > 1 guard, so the load is not issued again
				// on later frames.
				endedTime = 0;
			}
			
			return;
		}
		
		if (trailTime < Time.time && trailTime > 1) {
			findObject(transform, "blade_l").GetComponent<TrailRenderer>().enabled = false;
			findObject(transform, "blade_r").GetComponent<TrailRenderer>().enabled = false;
			trailTime = 0;
		}
		
		// x is the smaller tile end. With distance 10 and ends 0 and 10, a hero at 6 is more than
		// 5 from x, so the tile ending at 0 is destroyed and a new one is placed 10 to the right
		// of the remaining tile.
		if (back.backs != null && back.backs.Count == 2) {
			float x = Mathf.Min(((back)back.backs[0]).end.x, ((back)back.backs[1]).end.x);
			if (Mathf.Abs(x - transform.position.x) > back.distance / 2) {
				back first = (back)back.backs[0];
				back second = (back)back.backs[1];
				if (((back)back.backs[0]).end.x > ((back)back.backs[1]).end.x) {
					first = (back)back.backs[1];
					second = (back)back.backs[0];
				}
				back current;
				Vector3 a;
				if (x < transform.position.x) {
					current = first;
					a = new Vector3(back.distance, 0, 0);
				} else {
					current = second;
					a = new Vector3(- back.distance, 0, 0);
				}
				back.backs.Remove(current);
				Destroy(current.gameObject);
				Instantiate(backObj, ((back)back.backs[0]).transform.position + a, Quaternion.identity);
			}
		}
		
		Vector3 centerF = Vector3.zero;
		
		if (manager.isAnchored) {
			// rate is the drag length in pixels over screen width. A 540 px drag on a 1080 px
			// screen gives 0.5, a jet pitch of 1.5, and a pull of 0.725 × const_P from anchorRoot
			// toward anchoredObject.
			Vector2 targetPoint = manager.tappedPoint - new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			float rate = targetPoint.magnitude / Screen.width;
			BGMmanger.jet.pitch = 3 * rate;
			centerF = 1.45f * const_P * (manager.anchoredObject.transform.position - manager.anchorRoot.transform.position).normalized * rate;
		}

		Vector3 G = new Vector3(0, -const_G * 1.65f, 0);
		
		Vector3 friction = -const_R * velocity;


		Vector3 f = centerF + G + friction;

		// With that pull the emission is 0.725 × 70 ≈ 50.75; with no anchor it is 0.
		ps.emissionRate = centerF.magnitude / const_P * 70;

		// Velocity is updated first and the new value moves the position in the same frame.
		velocity += f * Time.deltaTime;

		transform.position += velocity * Time.deltaTime;



		transform.position = new Vector3(transform.position.x,Mathf.Max(transform.position.y, origin.y),origin.z);


		transform.rotation = Quaternion.Euler(0, 90, 0);

		// The 0.01 margin keeps the hero standing at rest height from counting as jumping.
		anim.SetBool("isJumping", transform.position.y > origin.y + 0.01f);
		anim.SetBool("isFalling", !manager.isAnchored);

		// Facing flips between yaw 90 and 270, and the projector turns by 180 degrees from its
		// stored start rotation.
		if (isReversed) {
			proj.transform.rotation = Quaternion.Euler(ProjectorOrigin + new Vector3(0, 180, 0));
			transform.rotation = Quaternion.Euler(0, 270, 0);
		}
		else {
			proj.transform.rotation = Quaternion.Euler(ProjectorOrigin);
			transform.rotation = Quaternion.Euler(0, 90, 0);
		}
	}

	void OnTriggerEnter(Collider other) {
		print(other.gameObject.name);
		if (other.gameObject.name.Equals("NeckPoint")) {
			kyojin.getKyojinFromNeck(other.gameObject).GetComponent<kyojin>().death();
			anim.SetTrigger ("Attack_1");
		}

		// Only colliders whose names start with "Strong_" grab the hero, once; a dead giant is ignored.
		if (other.gameObject.name.StartsWith ("Strong_") && !isCatched) {
			kyojin k = kyojin.getKyojinFromNeck (other.gameObject).GetComponent<kyojin> ();
			if (k.isDead)
				return;
			if (other.gameObject.name.Equals ("Strong_r")) {
				k.anim.SetTrigger ("Right");
				catchedByObj = k.findObject (k.transform, "righthand");
			}
			if (other.gameObject.name.Equals ("Strong_l")) {
				k.anim.SetTrigger ("Left");
				catchedByObj = k.findObject (k.transform, "lefthand");
			}
			// For "Strong_m" either hand is chosen at random.
			if (other.gameObject.name.Equals ("Strong_m")) {
				if (Random.value > 0.5f) {
					k.anim.SetTrigger ("Left");
					catchedByObj = k.findObject (k.transform, "lefthand");
				} else {
					k.anim.SetTrigger ("Right");
					catchedByObj = k.findObject (k.transform, "righthand");
				}
			}
			// Setting isCatched makes later Update calls run only the catch branch. Setting
			// back.backs to null stops tile recycling, because Update checks it for null.
			ps.emissionRate = 0;
			k.isCatching = true;
			isCatched = true;
			transform.parent = catchedByObj.transform.parent;
			transform.rotation = Quaternion.Euler(352, 5, 100);
			transform.position = catchedByObj.transform.position;
			anim.SetTrigger("Catch");
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
			BGMmanger.jet.Stop();
			BGMmanger.stopBGM();
			BGMmanger.playCatched();
			endedTime = Time.time;
			back.backs.Clear();
			back.backs = null;
			kyojin.kyojins.Clear();
			kyojin.originScale = 0.0f;
			kyojin.originHeight = 0.0f;
		}
	}

	/// <summary>
	/// Depth-first search that checks t itself first and then each child in order. It returns the
	/// first object named name, or null when none matches.
	/// </summary>
	public GameObject findObject(Transform t, string name) {
		if (t.gameObject.name.Equals(name)) {
			return t.gameObject;
		}
		for (int i = 0; i < t.childCount; i++) {
			GameObject obj = findObject(t.GetChild(i), name);
			if (obj != null) {
				return obj;
			}
		}
		return null;
	}

}
