/*
 * Tests the ranking scene and the database helpers against the MySQL table and the local ranking
 * server that Play.Start sets up. Each test resets the table with raw SQL, sets RankingManager's
 * static fields before loading the scene, then drives buttons and reads cell labels. Because those
 * fields and PlayerPrefs persist between tests, every test sets what it relies on first.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static Play;

public class RankingTests {
	/// <summary>
	/// xUnit builds a new instance per test, so this runs each time, but Play's started flag makes
	/// the later calls return at once.
	/// </summary>
	public RankingTests() { Start(); }

	/// <summary>
	/// Values follow the table's column order as the rows below use it: name, score, a device
	/// string, then a timestamp.
	/// </summary>
	const string Insert = "INSERT INTO MIKASA3D VALUES (@0, @1, @2, @3)";

	/// <summary>
	/// Joins a cell's number, name and score labels with spaces, so a filled cell reads like "1 bob
	/// 8" and an empty one "-- -- --".
	/// </summary>
	static string Row(int i) {
		Transform cell = Find("ScrollView01").transform.GetChild(i);
		return string.Join(" ", new[] { "RankNum", "RankName", "RankScore" }.Select(p => cell.FindChild(p).gameObject.GetComponent<UILabel>().text));
	}

	/// <summary>
	/// fromTop must be set before Load. The tests use true for arriving from the title and false
	/// for arriving after a game.
	/// </summary>
	static void Ranking(bool fromTop) {
		RankingManager.fromTop = fromTop;
		Load("ranking");
	}

	// Two rows of this week and a better one of ten days ago.
	static void Seed() {
		Sql("DELETE FROM MIKASA3D");
		// The highest score is dated ten days back, so it appears in the all-time list but not in
		// the weekly one.
		Sql(Insert, "old", 99, "x", DateTime.Now.AddDays(-10));
		Sql(Insert, "ann", 5, "a", DateTime.Now);
		Sql(Insert, "bob", 8, "b", DateTime.Now.AddDays(-2));
	}

	[Fact]
	public void WeeklyTopFiftyFillsTheCellsAndTheRestShowDashes() {
		Seed();
		Ranking(true);
		// Rows are ordered by score, highest first: bob's 8 comes before ann's 5.
		Assert.Equal(new[] { "1 bob 8", "2 ann 5", "-- -- --" }, new[] { Row(0), Row(1), Row(2) });
		// Index 49 is the fiftieth and last cell.
		Assert.Equal("-- -- --", Row(49));
	}

	[Fact]
	public void AllTimeTopFifty() {
		Seed();
		Ranking(true);
		Run("send RankingManager rankAllButton");
		Assert.Equal(new[] { "1 old 99", "2 bob 8", "3 ann 5", "-- -- --" }, new[] { Row(0), Row(1), Row(2), Row(3) });
	}

	[Fact]
	public void EmptyDatabaseFromTheTitleHidesTheEntryPartsAndShowsDashes() {
		Sql("DELETE FROM MIKASA3D");
		Ranking(true);
		Assert.Null(Find("InputField"));
		Assert.All(Enumerable.Range(0, 50), i => Assert.Equal("-- -- --", Row(i)));
	}

	[Fact]
	public void ServerErrorKeepsTheCellsHiddenBehindTheErrorBackground() {
		string pass = DataBaseAccesser.PASS;
		// A wrong password makes server requests fail. PASS is static, so the finally block
		// restores it for later tests.
		DataBaseAccesser.PASS = "wrong";
		try {
			Ranking(true);
			Assert.Null(Find("InputField"));
			Assert.True(Find("back2") != null && Find("Cell01") == null);
			Run("send RankingManager rankAllButton");
			Assert.True(Find("back2") != null && Find("Cell01") == null);
		} finally {
			DataBaseAccesser.PASS = pass;
		}
	}

	[Fact]
	public void AfterAGameTheScoreHighScoreAndNameAreShown() {
		Sql("DELETE FROM MIKASA3D");
		RankingManager.currentScore = 12;
		PlayerPrefs.SetInt("HighScore", 20);
		// An empty stored name is shown as "guest".
		PlayerPrefs.SetString("PlayerName", "");
		Ranking(false);
		Assert.Equal(new[] { "12", "20", "guest" }, new[] { Text("CurrentScore"), Text("HighScore"), Text("InputText") });
		PlayerPrefs.SetString("PlayerName", "ann");
		Ranking(false);
		Assert.Equal("ann", Text("InputText"));
		Assert.Equal("ann", Find("InputField").GetComponent<UIInput>().value);
	}

	[Fact]
	public void SubmitInsertsANewNameAndRefusesOneThatAnotherDeviceUses() {
		Sql("DELETE FROM MIKASA3D");
		// bob is held by a different device string, so the later submit of bob from this device is
		// refused.
		Sql(Insert, "bob", 50, "another device", DateTime.Now);
		RankingManager.currentScore = 30;
		Ranking(false);
		Run("type InputField ann", "send RankingManager submitButton");
		Assert.Equal("登録が完了しました。", Text("DialogText"));
		Assert.Equal("ann", PlayerPrefs.GetString("PlayerName"));
		// ann's 30 ranks below bob's 50.
		Assert.Equal("2 ann 30", Row(1));
		Run("send DialogManager closeButton", "type InputField bob", "send RankingManager submitButton");
		Assert.Equal("既に使用されている名前です。", Text("DialogText"));
		Assert.Equal("ann", PlayerPrefs.GetString("PlayerName"));
		Run("send RankingManager rankWeekButton");
		// The refused submit added no row: the week holds only bob and ann, so the third cell
		// shows dashes.
		Assert.Equal("-- -- --", Row(2));
	}

	[Fact]
	public void TopAndRetryButtonsLoadTheirScenes() {
		Ranking(true);
		Run("send RankingManager topButton");
		Assert.Equal("opening", Engine.scene);
		Ranking(true);
		Run("send RankingManager retryButton");
		Assert.Equal("main", Engine.scene);
	}

	[Fact]
	public void InterstitialAdsAreRegisteredAndShown() {
		string log = Output(() => {
			for (int i = 0; i < 10; i++) Ranking(true);
		});
		Assert.Contains("interstitial SPOT_ID registered", log);
		Assert.Contains("interstitial SPOT_ID shown", log);
	}

	[Fact]
	public void CellSizeManagerSizesTheGrid() {
		Ranking(true);
		// The third argument is the precision, in decimal places, used for the comparison.
		Assert.Equal(63, Find("Grid1").GetComponent<UIGrid>().cellHeight, 3);
	}

	[Fact]
	public void Http2dataSyncGivesRowsAnEmptyArrayOrNull() {
		Seed();
		// Each row comes back as its columns joined by commas. A query with no rows gives an empty
		// array, and a failing query gives null.
		Assert.Equal(new[] { "old,99", "bob,8" }, DataBaseAccesser.http2dataSync("SELECT name, score FROM MIKASA3D WHERE score > 5 ORDER BY score DESC"));
		Assert.Empty(DataBaseAccesser.http2dataSync("SELECT name FROM MIKASA3D WHERE score > 100"));
		Assert.Null(DataBaseAccesser.http2dataSync("SELECT nothing FROM nowhere"));
	}

	[Fact]
	public void SplitRecordSplitsAtCommas() {
		// A trailing comma yields an empty last field.
		Assert.Equal(new[] { "ann", "5", "" }, DataBaseAccesser.splitRecord("ann,5,"));
	}

	[Fact]
	public void IsFollowingAsksTheServer() {
		// "followed" is the name passed to RankingServer.Start in Play.Start.
		Assert.True(DataBaseAccesser.isFollowing("followed"));
		Assert.False(DataBaseAccesser.isFollowing("someone"));
	}

	[Fact]
	public void UniqueStringIsLettersAndDigits() {
		Assert.Matches("^[0-9A-Za-z]{300}$", DataBaseAccesser.getUniqueString(300));
	}

	[Fact]
	public void WorkerWorksUntilAskedToStop() {
		var worker = new RankingManager.Worker();
		var thread = new Thread(worker.DoWork);
		// Output keeps the worker's console writes out of the test log. The worker must still be
		// running after 50 ms and must finish within 5 s once asked to stop.
		Output(() => {
			thread.Start();
			Thread.Sleep(50);
			Assert.True(thread.IsAlive);
			worker.RequestStop();
			Assert.True(thread.Join(5000));
		});
	}
}
