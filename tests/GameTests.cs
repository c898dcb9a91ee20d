/*
 * Plays whole rounds on the scenes from example/ through commands in the console driver's syntax,
 * then checks the scripts' state. The constructor calls Start before each test. Round loads the
 * title, waits 6 seconds (180 frames at the fixed 1/30 s), sends playButton to the title's manager
 * and waits 3 more frames; the tests then find the hero in the running round. Statics such as
 * GUIManager.score, PlayerPrefs and Time are not reset between tests, so a test sets the values it
 * checks against, such as HighScore before a catch.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {
	public GameTests() { Start(); }

	// A round begins from the title's menu, as the program joins them.
	static void Round() {
		Load("opening");
		Run("wait 6", "send openingManager playButton", "wait 0.1");
	}

	static mainChara Player() { return Find("player").GetComponent<mainChara>(); }

	// Screen points, with the camera at its start: a wall left and right of the hero, the sky, and
	// the first giant's upper body.
	const string WallLeft = "touch 400 453", WallRight = "touch 700 453", Sky = "touch 125 564", Giant = "touch 998 472";

	/// <summary>
	/// The screen points are traced through ScreenPointToRay with the 1136 × 640 screen and a 60
	/// degree view from (0, 4, -20). WallLeft meets the wall face at z 4.5 near (-7.4, 9.9) and
	/// WallRight near (5.8, 9.9). Sky reaches that face near y 14.8, above the 12-high wall. Giant
	/// meets the first giant's front at z -0.5 near (15.1, 9.35), inside its body and outside the
	/// neck box.
	/// </summary>
	[Fact]
	public void TouchOnAWallFiresTheAnchorAndOnTheSkyNothing() {
		Round();
		AnchorManager anchor = Find("AnchorManager").GetComponent<AnchorManager>();
		// The sky ray misses every box, so neither the anchor nor a biss copy may appear.
		Run(Sky);
		Assert.False(anchor.isAnchored);
		Assert.Null(Find("biss(Clone)"));
		Run(WallLeft);
		Assert.True(anchor.isAnchored);
		Assert.True(anchor.GetComponent<LineRenderer>().enabled);
		Assert.True(BGMmanger.shot.isPlaying && BGMmanger.jet.isPlaying);
		Assert.True(Player().isReversed);
		Run("release");
		Assert.False(anchor.isAnchored);
		Assert.False(anchor.GetComponent<LineRenderer>().enabled);
		for (int i = 0; i < 6; i++) Run(WallRight, "release");
		Assert.False(Player().isReversed);
		Assert.Equal(5, Engine.Walk().Count(g => g.name == "biss(Clone)"));
	}

	[Fact]
	public void DragPullsTowardTheAnchorAndGravityBringsTheHeroBack() {
		Round();
		mainChara player = Player();
		Run(WallLeft, "drag 1000 453", "wait 0.5");
		Assert.True(player.transform.position.y > 1 && player.transform.position.x < 0);
		Assert.True(player.ps.emissionRate > 0 && BGMmanger.jet.pitch > 1);
		Assert.True(player.GetComponent<Animator>().parameters["isJumping"]);
		// The assertion is exact, so after 120 frames the hero's height must come out as 0
		// exactly, not merely close to it.
		Run("release", "wait 4");
		Assert.Equal(0, player.transform.position.y);
		Assert.True(player.GetComponent<Animator>().parameters["isFalling"]);
		Assert.False(player.GetComponent<Animator>().parameters["isJumping"]);
	}

	[Fact]
	public void BackgroundTilesRingAroundTheHero() {
		Round();
		// With the hero at x 45 the two tiles must end at 40 and 80, and moved back to 5 at 0 and
		// 40; the positions are sorted before comparing.
		Player().transform.position = new Vector3(45, 0, 0);
		Run("wait 0.2");
		Assert.Equal(new[] { 40f, 80f }, back.backs.Cast<back>().Select(b => b.transform.position.x).OrderBy(x => x));
		Player().transform.position = new Vector3(5, 0, 0);
		Run("wait 0.2");
		Assert.Equal(new[] { 0f, 40f }, back.backs.Cast<back>().Select(b => b.transform.position.x).OrderBy(x => x));
	}

	[Fact]
	public void CameraFollowsTheHeroAndTheLockedGiant() {
		Round();
		Transform cam = Find("Main Camera").transform;
		// Precision 1 compares to one decimal place. After 90 frames at follow speed 0.1, the
		// camera must be at x 5, then at 27.5, the midpoint of the hero at 40 and the locked giant
		// at 15.
		Player().transform.position = new Vector3(5, 0, 0);
		Run("wait 3");
		Assert.Equal(5, cam.position.x, 1);
		Player().transform.position = new Vector3(40, 0, 0);
		Run("wait 3");
		Assert.Equal((15 + 40) / 2f, cam.position.x, 1);
	}

	[Fact]
	public void ReachingTheNeckKillsTheGiantScoresAndLocksANewOne() {
		Round();
		kyojin first = Find("kyojin").GetComponent<kyojin>();
		// Touching the giant's body and dragging far left for 45 frames must carry the hero up to
		// the neck box at (16.5, 9).
		Run(Giant, "drag 100 472", "wait 1.5");
		Assert.True(first.isDead);
		Assert.Null(first.transform.FindChild("NeckPoint"));
		Assert.Equal(1, GUIManager.score);
		Assert.Equal("1", Text("Score"));
		Assert.Equal("+1", Find("HudText").GetComponent<HUDText>().text);
		Assert.NotNull(Find("defeat(Clone)"));
		Assert.True(Find("blade_l").GetComponent<TrailRenderer>().enabled);
		kyojin next = Player().lockedKyojin;
		Assert.EndsWith("(Clone)", next.gameObject.name);
		Assert.True(next.transform.position.x > 50);
		// The next giant's neck is expected at 1.4 × 0.99 = 1.386 in x scale, compared to three
		// decimal places.
		Assert.Equal(1.4f * 0.99f, next.neck.transform.localScale.x, 3);
	}

	[Fact]
	public void OddGiantRunsAtTheHero() {
		Round();
		// The odd prefab copied to x 40 must stand at 38.5 after 30 frames, 1.5 units a second
		// toward the hero, while the first giant stays at 15.
		GameObject odd = (GameObject)Object.Instantiate(Find("kyojinMaker").GetComponent<kyojinMaker>().oddObj, new Vector3(40, 5, 0), Quaternion.identity);
		Run("wait 1");
		Assert.Equal(38.5f, odd.transform.position.x, 1);
		Assert.Equal(15, Find("kyojin").transform.position.x);
	}

	[Fact]
	public void CaughtByAHandTheRoundEndsInTheRanking() {
		PlayerPrefs.SetInt("HighScore", 2);
		Round();
		GUIManager.score = 3;
		// Moved to (5, 5), the first giant's zones centre on x 0, 1 and 2. Strong_r's box (x -0.4
		// to 0.4, y 0 to 2) overlaps the hero's (x -0.5 to 0.5, y -1 to 1), which fires
		// OnTriggerEnter, and the hero must end at righthand's world point (0, 3).
		Find("kyojin").transform.position = new Vector3(5, 5, 0);
		Run("wait 1");
		mainChara player = Player();
		Assert.True(player.isCatched);
		Assert.Same(Find("kyojin").transform, player.transform.parent);
		Assert.Equal(Find("righthand").transform.position, player.transform.position);
		Assert.True(Camera.main.GetComponent<GrayscaleEffect>().enabled);
		Assert.False(BGMmanger.bgm.isPlaying || BGMmanger.jet.isPlaying);
		Assert.True(Camera.main.fieldOfView < 60);
		// By 3.3 seconds the blackout and the catched copy must exist. By 3.8 seconds the scene is
		// ranking, and the score 3, above the stored 2, is saved as the high score.
		Run("wait 2.3");
		Assert.NotNull(Find("blackout"));
		Assert.NotNull(Find("catched(Clone)"));
		Run("wait 0.5");
		Assert.Equal("ranking", Engine.scene);
		Assert.Equal(3, RankingManager.currentScore);
		Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
		Assert.True(openingManager.isBack);
	}

	[Fact]
	public void CaughtTheHeroIsNotGrabbedAgainByAnotherZone() {
		Round();
		// Moving righthand to Strong_m's offset puts the caught hero at world (1, 1). Its box (x
		// 0.5 to 1.5) then lies inside reach of Strong_m's box (x 0.6 to 1.4), so a second zone
		// overlaps it after the catch.
		Find("righthand").transform.localPosition = new Vector3(-4, -4, 0);
		Find("kyojin").transform.position = new Vector3(5, 5, 0);
		string log = Output(() => Run("wait 1"));
		Assert.True(Player().isCatched);
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(Find("righthand").transform.position, Player().transform.position);
	}

	[Fact]
	public void CaughtByTheMiddleZoneTheRoundAlwaysEnds() {
		for (int i = 0; i < 8; i++) {
			Round();
			// At x 4 the zones centre on -1, 0 and 1. Only Strong_m's box (x -0.4 to 0.4) overlaps
			// the hero's x -0.5 to 0.5, since the other two stop at -0.6 and 0.6. Each of the
			// eight rounds must reach ranking within 120 frames.
			Find("kyojin").transform.position = new Vector3(4, 5, 0);
			Run("wait 4");
			Assert.Equal("ranking", Engine.scene);
		}
	}

	[Fact]
	public void BackButtonKeepsTheHighScoreAndReturnsToTheTitle() {
		PlayerPrefs.SetInt("HighScore", 2);
		Round();
		GUIManager.score = 5;
		Run("send Score OnBackButtonClicked");
		Assert.Equal("opening", Engine.scene);
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void AfterTheBackButtonANewRoundLocksOnlyItsOwnGiants() {
		Round();
		Run("send Score OnBackButtonClicked");
		Round();
		// Load replaced the roots, so a giant left from the first round would not be found by
		// Walk.
		Run(Giant, "drag 100 472", "wait 1.5");
		Assert.Equal(1, GUIManager.score);
		Assert.Contains(Player().lockedKyojin.gameObject, Engine.Walk());
	}

	[Fact]
	public void FirstGiantKeepsItsRotation() {
		Round();
		Transform giant = Find("kyojin").transform;
		// Turned to 10 degrees, the first giant must be back at 270 within three frames.
		giant.rotation = Quaternion.Euler(0, 10, 0);
		Run("wait 0.1");
		Assert.Equal(270, giant.rotation.eulerAngles.y);
	}

	[Fact]
	public void BannerIsShownAndHiddenAndNotShownWhileAdsAreHidden() {
		// The ad calls print [ad] lines here, so the captured output shows whether a banner was
		// made, shown or hidden; AdHidden 100 must leave it without any.
		PlayerPrefs.SetInt("AdHidden", 100);
		Assert.DoesNotContain("[ad]", Output(() => Load("main")));
		PlayerPrefs.SetInt("AdHidden", 0);
		Assert.Matches(@"\[ad\] banner \d+ shown", Output(() => Load("main")));
		Assert.Matches(@"\[ad\] banner \d+ hidden", Output(imobManager.hideAd));
	}
}
