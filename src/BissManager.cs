/*
 * Spawns the biss prefab at given points and keeps only the five newest; Start must run before
 * addBiss, because it fills the static prefab and list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BissManager : MonoBehaviour {

	public GameObject biss;
	private static GameObject myBiss;

	private static ArrayList  bisses;

	// Use this for initialization
	void Start () {
		myBiss = biss;
		bisses = new ArrayList ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void addBiss(Vector3 point) {
		bisses.Add(GameObject.Instantiate (myBiss, point, Quaternion.Euler(270,0,0)));
		// A sixth spawn removes and destroys the oldest one, at index 0.
		if (bisses.Count > 5) {
			GameObject b = ((GameObject)bisses [0]);
			bisses.Remove(b);
			Destroy(b);
		}
	}
}
