using UnityEngine;

public class GUIManager : MonoBehaviour {
	private UILabel scoreObj;
	/// <summary>
	/// Static so other scripts can add points; reset to 0 whenever this scene starts.
	/// </summary>
	public static int score;

	// Use this for initialization
	void Start () {
		score = 0;
		scoreObj = GameObject.Find("Score").GetComponent<UILabel>();
		imobManager.showAd ();
	}
	
	// Update is called once per frame
	void Update () {
		scoreObj.text = "" + score;
	}

	void OnBackButtonClicked(){
		// A missing HighScore key reads as 0.
		if(score >= PlayerPrefs.GetInt("HighScore")){
			PlayerPrefs.SetInt("HighScore",score);
		}
		Application.LoadLevel ("opening");
	}
}
