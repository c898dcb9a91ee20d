using UnityEngine;

public class OneUp : MonoBehaviour {
	private HUDText ht;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PushText(){
		// The HUDText is looked up on each push, so it must sit on this object.
		ht = GetComponent<HUDText>();
		ht.Add ("+1",Color.white, 0f);
	}
}
