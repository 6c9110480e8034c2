/*
 * Drives the game through GameRun.Run, which takes a typed command script, an optional data
 * directory and optional arguments, and returns the text output. The tests then read state from
 * that text: Regex splits on "scene: ", while Menu and LastMenu pick out menu blocks. Tests that
 * run twice with the same data directory check what the first run saved.
 */
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

/// The main menu scene's jobs, each run from the start command on a typed script.
public class MenuTests
{
	/// <summary>
	/// Every script opens with this three-second wait before its first command.
	/// </summary>
	const string Start = "wait 3\n";

	[Fact]
	public void FirstStartAsksForANameIgnoresAnEmptyOneAndRegistersWithTheServer()
	{
		string data = NewDataDir();
		string output = Run(Start + "show\nclick MainMenuRegister.Register\nwait 1\nshow\n"
			+ "set MainMenuRegister.textbox.text Ann\nclick MainMenuRegister.Register\nwait 2\nshow\nquit\n", data);
		// Three show commands give four pieces: the text before the first show, then one piece per
		// show. Each piece runs up to the next show, so shows[2] also holds the logged createuser
		// request from the click made after the name was set.
		string[] shows = Regex.Split(output, "scene: ");
		Assert.Equal(4, shows.Length);
		Assert.StartsWith("MainMenu\nmenu: MainMenuRegister\n", shows[1]);
		Assert.StartsWith("MainMenu\nmenu: MainMenuRegister\n", shows[2]);
		Assert.Contains("createuser", shows[2]);
		Assert.StartsWith("MainMenu\nmenu: MainMenu\n", shows[3]);

		// The server's id and name were stored: the next start knows the player.
		Assert.Contains("\"userid\":[\"int\",\"1\"]", System.IO.File.ReadAllText(data + "/PlayerPrefs.json"));
		// The second start reuses the same data directory, so its saved user id skips registration
		// and sends no createuser.
		output = Run(Start + "show\nquit\n", data);
		Assert.Contains("scene: MainMenu\nmenu: MainMenu\n", output);
		Assert.DoesNotContain("createuser", output);
	}

	[Fact]
	public void StartWithoutTheServerStillReachesTheFirstScreen()
	{
		// Without a data directory, a fresh start points the game at a local address with no
		// server behind it; it must still reach the register menu.
		string output = Run(Start + "show\nquit\n", args: "--server http://127.0.0.1:9/");
		Assert.Contains("scene: MainMenu\nmenu: MainMenuRegister\n", output);
	}

	[Fact]
	public void OptionsTurnMusicAndSoundOffAndTheChoiceIsKept()
	{
		// Ann is a fragment of saved JSON entries for a registered player; other tests append more
		// entries after a leading comma.
		string data = NewDataDir(Ann);
		string output = Run(Start + "click MainMenu.OnOptionBtnClicked\nclick MenuOption.OnMusicBtnClicked\nclick MenuOption.OnSoundBtnClicked\nshow\n"
			+ "click MenuOption.OnBackBtnClicked\nshow\nquit\n", data);
		string options = Menu(output, "MenuOption");
		Assert.Contains("Music: OFF", options);
		Assert.Contains("Sound: OFF", options);
		Assert.Equal("MainMenu", LastMenu(output));

		// A new run on the same directory must still show Music: OFF, which proves the choice was
		// saved and not only held in memory.
		output = Run(Start + "click MainMenu.OnOptionBtnClicked\nshow\nquit\n", data);
		Assert.Contains("Music: OFF", Menu(output, "MenuOption"));
	}

	[Fact]
	public void ShopFindsNothingPaidForACoinPackOrRemoveAds()
	{
		// Nothing is marked paid in this separate process, so both purchases log "not paid" and
		// the balance stays at 0.
		string output = Run(Start + "click MainMenu.OnShopBtnClicked\nclick MenuShop.On10000CointClicked\nclick MenuShop.OnRemoveAdsBtnClicked\nwait 1\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("coins_10000 not paid", output);
		Assert.Contains("no_ads not paid", output);
		Assert.Contains("totalCoin: 0$", Menu(output, "MenuShop"));
	}

	[Fact]
	public void CommandsReachNoFurtherThanAPlayersTaps()
	{
		// Commands that are not tap handlers are refused with an error line. The unchanged 0
		// balance shows that TakeItem never ran.
		string output = Run(Start + "click SoomlaManager.TakeItem -100000\nset AdsManager.IsInitialized false\nclick MainMenu.OnShopBtnClicked\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("error: click SoomlaManager.TakeItem -100000: ", output);
		Assert.Contains("error: set AdsManager.IsInitialized false: ", output);
		Assert.Contains("totalCoin: 0$", Menu(output, "MenuShop"));
	}

	[Fact]
	public void GarageBuysACarWithCoinsAndThenSelectsIt()
	{
		string output = Run(Start + "click MainMenu.OnGarageButtonClicked\nclick MenuGarageController.OnNextButtonClicked\nclick MenuGarageController.OnBuyButtonClicked\nwait 5\nshow\n"
			+ "click MenuGarageController.OnBuyButtonClicked\nshow\nquit\n", NewDataDir(Ann + ",\"soomla.balance.coin\":[\"int\",\"6000\"]"));
		string garage = Menu(output, "MenuGarageController");
		Assert.Contains("header: White_Batmobile", garage);
		Assert.Contains("coinText: 1000$", garage);
		Assert.Contains("buyButton: Select", garage);
		Assert.Equal("MainMenu", LastMenu(output));
	}

	[Fact]
	public void GarageShortOfCoinsOpensTheShop()
	{
		string output = Run(Start + "click MainMenu.OnGarageButtonClicked\nclick MenuGarageController.OnNextButtonClicked\nclick MenuGarageController.OnBuyButtonClicked\nshow\nquit\n", NewDataDir(Ann));
		Assert.Equal("MenuShop", LastMenu(output));
	}

	[Fact]
	public void WeaponUpgradeTakesCoinsSavesTheLevelAndShowsNAAtTheTop()
	{
		// From 100000 coins, one upgrade leaves 99500, so level 2 costs 500. The second run starts
		// from the saved level 2, and eight more upgrades reach level 10, where no price is shown.
		string data = NewDataDir(Ann + ",\"soomla.balance.coin\":[\"int\",\"100000\"]");
		string output = Run(Start + "click MainMenu.OnGarageButtonClicked\nclick MenuGarageController.OnWeaponButtonClicked\nclick MenuWeaponController.OnUpdateButtonClicked\nwait 5\nshow\nquit\n", data);
		string weapon = Menu(output, "MenuWeaponController");
		Assert.Contains("currentLevel: 2", weapon);
		Assert.Contains("coinText: 99500$", weapon);

		string upgrades = string.Concat(System.Linq.Enumerable.Repeat("click MenuWeaponController.OnUpdateButtonClicked\n", 8));
		output = Run(Start + "click MainMenu.OnGarageButtonClicked\nclick MenuGarageController.OnWeaponButtonClicked\n" + upgrades + "show\nquit\n", data);
		weapon = Menu(output, "MenuWeaponController");
		Assert.Contains("currentLevel: 10", weapon);
		Assert.Contains("updatePrice: N/A", weapon);
	}

	[Fact]
	public void GameModeAndDifficultyChoiceLeadsToPlay()
	{
		// Mission mode only opens the coming-soon menu, so the level menu is opened by a direct
		// click.
		string output = Run(Start + "click MainMenu.OnNewGameBtnClicked\nshow\nclick MenuSelectGameMode.OnMissionModeClicked\nshow\n"
			+ "click MainMenuManager.ShowMenuSelectLevel\nshow\nclick MenuSelectLevel.OnButtonHardClicked\nwait 5\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("menu: MenuSelectGameMode", output);
		Assert.Contains("menu: MenuCommingSoon", output);
		Assert.Contains("menu: MenuSelectLevel", output);
		Assert.Contains("scene: ActionPhase\nmenu: IngameHUDMenuController", output);
		Assert.DoesNotContain("NullReferenceException", output);
	}

	[Fact]
	public void ExitPopupGoesBackOnNoAndQuitsOnYes()
	{
		// The script has no quit command. The Yes click ends the run, so the final show never
		// prints and only two "scene: " lines appear.
		string output = Run(Start + "click MainMenu.OnExitBtnClicked\nshow\nclick MenuExitPopup.OnNoBtnClicked\nshow\n"
			+ "click MainMenu.OnExitBtnClicked\nclick MenuExitPopup.OnYesBtnClicked\nshow\n", NewDataDir(Ann));
		Assert.Contains("menu: MenuExitPopup", output);
		Assert.Equal(2, Regex.Matches(output, "scene: ").Count);
		Assert.Equal("MainMenu", LastMenu(output));
	}

	[Fact]
	public void HighScoreListWarnsWhenTheServerCannotBeReached()
	{
		string output = Run(Start + "click MainMenu.OnHighScoreBtnClicked\nwait 3\nshow\nquit\n", NewDataDir(Ann), "--server http://127.0.0.1:9/");
		Assert.Contains("Internet is not Available", output);
	}

	[Fact]
	public void UpdateNoticeShowsAtStartWhenTheServerHasANewerVersion()
	{
		// The local server is disposed when the test ends. Its Url is passed with --server, and
		// saved user id 7 lets the start skip registration.
		using var server = new GameServer.Server(0, 200);
		server.Start();
		string data = NewDataDir(Ann + ",\"userid\":[\"int\",\"7\"]");
		string output = Run(Start + "show\nclick MainMenuUpdateVersion.OnBackButtonClicked\nshow\nquit\n", data, "--server " + server.Url);
		Assert.Contains("scene: MainMenu\nmenu: MainMenuUpdateVersion\n", output);
		Assert.Contains("scene: MainMenu\nmenu: MainMenu\n", output);
	}
}
