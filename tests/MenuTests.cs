/*
 * Runs the menu scene and the tutorial scene through the Play helpers, clicking named handlers and
 * checking which screens are shown. Unlocked levels, stars, high scores, the survival and tutorial
 * flags, the currency and the last-visit day are set in PlayerPrefs before the screen or scene
 * that reads them is opened. Menu can take an edition, which decides the title, the buy button and
 * how survival starts.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// What the player does in the menu scene (0) and the tutorial scene (2).
/// </summary>
public class MenuTests : Play {

	/// <summary>
	/// Reads the label on the button's first child. It holds the level number, or is empty on a
	/// locked slot.
	/// </summary>
	static string Number (string button) {
		return Find(button).transform.GetChild(0).GetComponent<UILabel>().text;
	}

	[Fact]
	public void Navigation_steps_forward_and_back_one_screen_at_a_time () {
		Menu();
		Run("click MainMenu ShowGameTypes");
		Assert.True(Shown("GameTypes") && Shown("BackButton"));
		Assert.False(Shown("MenuButtons"));
		Run("click MainMenu CampaignClick");
		Assert.True(Shown("Dificulties"));
		Assert.False(Shown("GameTypes"));
		Run("click MainMenu MediumDificulty");
		Assert.True(Shown("Levels"));
		Assert.Equal(GameType.Dificulty.medium, GameType.instance.gameDificulty);
		Run("click MainMenu BackToMenu");
		Assert.True(Shown("Dificulties"));
		Run("click MainMenu BackToMenu");
		Assert.True(Shown("GameTypes"));
		Run("click MainMenu BackToMenu");
		Assert.True(Shown("MenuButtons") && Shown("TitleFree"));
		Assert.False(Shown("BackButton"));
	}

	[Fact]
	public void Level_pages_show_open_levels_with_stars_and_checkpoints_and_lock_the_rest () {
		// Easy levels 1 to 7 are unlocked; level 2 has 2 stars, so its third star shows empty.
		for (int i = 1; i <= 7; i++) {
			PlayerPrefs.SetInt("ELevel" + i, 1);
		}
		PlayerPrefs.SetInt("ELevelStars2", 2);
		Menu();
		Run("click MainMenu ShowGameTypes", "click MainMenu CampaignClick", "click MainMenu EasyDificulty");
		Assert.Equal("2", Number("Level2"));
		LevelButtons two = Get<LevelButtons>("Level2");
		Assert.True(two.star1Full.enabled && two.star2Full.enabled && two.star3Empty.enabled);
		Assert.False(two.star3Full.enabled);
		// Level 5 shows a checkpoint flag and level 4 does not.
		Assert.True(Get<LevelButtons>("Level5").checkPointFlag.gameObject.activeSelf);
		Assert.False(Get<LevelButtons>("Level4").checkPointFlag.gameObject.activeSelf);

		Run("click UILevels NextPage");
		// Pages hold six slots, so slot 1 on page 2 is level 7. Slot 2 is level 8, which is
		// locked, with no number and no stars.
		Assert.Equal("7", Number("Level1"));
		Assert.Equal("Level_locked", Get<UISprite>("Level2").spriteName);
		Assert.Equal(string.Empty, Number("Level2"));
		Assert.False(Get<LevelButtons>("Level2").star1Empty.enabled);

		Run("click UILevels NextPage", "click UILevels NextPage", "click UILevels NextPage", "click UILevels NextPage");
		// Five pages on, the offset is 24, so the slots are levels 25 to 30. Slot 5 (29, the last
		// level) shows and slot 6 does not. Back one page, the offset is 18 and all six slots
		// show.
		Assert.Equal(24, UILevels.instance.offset);
		Assert.True(Shown("Level5"));
		Assert.False(Shown("Level6"));
		Run("click UILevels PrevPage");
		Assert.Equal(18, UILevels.instance.offset);
		Assert.True(Shown("Level6"));
	}

	[Fact]
	public void A_level_button_loads_the_tutorial_the_first_time_and_the_game_after () {
		Menu();
		Run("click MainMenu ShowGameTypes", "click MainMenu CampaignClick", "click MainMenu EasyDificulty", "click Level1 OnClick");
		// A first level click shows the loading screen and opens the tutorial scene 2. Once the
		// tutorial is done, the chosen level 3 opens in game scene 1.
		Assert.True(Shown("LoadingScreen") && Shown("LoadSlider"));
		Assert.False(Shown("Levels") || Shown("EnvironmentController"));
		Wait(0);
		Assert.Equal(2, Host.Scene);

		PlayerPrefs.SetInt("tutorialDone", 1);
		PlayerPrefs.SetInt("ELevel3", 1);
		Host.LoadScene(0);
		Wait(0);
		Run("click MainMenu ShowGameTypes", "click MainMenu CampaignClick", "click MainMenu EasyDificulty", "click Level3 OnClick");
		Wait(Commands.Frame);
		Assert.Equal(1, Host.Scene);
		Assert.Equal("Level: 3", Get<UILabel>("LevelLabel").text);
	}

	[Fact]
	public void Demo_survival_is_locked_until_the_campaign_is_done_even_after_a_game_over () {
		Game();
		Run("click LevelManager GameOver", "click LevelManager Exit");
		Wait(0);
		// In the demo, survival stays locked even after a game over. An info panel shows for under
		// 4 s while the menu stays. With the survival flag set, the click starts scene 1 in
		// survival on hard.
		Run("click MainMenu SurvivalClick");
		Assert.True(Shown("SurvivalInfo"));
		Wait(4);
		Assert.False(Shown("SurvivalInfo"));
		Assert.Equal(0, Host.Scene);

		PlayerPrefs.SetInt("survival", 1);
		Run("click MainMenu SurvivalClick");
		Wait(Commands.Frame);
		Assert.Equal(1, Host.Scene);
		Assert.True(Shown("Survival"));
		Assert.Equal(GameType.Dificulty.hard, GameType.instance.gameDificulty);
	}

	[Fact]
	public void Full_edition_starts_survival_on_hard_at_once () {
		Menu(GameType.GameVersion.full);
		PlayerPrefs.SetInt("tutorialDone", 1);
		// The full edition starts survival straight away with a 27-ship wave and no errors.
		Run("click MainMenu SurvivalClick");
		Wait(Commands.Frame);
		Assert.Equal(1, Host.Scene);
		Assert.Equal(GameType.GamePlayType.survival, GameType.instance.gameType);
		Assert.Equal(27, ShipManager.instance.levelPatternInts.Count);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void High_scores_list_the_best_three_with_ranks_or_say_there_are_none () {
		Menu();
		Run("click MainMenu ShowHighScores");
		// With no saved scores, a placeholder shows and is hidden again on leaving. With two saved
		// scores, row 2 shows the second name, rank 2 and score 30.
		Assert.True(Shown("HighScores") && Shown("NoHighScores"));
		Run("click MainMenu BackToMenu");
		Assert.True(Shown("MenuButtons"));
		Assert.False(Shown("NoHighScores"));

		PlayerPrefs.SetString("Player0", "ann");
		PlayerPrefs.SetInt("Score0", 50);
		PlayerPrefs.SetString("Player1", "bob");
		PlayerPrefs.SetInt("Score1", 30);
		Run("click MainMenu ShowHighScores");
		Assert.False(Shown("NoHighScores"));
		Transform row = Find("Row2").transform;
		Assert.Equal("bob", row.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("2", row.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("30", row.GetChild(2).GetComponent<UILabel>().text);
	}

	[Fact]
	public void Welcome_back_shows_once_on_a_later_day_and_gives_a_gem () {
		// A saved day of 0 is before any DayOfYear, so the welcome screen shows; dismissing it
		// pays one gem. The next load does not show it again.
		PlayerPrefs.SetInt("LUMI_day", 0);
		Menu();
		Assert.True(Shown("WelcomeBack"));
		Assert.False(Shown("MenuButtons"));
		Run("click MainMenu OkWelcomeScreen");
		Assert.True(Shown("MenuButtons") && Shown("TitleFree"));
		Assert.Equal(Consts.startingCurrency + 1, Gems);
		Host.LoadScene(0);
		Wait(0);
		Assert.False(Shown("WelcomeBack"));

		// The last visit was late in the year before.
		PlayerPrefs.SetInt("LUMI_day", System.DateTime.Now.DayOfYear + 1);
		Host.LoadScene(0);
		Wait(0);
		Assert.True(Shown("WelcomeBack"));
	}

	[Fact]
	public void Title_and_buy_button_follow_the_edition_and_links_open_their_addresses () {
		Menu();
		Assert.True(Shown("TitleFree") && Shown("BuyButton"));
		Run("click MainMenu MoreGames", "click MainMenu BUYTHIS", "click MainMenu LogoClick", "click MainMenu QuitGame");
		// The link handlers are checked through their logged OpenURL lines, and QuitGame logs Quit
		// last.
		string said = output.ToString();
		Assert.Contains("OpenURL: market://search?q=pub:", said);
		Assert.Contains("OpenURL: market://details?id=", said);
		Assert.Contains("OpenURL: http://www.studio.example/", said);
		Assert.EndsWith("Quit", said.Trim());

		Menu(GameType.GameVersion.full);
		Assert.True(Shown("TitleFull"));
		Assert.False(Shown("TitleFree") || Shown("BuyButton"));
	}

	[Fact]
	public void Tutorial_pages_by_buttons_and_swipes_and_starts_the_game () {
		Menu();
		Host.LoadScene(2);
		Wait(0);
		// Next and a left swipe each go forward one page and a right swipe goes back one.
		// StartButton shows only on page 7. StartGame marks the tutorial done and loads game scene
		// 1.
		Run("click Tutorial Next");
		Assert.False(Shown("Info"));
		Assert.True(Shown("Page1"));
		Run("swipe left", "click Tutorial Next", "click Tutorial Next");
		Assert.True(Shown("Page4"));
		Assert.False(Shown("Page3") || Shown("StartButton"));
		Run("click Tutorial Next", "click Tutorial Next", "swipe left");
		Assert.True(Shown("Page7") && Shown("StartButton"));
		Run("swipe right");
		Assert.True(Shown("Page6"));
		Assert.False(Shown("Page7") || Shown("StartButton"));
		Run("click Tutorial Next", "click Tutorial StartGame");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialDone"));
		Wait(Commands.Frame);
		Assert.Equal(1, Host.Scene);
		Assert.True(Shown("Player"));
	}
}
