using UnityEngine;
using System.Collections;

public class back : MonoBehaviour {

	public static ArrayList backs;
	public static float distance;

	public Vector3 start, end;


	// Use this for initialization
	void Start () {
		gameObject.isStatic = true;

		if (backs == null) {
			backs = new ArrayList();
		}
		// Every instance adds itself to the shared list. distance is overwritten by whichever
		// instance starts last, so all backgrounds are expected to share one start-to-end length.
		backs.Add(this);
		end = transform.FindChild ("end").transform.position;
		start = transform.FindChild ("start").position;
		distance = (end - start).magnitude;
	}

	// Update is called once per frame
	void Update () {
	}
}
