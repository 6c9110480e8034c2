/*
 * Runs the game host inside the test process, so a test can set store state directly with
 * SoomlaStore.MarkPaid and then read game objects. Play gives each test a fresh data directory,
 * starts the host and runs a script. Execute continues the same game. Tests in the shared xUnit
 * collection do not run in parallel, which keeps the shared host and paid flags apart.
 */
using System;
using System.IO;
using Soomla.Store;
using Xunit;

/// The rules the shop and saved settings rest on, run in this process through the host's scenes so
/// that a test's own call can mark a purchase paid.
[Collection("in-process host")]
public class StoreAndSaveTests
{
	internal static string Play(string script)
	{
		// The data path is set before Host.Start, so each game begins with only Ann's saved
		// entries.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", GameRun.NewDataDir(GameRun.Ann));
		Host.Start(null);
		return Execute(script);
	}

	/// Goes on with the game that Play started.
	internal static string Execute(string script)
	{
		var output = new StringWriter();
		// Each line is sent to the host on its own. A trailing newline also sends one empty line.
		foreach (string line in script.Split('\n'))
			Host.Execute(line, output);
		return output.ToString();
	}

	[Fact]
	public void PaidPurchasesGiveCoinsAndRemoveTheAdsAndRestoreFindsThemAgain()
	{
		// The purchases are marked paid before the game starts, and the finally block clears them
		// again.
		SoomlaStore.MarkPaid("coins_10000");
		SoomlaStore.MarkPaid(SoomlaManager.REMOVE_ADS_ID);
		try
		{
			string output = Play("wait 3\nclick MainMenu.OnShopBtnClicked\nclick MenuShop.On10000CointClicked\nclick MenuShop.On10000CointClicked\nwait 1\nshow\nclick MenuShop.OnRemoveAdsBtnClicked\nwait 1");
			Assert.Contains("totalCoin: 10000$", output);
			Assert.Equal(APIConsts.TRUE, APIConsts.IsRemovedAds);

			// After the flag is cleared, Restore must find the paid no_ads purchase and set it
			// back to TRUE.
			APIConsts.IsRemovedAds = APIConsts.FALSE;
			Host.Execute("click MenuShop.OnRestoreBtnClicked", TextWriter.Null);
			Assert.Equal(APIConsts.TRUE, APIConsts.IsRemovedAds);

			// A shop hidden and shown again still follows the balance.
			MenuShop shop = UnityEngine.Object.FindObjectsOfType<MenuShop>()[0];
			shop.gameObject.SetActive(false);
			shop.gameObject.SetActive(true);
			SoomlaStore.MarkPaid("coins_10000");
			Execute("click MenuShop.On10000CointClicked\nwait 1");
			// 10000 from the first purchase plus 10000 from this one gives 20000$.
			Assert.Equal("20000$", shop.totalCoin.text);
		}
		finally
		{
			// The flags are cleared even if the test fails, so later tests in this process find
			// nothing paid.
			SoomlaStore.MarkPaid("coins_10000", false);
			SoomlaStore.MarkPaid(SoomlaManager.REMOVE_ADS_ID, false);
		}
	}

	[Fact]
	public void SavedFlagsRoundTripThroughTheCipherAndAnUnreadableOneReadsAsZero()
	{
		Play("wait 3");
		string secret = Utils.Encrypt("1", APIConsts.KEY, APIConsts.IV);
		Assert.NotEqual("1", secret);
		Assert.Equal("1", Utils.Decrypt(secret, APIConsts.KEY, APIConsts.IV));
		Assert.Equal(APIConsts.FALSE, APIConsts.IsRemovedAds);
		APIConsts.GoldTotal = 250;
		Assert.Equal(250, APIConsts.GoldTotal);
		// Text that does not decrypt gives a result that is not an integer, which the saved flag
		// reads as zero.
		Assert.False(int.TryParse(Utils.Decrypt("not a cipher text", APIConsts.KEY, APIConsts.IV), out _));
	}

	[Fact]
	public void TheShowcaseAndPickupsTurnPickupsShowTheirKindAndATemplateSoundStartsMutedWhileSoundIsOff()
	{
		Play("wait 3\nclick MainMenu.OnOptionBtnClicked\nclick MenuOption.OnSoundBtnClicked\nclick MenuOption.OnBackBtnClicked\nclick MainMenu.OnGarageButtonClicked\nwait 1");
		UnityEngine.Transform showcase = UnityEngine.Object.FindObjectsOfType<ShowCaseRotation>()[0].transform;
		UnityEngine.Quaternion before = showcase.rotation;
		Assert.NotEqual(UnityEngine.Quaternion.identity, before);
		// Three frames at the default 10 rad/s turn it about 57 degrees.
		Execute("wait 0.1");
		UnityEngine.Quaternion after = showcase.rotation;
		// The absolute dot product treats q and -q as the same rotation. Min(1, …) keeps acos in
		// its domain when rounding pushes the value just above 1.
		double dot = Math.Abs(before.x * after.x + before.y * after.y + before.z * after.z + before.w * after.w);
		Assert.InRange(2 * Math.Acos(Math.Min(1, dot)) * 180 / Math.PI, 56, 59);
		// Sound was turned off in the options, so a new copy of the template starts muted.
		Assert.True(UnityEngine.Object.Instantiate(Prefabs.SoundTemplate).GetComponent<UnityEngine.AudioSource>().mute);

		Execute("click MenuGarageController.OnBackButtonClicked\nclick MainMenu.OnNewGameBtnClicked\nclick MenuSelectGameMode.OnEndlessModeClicked\nclick MenuEndlessGarageController.OnBuyButtonClicked\nwait 14");
		ObjectLabel label = UnityEngine.Object.FindObjectsOfType<ObjectLabel>()[0];
		// The first label found must show the name of its parent pickup's type.
		Assert.Equal(label.transform.parent.GetComponent<Pub>().pubType.ToString(), label.Text);
		Assert.NotEqual(UnityEngine.Quaternion.identity, label.transform.parent.rotation);
	}
}
