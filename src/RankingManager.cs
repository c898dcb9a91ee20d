/*
 * Runs the ranking scene. Start may show an interstitial ad, clones one template cell into a
 * 50-row scroll list and loads the weekly top 50. It then either hides the score-entry controls
 * when the static fromTop flag is set, or fills them with the last score, the high score and the
 * stored name. The week and all-time buttons fill the same 50 cells from a server query.
 * submitButton checks the name, stores it locally, inserts the score and reloads the weekly list.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System;

public class RankingManager : MonoBehaviour {
	private GameObject scrollObj;
	private GameObject cell;
	private GameObject grid;
	private float cellSize;
	ArrayList hideParts;
	ArrayList rankingCells;
	GameObject back_error;

	/// <summary>
	/// Static, so these values outlive scene loads; Start reads fromTop and clears it, and
	/// currentScore is both shown and submitted.
	/// </summary>
	public static bool fromTop;
	public static int currentScore;

	public static int rankingViewMode;
	public static int MODE_WEEK = 1;
	public static int MODE_ALL = 2;


	// Use this for initialization
	void Start () {
		// setting for ads
		IMobileSdkAdsUnityPlugin.register("PUBLISHER_ID", "MEDIA_ID", "SPOT_ID");
		IMobileSdkAdsUnityPlugin.start ("SPOT_ID");
		// Random.Range with int bounds returns 0, 1 or 2, so the interstitial shows on two of
		// three scene entries.
		if ( UnityEngine.Random.Range(0,3)!=1 ) {
			IMobileSdkAdsUnityPlugin.show ("SPOT_ID");
			print ("interstitial shown");
		}

		// initialize CELL
		// scroll view
		rankingCells = new ArrayList();
		cell = GameObject.Find("Cell01");
		cellSize = cell.GetComponent<UISprite>().height;
		scrollObj = GameObject.Find("ScrollView01");
		// Puts the first row's center 20 units below the top of the background: with a background
		// 960 high and cells 100 high, y = 480 - 20 - 50 = 410.
		scrollObj.transform.localPosition = new Vector3(
			0,
			GameObject.Find("BackGround").GetComponent<UISprite>().height / 2 - 20 - cellSize/ 2,
			0
		);
		scrollObj.GetComponent<UIGrid>().cellHeight = cellSize;

		float x = cell.transform.localPosition.x;
		float y = cell.transform.localPosition.y;
		float z = cell.transform.localPosition.z;

		rankingCells.Add(cell);
		print (GameObject.Find("BackGround").GetComponent<UISprite>().height / 2 - 20 - cellSize / 2);
		// The template is row 1 and 49 clones make 50 rows, the count the queries fetch and the
		// fill loops expect; each clone sits one cell height lower and is labelled i + 2.
		for (int i = 0; i < 49; i++) {
			y = y - cellSize;
			GameObject cellObj = (GameObject)Instantiate(cell);
			cellObj.transform.parent = scrollObj.transform;
			cellObj.transform.localPosition = new Vector3(x ,y, z);
			GameObject rankNumObj = cellObj.transform.FindChild("RankNum").gameObject;
			rankNumObj.GetComponent<UILabel>().text = "" + (i + 2);
			rankingCells.Add(cellObj);
		}

		back_error = GameObject.Find ("back2");
		// back_error must be found first, because rankWeekButton toggles it.
		rankWeekButton ();

		// initialize PART
		hideParts = new ArrayList();
		hideParts.Add (GameObject.Find ("scoreView"));
		hideParts.Add (GameObject.Find ("name_input"));
		hideParts.Add (GameObject.Find ("InputField"));
		hideParts.Add (GameObject.Find ("Submit_button"));
		hideParts.Add (GameObject.Find ("Retry_button"));

		// Entering with fromTop hides the entry controls and clears the flag, so the next entry
		// shows them unless the flag is set again.
		if(fromTop){
			foreach (GameObject aPart in hideParts) {
				aPart.SetActive (false);
			}
			fromTop = false;
		}else{
			GameObject currentScoreObj = GameObject.Find ("scoreView").transform.FindChild ("CurrentScore").gameObject;
			currentScoreObj.GetComponent<UILabel> ().text = ""+ currentScore;

			GameObject highScoreObj = GameObject.Find ("scoreView").transform.FindChild ("HighScore").gameObject;
			highScoreObj.GetComponent<UILabel> ().text = "" + PlayerPrefs.GetInt ("HighScore");

			// Without a stored name, both the input value and its visible label fall back to
			// "guest".
			if (PlayerPrefs.GetString ("PlayerName") != "") {
				GameObject.Find ("InputField").GetComponent<UIInput> ().value = "" + PlayerPrefs.GetString ("PlayerName");
				GameObject.Find ("InputField").transform.FindChild ("InputText").GetComponent<UILabel> ().text = "" + PlayerPrefs.GetString ("PlayerName");
			} else {
				GameObject.Find ("InputField").GetComponent<UIInput> ().value = "guest";
				GameObject.Find ("InputField").transform.FindChild ("InputText").GetComponent<UILabel> ().text = "guest";

			}

		}

		imobManager.showAd ();
	}

	// Update is called once per frame
	void Update () {
		System.Random rnd = new System.Random ();
		// Next(700) yields 0 to 699, so each frame has a 1 in 700 chance; at 60 frames per second
		// that averages one interstitial about every 12 seconds.
		int value = rnd.Next (700);

		if (value == 99) {
			IMobileSdkAdsUnityPlugin.show ("SPOT_ID");
			print ("interstitial shown");
		}
	}

	void topButton(){
		Application.LoadLevel ("opening");
	}

	void retryButton(){
		Application.LoadLevel ("main");
	}

	/// <summary>
	/// Doubles backslashes and single quotes so the value can sit inside a quoted literal: O'Neil
	/// becomes O''Neil, and null passes through.
	/// </summary>
	private static string escapeSql(string value){
		if (value == null) {
			return value;
		}
		return value.Replace ("\\", "\\\\").Replace ("'", "''");
	}

	void submitButton(){
		// The name is taken from the visible InputText label, not from the UIInput value.
		string name = GameObject.Find ("InputText").GetComponent<UILabel>().text;
		int score = currentScore;
		string id = SystemInfo.deviceUniqueIdentifier;

		// if name is not guest, check duplication
		if (!name.Equals("guest")) {
			string [] nameResult = DataBaseAccesser.http2dataSync (
				"SELECT id FROM `MIKASA3D` WHERE name = '" + escapeSql (name) + "'"
			);
			if (nameResult != null) {
				foreach (string resultID in nameResult) {
					if (resultID != id) {
						DialogManager.Instance.ShowSubmitDialog ("既に使用されている名前です。", null);
						return;
					}
				}
			}
		}

		// set localdata
		PlayerPrefs.SetString ("PlayerName", name);

		// The timestamp comes from the device's local clock, in the same yyyy/MM/dd layout that
		// rankWeekButton compares against.
		string [] result = DataBaseAccesser.http2dataSync (
			"INSERT INTO `melvolor_ranking`.`MIKASA3D` (`name`, `score`, `id`, `date`) VALUES "+
			"('" + escapeSql (name) + "', '" + score + "', '" + escapeSql (id) + "', '" + DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss") + "')"
		);
		// A null result from the insert selects the failure message; either way, the weekly list
		// is reloaded next.
		DialogManager.Instance.ShowSubmitDialog (result != null ? "登録が完了しました。" : "登録に失敗しました。", null);

		rankWeekButton ();
	}

	void setAllCells(bool isActive){
		foreach (GameObject aCell in rankingCells) {
			aCell.SetActive (isActive);
		}
	}

	void rankWeekButton(){
		int counter = 0;

		System.DateTime currentTime = System.DateTime.Now;
		// The cutoff is seven days back, formatted to the day only, so the time of day is dropped
		// from the comparison.
		currentTime = currentTime.AddDays (-7);
		print (currentTime.ToString ("yyyy/MM/dd HH:mm:ss"));
		// Cells are hidden and the error backdrop is shown before the request; a null result
		// returns early and leaves them that way.
		setAllCells (false);
		back_error.SetActive (true);
		string [] result = DataBaseAccesser.http2dataSync (
			"SELECT * FROM MIKASA3D WHERE date > '"+currentTime.ToString ("yyyy/MM/dd")+"' ORDER BY score desc LIMIT 50"
		);
		if (result == null) return;
		print ("qwerty" + string.Join ("<BR>", result));
		setAllCells (true);
		back_error.SetActive (false);
		// Each row is split on commas, with field 0 as the name and field 1 as the score. The rank
		// is the row's position, so equal scores get different ranks.
		foreach(string cellData in result){
			string [] cellArray = cellData.Split (',');
			(rankingCells[counter] as GameObject).transform.FindChild("RankNum").GetComponent<UILabel>().text = "" + (counter + 1);
			(rankingCells[counter] as GameObject).transform.FindChild("RankName").GetComponent<UILabel>().text = "" + cellArray[0];
			(rankingCells[counter] as GameObject).transform.FindChild("RankScore").GetComponent<UILabel>().text = "" + cellArray[1];
			counter++;
		}
		// Leftover cells show "--": with 12 rows returned, cells 12 to 49 are blanked.
		for(;counter < 50; counter++) {
			(rankingCells[counter] as GameObject).transform.FindChild("RankNum").GetComponent<UILabel>().text = "--";
			(rankingCells[counter] as GameObject).transform.FindChild("RankName").GetComponent<UILabel>().text = "--";
			(rankingCells[counter] as GameObject).transform.FindChild("RankScore").GetComponent<UILabel>().text = "--";
		}

	}

	/// <summary>
	/// Works like rankWeekButton but has no date filter; the cutoff it computes is only printed.
	/// </summary>
	void rankAllButton(){
		int counter = 0;

		System.DateTime currentTime = System.DateTime.Now;
		currentTime = currentTime.AddDays (-7);
		print (currentTime.ToString ("yyyy/MM/dd HH:mm:ss"));
		setAllCells (false);
		back_error.SetActive (true);
		string [] result = DataBaseAccesser.http2dataSync (
			"SELECT * FROM MIKASA3D ORDER BY score desc LIMIT 50"
		);
		if (result == null) return;
		setAllCells (true);
		back_error.SetActive (false);
		foreach(string cellData in result){
			string [] cellArray = cellData.Split (',');
			(rankingCells[counter] as GameObject).transform.FindChild("RankNum").GetComponent<UILabel>().text = "" + (counter + 1);
			(rankingCells[counter] as GameObject).transform.FindChild("RankName").GetComponent<UILabel>().text = "" + cellArray[0];
			(rankingCells[counter] as GameObject).transform.FindChild("RankScore").GetComponent<UILabel>().text = "" + cellArray[1];
			counter++;
		}
		for(;counter < 50; counter++) {
			(rankingCells[counter] as GameObject).transform.FindChild("RankNum").GetComponent<UILabel>().text = "--";
			(rankingCells[counter] as GameObject).transform.FindChild("RankName").GetComponent<UILabel>().text = "--";
			(rankingCells[counter] as GameObject).transform.FindChild("RankScore").GetComponent<UILabel>().text = "--";
		}
		
	}

	public class Worker {
		public void DoWork(){
			while(!_shouldStop){
				Console.WriteLine("worker thread: working...");
			}
			Console.WriteLine("worker thread: terminating gracefully.");
		}
		public void RequestStop(){
			_shouldStop = true;
		}
		// Volatile is used as hint to the compiler that this data 
		// member will be accessed by multiple threads. 
		private volatile bool _shouldStop;
	}
}
