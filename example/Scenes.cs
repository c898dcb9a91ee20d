// The three scenes, built as the editor's scene files would load them: the objects, names, children,
// components and field values that the scripts look up, prefabs for what they instantiate (kept out
// of the scene) and blank placeholders for the art. Positions are world units in `main` and UI
// pixels in the other two.
using UnityEngine;

static class Scenes {
	/// <summary>
	/// Engine.Load calls this with an empty root list. A name it does not know returns false, so
	/// Load can put the old roots back. Each known name returns true once its objects exist.
	/// </summary>
	public static bool Build(string name) {
		if (name == "opening") Opening();
		else if (name == "main") MainScene();
		else if (name == "ranking") Ranking();
		else return false;
		return true;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.roots, and assigning a parent moves it
	/// into that parent's children. localPosition is set afterwards, so x, y and z are offsets from
	/// the parent: O("end", tile, 20) on a tile at x 40 ends at world x 60.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static UILabel Label(string name, GameObject parent, float x, float y, string text = "") {
		UILabel label = O(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The collider is a box of width, height and depth centred on the object's position, so
	/// Box(O("wall", tile, 0, 6, 5), 40, 12, 1) spans y 0 to 12 and z 4.5 to 5.5.
	/// </summary>
	static GameObject Box(GameObject g, float width, float height, float depth) {
		g.AddComponent<Collider>().size = new Vector3(width, height, depth);
		return g;
	}

	/// <summary>
	/// Taking a root object out of Engine.roots hides it from Walk, Find, All and Frame, so its
	/// scripts never start, while Instantiate can still copy it into the scene. Every prefab here
	/// is made at the root, where Remove finds it.
	/// </summary>
	static GameObject Prefab(GameObject g) {
		Engine.roots.Remove(g);
		return g;
	}

	static void Opening() {
		openingManager manager = O("openingManager").AddComponent<openingManager>();
		O("BGM").AddComponent<AudioSource>();
		O("opening_title", null, 0, 150);
		// -250 + 100 * i puts opening_1 to opening_4 at x -150, -50, 50 and 150; the eight end
		// pieces below run from -350 to 350 the same way.
		for (int i = 1; i <= 4; i++) O("opening_" + i, null, -250 + 100 * i, 40);
		for (int i = 1; i <= 8; i++) O("opening_end_" + i, null, -450 + 100 * i, -40);
		O("menu_back").AddComponent<UISprite>();
		O("menu_play", null, 0, -100);
		O("menu_tutorial", null, 0, -180);
		O("menu_ranking", null, 0, -260);
		manager.highScore = Label("HighScore", null, 100, 250).gameObject;
		O("bestever", null, -100, 250);
		for (int i = 1; i <= 4; i++) O("lec_" + i);
		O("next_button", null, 400, -250);
	}

	// The hero stands at the origin on the z = 0 plane; the camera looks along +z from behind.
	static void MainScene() {
		GameObject player = Box(O("player"), 1, 2, 1);
		mainChara chara = player.AddComponent<mainChara>();
		player.AddComponent<Animator>();
		O("blade_l", player).AddComponent<TrailRenderer>();
		O("blade_r", player).AddComponent<TrailRenderer>();
		O("AnchorRoot", player, 0, 0.5f);
		chara.const_G = 10;
		chara.const_R = 1.5f;
		chara.const_P = 100;
		// proj sits 5 above the hero and is turned 90 degrees about x; the turn stays on proj
		// alone, since Transform here does not pass rotation to children.
		chara.proj = O("proj", player, 0, 5);
		chara.proj.transform.rotation = Quaternion.Euler(90, 0, 0);
		chara.ps = O("particle", player).AddComponent<ParticleSystem>();
		chara.managerObj = O("AnchorManager");
		chara.managerObj.AddComponent<AnchorManager>();
		// The line starts disabled; the first test expects it enabled while the anchor holds and
		// disabled again after release.
		chara.managerObj.AddComponent<LineRenderer>().enabled = false;

		GameObject sounds = O("BGMmanger");
		BGMmanger bgm = sounds.AddComponent<BGMmanger>();
		// The BGM starts playing at build time. Sound likewise plays each sound's source before
		// making it a prefab, so every copy made by Instantiate starts with isPlaying true and
		// time 0.
		sounds.AddComponent<AudioSource>().Play();
		bgm.defeat = Sound("defeat");
		bgm.dead = Sound("dead");
		bgm.catched = Sound("catched");
		O("shot").AddComponent<AudioSource>();
		O("jet").AddComponent<AudioSource>();

		O("blackout");
		Label("Score", null, -500, 280, "0").gameObject.AddComponent<GUIManager>();
		GameObject hud = O("HudText", null, 0, 200);
		hud.AddComponent<OneUp>();
		hud.AddComponent<HUDText>();
		GameObject cam = O("Main Camera", null, 0, 4, -20);
		cam.AddComponent<Camera>();
		cam.AddComponent<camera>().FollowSpeed = 0.1f;
		cam.AddComponent<GrayscaleEffect>();

		// Tile(0) is built twice: the first becomes the prefab backObj, and the second, with
		// Tile(40), gives the two live tiles at x 0 and 40.
		chara.backObj = Prefab(Tile(0));
		Tile(0);
		Tile(40);
		// The scene's first giant stands live at x 15; the two prefab giants below are built at x
		// 0 and enter the scene only through Instantiate.
		Giant("kyojin", 15, false);
		kyojinMaker maker = O("kyojinMaker").AddComponent<kyojinMaker>();
		maker.kyojinObj = Prefab(Giant("kyojin", 0, false));
		maker.oddObj = Prefab(Giant("kyojin_odd", 0, true));
		O("BissManager").AddComponent<BissManager>().biss = Prefab(O("biss"));
		O("kyojinPreventRotating").AddComponent<kyojinPreventRotating>();
	}

	static GameObject Sound(string name) {
		GameObject g = O(name);
		g.AddComponent<AudioSource>().Play();
		return Prefab(g);
	}

	// A background tile 40 wide, its wall 12 high behind the hero.
	static GameObject Tile(float x) {
		// start and end mark the tile's edges at x - 20 and x + 20.
		GameObject tile = O("back", null, x);
		tile.AddComponent<back>();
		O("start", tile, -20);
		O("end", tile, 20);
		Box(O("wall", tile, 0, 6, 5), 40, 12, 1);
		return tile;
	}

	// A giant 10 high standing on y = 0 and facing -x: the back of its neck at the top, the grabbing zones
	// at its feet in front of it.
	static GameObject Giant(string name, float x, bool odd) {
		// Centred at y 5 with a 10-high box, the giant spans y 0 to 10 and x - 2 to x + 2. The 270
		// degree turn is only stored, so child offsets are world offsets. The neck box centres on
		// (x + 1.5, 9), and the three zones on x - 5, x - 4 and x - 3 at y 1, spanning y 0 to 2.
		// The hands sit 2 higher.
		GameObject g = Box(O(name, null, x, 5), 4, 10, 1);
		g.transform.rotation = Quaternion.Euler(0, 270, 0);
		kyojin k = g.AddComponent<kyojin>();
		k.isOdd = odd;
		k.particle = Prefab(O("blood"));
		// Only the odd giant starts in the state hashed from Base Layer.Run; the others hold state
		// 0.
		g.AddComponent<Animator>().state = odd ? Animator.StringToHash("Base Layer.Run") : 0;
		Box(O("NeckPoint", g, 1.5f, 4), 1, 1, 1);
		Box(O("Strong_r", g, -5, -4), 0.8f, 2, 1);
		Box(O("Strong_m", g, -4, -4), 0.8f, 2, 1);
		Box(O("Strong_l", g, -3, -4), 0.8f, 2, 1);
		O("righthand", g, -5, -2);
		O("lefthand", g, -3, -2);
		return g;
	}

	static void Ranking() {
		O("RankingManager").AddComponent<RankingManager>();
		O("BackGround").AddComponent<UISprite>().height = 1000;
		GameObject scroll = O("ScrollView01");
		scroll.AddComponent<UIGrid>();
		GameObject cell = O("Cell01", scroll);
		cell.AddComponent<UISprite>().height = 60;
		Label("RankNum", cell, -200, 0);
		Label("RankName", cell, 0, 0);
		Label("RankScore", cell, 200, 0);
		O("back2");
		GameObject view = O("scoreView", null, 0, 400);
		Label("CurrentScore", view, -100, 0);
		Label("HighScore", view, 100, 0);
		O("name_input", null, -250, -420);
		GameObject field = O("InputField", null, 0, -420);
		// The input's label is its own child InputText, so text set by the type command shows
		// there through the UIInput value setter.
		field.AddComponent<UIInput>().label = Label("InputText", field, 0, 0);
		O("Submit_button", null, 250, -420);
		O("Retry_button", null, 250, -480);
		DialogManager dialogs = O("DialogManager").AddComponent<DialogManager>();
		dialogs.dialog = O("Dialog");
		// The dialog text is a child of Dialog, so it is active in the hierarchy only while Dialog
		// is.
		dialogs.label = Label("DialogText", dialogs.dialog, 0, 0);
		GameObject grid = O("Grid1", null, 0, -550);
		grid.AddComponent<UIGrid>();
		grid.AddComponent<CellSizeManager>();
		O("cell1", grid).AddComponent<UISprite>().height = 60;
	}
}
