/*
 * Copies the scene's audio sources and three prefabs into static fields, so static calls from
 * other scripts can play sounds and spawn effects. stopBGM stops the music and records the time;
 * Update then spawns the catched prefab once, 2.5 seconds later.
 */
using UnityEngine;

public class BGMmanger : MonoBehaviour {
	public static AudioSource shot;
	public static AudioSource jet;
	public static AudioSource bgm;
	public GameObject defeat;
	public GameObject dead;
	public GameObject catched;
	public static GameObject myDefeat;
	public static GameObject myDead;
	public static GameObject myCatched;
	private static float bgmtime;

	// Use this for initialization
	void Start () {
		shot = GameObject.Find ("shot").GetComponent<AudioSource> ();	
		jet = GameObject.Find ("jet").GetComponent<AudioSource> ();	
		bgm = GetComponent<AudioSource> ();
		myDead = dead;
		myDefeat = defeat;
		myCatched = catched;
	}
	
	// Update is called once per frame
	void Update () {
		// bgmtime above 1 means stopBGM ran after the first second; resetting it to 0 stops this
		// from firing again.
		if (Time.time - bgmtime > 2.5f && bgmtime > 1f) {
			bgmtime = 0f;
			Instantiate(myCatched);

		}

	}

	public static void stopBGM() {
		bgmtime = Time.time;
		bgm.Stop ();
	}
	public static void playDefeated() {
		Instantiate (myDefeat);
	}
	public static void playDead() {
		Instantiate (myDead);
	}
	public static void playCatched() {
	}
}
