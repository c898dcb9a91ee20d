using UnityEngine;

public class kyojinPreventRotating : MonoBehaviour {

	Quaternion quaternion ;

	// Use this for initialization
	void Start () {
		// Records the rotation of the object named kyojin and reapplies it every frame, so that
		// object never turns.
		quaternion = GameObject.Find("kyojin").transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject.Find ("kyojin").transform.rotation = quaternion;
	}
}
