/*
 * Runs the title scene on a timeline read from the music's playback time: title pieces appear one
 * by one, the menu backdrop fades in, and then the menu buttons and high-score labels appear and
 * an ad is shown. Button handlers load the game or ranking scene, or page through the tutorial
 * objects. When the static isBack flag is set, the title object is dropped and the timeline is
 * shortened. Start fills the object lists that Update and the handlers index, so it must run
 * first.
 */
using UnityEngine;
using System.Collections;

public class openingManager : MonoBehaviour {
	/// <summary>
	/// Start sets this one second ahead; Update plays the music once after that time and zeroes it.
	/// </summary>
	float startedTime;
	/// <summary>
	/// mainChara sets this after a game ends; nothing here clears it.
	/// </summary>
	public static bool isBack = false;
	AudioSource bgm;

	ArrayList titles;
	ArrayList menus;
	ArrayList topstrings;
	ArrayList tutorials;

	/// <summary>
	/// Times are seconds of bgm.time. menu_start and menu_content_start are set to -1 once their
	/// step is done, which later checks read as finished.
	/// </summary>
	float start = 1.2f;
	float interval = 0.03f;
	float interval_end = 0.03f;
	float end = 3f;
	float menu_start = 3.2f;
	float menu_content_start = 4f;
	/// <summary>
	/// Tutorial page now shown, from 1 to 4.
	/// </summary>
	int tutorialNum = 1;
	float showtime = -1f;

	public GameObject highScore;
	public UILabel highScoreObj;

	bool showAdd;
	
	void playButton() {
		showAdd = true;
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Keeps only the menu backdrop (menus[0]) and shows every tutorial object, including
	/// next_button.
	/// </summary>
	void tutorialButton() {
		foreach (GameObject g in menus) {
			g.SetActive(false);
		}
		((GameObject)menus[0]).SetActive(true);
		foreach (GameObject g in topstrings) {
			g.SetActive(false);
		}
		foreach (GameObject g in tutorials) {
			g.SetActive(true);
		}
	}

	void rankingButton() {
		showAdd = true;
		RankingManager.fromTop = true;
		Application.LoadLevel("ranking");
	}

	/// <summary>
	/// Each press hides the current page. Page 4 also hides next_button, restores the menu and top
	/// labels, and resets to page 1.
	/// </summary>
	void tutorialNextButton() {
		if (tutorialNum == 1) {
			((GameObject)tutorials[0]).SetActive(false);
			tutorialNum++;
		}
		else if (tutorialNum == 2) {
			((GameObject)tutorials[1]).SetActive(false);
			tutorialNum++;
		}
		else if (tutorialNum == 3) {
			((GameObject)tutorials[2]).SetActive(false);
			tutorialNum++;
		}
		else if (tutorialNum == 4) {
			((GameObject)tutorials[3]).SetActive(false);
			((GameObject)tutorials[4]).SetActive(false);
			tutorialNum = 1;
			foreach (GameObject g in menus) {
				g.SetActive(true);
			}
			foreach (GameObject g in topstrings) {
				g.SetActive(true);
			}
		}
	}

	// Use this for initialization
	void Start () {
		showAdd = true;
		startedTime = Time.time + 1f;
		bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
		titles = new ArrayList();
		titles.Add(GameObject.Find("opening_title"));
		titles.Add(GameObject.Find("opening_1"));
		titles.Add(GameObject.Find("opening_2"));
		titles.Add(GameObject.Find("opening_3"));
		titles.Add(GameObject.Find("opening_4"));
		titles.Add(GameObject.Find("opening_end_1"));
		titles.Add(GameObject.Find("opening_end_2"));
		titles.Add(GameObject.Find("opening_end_3"));
		titles.Add(GameObject.Find("opening_end_4"));
		titles.Add(GameObject.Find("opening_end_5"));
		titles.Add(GameObject.Find("opening_end_6"));
		titles.Add(GameObject.Find("opening_end_7"));
		titles.Add(GameObject.Find("opening_end_8"));

		menus = new ArrayList();
		menus.Add(GameObject.Find("menu_back"));
		menus.Add(GameObject.Find("menu_play"));
		menus.Add(GameObject.Find("menu_tutorial"));
		menus.Add(GameObject.Find("menu_ranking"));

		topstrings = new ArrayList();
		topstrings.Add(GameObject.Find("HighScore"));
		topstrings.Add(GameObject.Find("bestever"));

		tutorials = new ArrayList();
		tutorials.Add(GameObject.Find("lec_1"));
		tutorials.Add(GameObject.Find("lec_2"));
		tutorials.Add(GameObject.Find("lec_3"));
		tutorials.Add(GameObject.Find("lec_4"));		
		tutorials.Add(GameObject.Find("next_button"));


		// On return, end = 1.2 + 0.03 × 4 = 1.32, so the second title group follows the first at
		// once, and the menu starts at 2 s instead of 3.2 s.
		if (isBack) {
			GameObject.Destroy(GameObject.Find("opening_title"));
			end = start + interval * 4;
			menu_start = 2f;
			menu_content_start = 2.4f;
		}

		// Every object is found before being hidden, since GameObject.Find cannot see inactive
		// objects.
		foreach (GameObject g in titles) {
			g.SetActive(false);
		}
		foreach (GameObject g in menus) {
			g.SetActive(false);
		}
		foreach (GameObject g in topstrings) {
			g.SetActive(false);
		}
		foreach (GameObject g in tutorials) {
			g.SetActive(false);
		}

		highScoreObj = highScore.GetComponent<UILabel>();
		// Clears the tile and giant lists so a new game scene starts without those of the last one.
		back.backs = null;
		kyojin.kyojins = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > startedTime && startedTime > 0.5) {
			startedTime = 0;
			bgm.Play ();
		}

		UpdateOpening();
		// PlayerPrefs gives 0 when no high score has been stored.
		highScoreObj.text = "" + PlayerPrefs.GetInt("HighScore");
	}

	void UpdateOpening() {
		// Runs once: it activates every menu object except one whose name contains "back", which
		// is already shown, and shows the ad only when showAdd is set.
		if (bgm.time > menu_content_start && menu_content_start > 0) {
			menu_content_start = -1;
			foreach (GameObject g in menus) {
				if (!g.name.Contains("back")) {
					g.SetActive(true);
				}
			}
			foreach (GameObject g in topstrings) {
				g.SetActive(true);
			}
			if (showAdd) {
				print("show ad");
				imobManager.showAd();
				showAdd = false;
			}
		}
		else if (bgm.time > menu_start && menu_start > 0) {
			// Alpha reaches 1 a third of a second after menu_start; 0.1 s in gives 0.3. After that
			// the title objects are destroyed and the list is nulled.
			float a = (bgm.time - menu_start) * 3;
			((GameObject)menus[0]).SetActive(true);
			if (a <= 1) {
				((GameObject)menus[0]).GetComponent<UISprite>().color = new Color(1, 1, 1, a);
			}
			else {
				((GameObject)menus[0]).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
				menu_start = -1;
				foreach (GameObject g in titles) {
					GameObject.Destroy(g);
				}
				titles = null;
			}
		}

		// This return keeps the code below from indexing titles once it has been nulled.
		if (menu_start < 0 || menu_content_start < 0) {
			return;
		}

		// titles[0] is the object destroyed in Start when returning, so it is skipped then.
		if (bgm.time > 1f && !isBack) {
			((GameObject)titles[0]).SetActive(true);
		}
		// With the default values titles[1..4] appear at 1.23, 1.26, 1.29 and 1.32 s, and
		// titles[5..12] appear from 3.03 s to 3.24 s.
		if (bgm.time > start + interval) {
			((GameObject)titles[1]).SetActive(true);
		}
		if (bgm.time > start + interval * 2) {
			((GameObject)titles[2]).SetActive(true);
		}
		if (bgm.time > start + interval * 3) {
			((GameObject)titles[3]).SetActive(true);
		}
		if (bgm.time > start + interval * 4) {
			((GameObject)titles[4]).SetActive(true);
		}
		if (bgm.time > end + interval) {
			((GameObject)titles[5]).SetActive(true);
		}
		if (bgm.time > end + interval * 2) {
			((GameObject)titles[6]).SetActive(true);
		}
		if (bgm.time > end + interval * 3) {
			((GameObject)titles[7]).SetActive(true);
		}
		if (bgm.time > end + interval * 4) {
			((GameObject)titles[8]).SetActive(true);
		}
		if (bgm.time > end + interval * 5) {
			((GameObject)titles[9]).SetActive(true);
		}
		if (bgm.time > end + interval * 6) {
			((GameObject)titles[10]).SetActive(true);
		}
		if (bgm.time > end + interval * 7) {
			((GameObject)titles[11]).SetActive(true);
		}
		if (bgm.time > end + interval * 8) {
			((GameObject)titles[12]).SetActive(true);
		}
	}
}
