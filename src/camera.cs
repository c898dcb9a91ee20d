/*
 * Follows the player at the starting offset, eased toward the target each frame, and shakes for
 * half a second after createNoise.
 */
using UnityEngine;

public class camera : MonoBehaviour {
	private Vector3 fromPlayer;
	private mainChara player;
	public float FollowSpeed;
	float noise_time;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("player").GetComponent<mainChara>();
		fromPlayer = this.transform.position - player.transform.position;

		GetComponent<Camera>().fieldOfView = 60f;
		this.GetComponent<GrayscaleEffect> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// プレイヤーとのカメラ位置をとる
		Vector3 targetPos = player.transform.position + fromPlayer;
		float mid = (player.lockedKyojin.transform.position.x + player.transform.position.x) / 2;
		// x never passes the midpoint between the player and the locked kyojin, and y never drops
		// below the player's origin height plus the offset.
		targetPos = new Vector3 (Mathf.Min(targetPos.x, mid), Mathf.Max(player.transform.position.y, player.origin.y + fromPlayer.y), targetPos.z);
		transform.position = (targetPos - transform.position) * FollowSpeed + transform.position;

		if (Time.time < noise_time) {
			// rate climbs from 0 to 1 over the 0.5 s, so at 0.25 s each axis jitters within ±0.5,
			// and the shake ends at full strength.
			float rate = 1 - (noise_time - Time.time) / 0.5f;
			transform.position += makeRandom () * rate * 1f * Vector3.up + makeRandom () * rate * 1f * Vector3.right;
		}
	}

	public void createNoise(){
		noise_time = Time.time + 0.5f;
	}

	private float makeRandom(){
		return Random.value * 2f - 1f;
	}
}
