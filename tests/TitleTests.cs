/*
 * Tests the opening scene. Title sets openingManager.isBack before loading and then runs six
 * seconds of game time, so the title sequence has finished and the menu is showing. Each test then
 * sends button messages and checks which objects exist or which scene is loaded.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class TitleTests {
	public TitleTests() { Start(); }

	static void Title(bool back) {
		openingManager.isBack = back;
		Load("opening");
		Run("wait 6");
	}

	[Fact]
	public void TitleSequenceEndsWithTheMenuTheHighScoreAndOneBanner() {
		PlayerPrefs.SetInt("HighScore", 7);
		string log = Output(() => {
			openingManager.isBack = false;
			Load("opening");
			Run("wait 3");
			Assert.NotNull(Find("opening_title"));
			Run("wait 3");
		});
		Assert.Null(Find("opening_title"));
		Assert.NotNull(Find("menu_play"));
		Assert.NotNull(Find("menu_tutorial"));
		Assert.NotNull(Find("menu_ranking"));
		Assert.Equal("7", Text("HighScore"));
		// The whole sequence must log exactly one banner show.
		Assert.Single(Regex.Matches(log, @"banner \d+ shown"));
	}

	[Fact]
	public void TutorialStepsThroughTheLecturePagesThenTheMenuReturns() {
		Title(false);
		Run("send openingManager tutorialButton");
		Assert.Null(Find("menu_play"));
		// Each press of next removes the current lecture page. After the fourth page, the next
		// button is gone and the menu is back.
		for (int i = 1; i <= 4; i++) {
			Assert.NotNull(Find("lec_" + i));
			Run("send openingManager tutorialNextButton");
			Assert.Null(Find("lec_" + i));
		}
		Assert.Null(Find("next_button"));
		Assert.NotNull(Find("menu_play"));
	}

	[Fact]
	public void BackFromAGameTheTutorialIsNotCoveredByTheMenu() {
		Title(true);
		Assert.NotNull(Find("menu_play"));
		// The one-second wait lets any menu that would reappear do so before the checks.
		Run("send openingManager tutorialButton", "wait 1");
		Assert.NotNull(Find("lec_1"));
		Assert.Null(Find("menu_play"));
		Assert.Null(Find("menu_tutorial"));
		Assert.Null(Find("menu_ranking"));
	}

	[Fact]
	public void PlayLoadsTheGame() {
		Title(false);
		Run("send openingManager playButton");
		Assert.Equal("main", Engine.scene);
	}

	[Fact]
	public void RankingLoadsTheRankingWithTheEntryPartsHidden() {
		Title(false);
		// The short wait lets the ranking scene build its cells.
		Run("send openingManager rankingButton", "wait 0.1");
		Assert.Equal("ranking", Engine.scene);
		Assert.NotNull(Find("Cell01"));
		Assert.Null(Find("InputField"));
		Assert.Null(Find("scoreView"));
	}
}
