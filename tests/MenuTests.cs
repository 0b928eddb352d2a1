/*
 * Checks the main menu through the same text commands a player's taps become: creating, saving and
 * reloading the profile, the menu's start state and ad pacing, the options panel, rewarded videos
 * and banner taps. Each test begins on a freshly booted game, and tests that call Program.Boot a
 * second time read back only what earlier commands wrote to the save file in the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Profile_FirstStartMakesIt_QuitSavesIt_NextStartLoadsIt()
	{
		// A first boot with no save file must produce the default profile: one unlocked car, one
		// unlocked track and music at half volume.
		Assert.Equal("Player", Data.playerName);
		Assert.Equal(new[] { "Type10" }, Data.uCars);
		Assert.Equal(new[] { "A1" }, Data.uTracks);
		Assert.Equal(0.5f, Data.optMusic);
		// Coins are set directly and the name by command, so quitGame has to write both, because
		// the second boot reads only the file.
		Data.coins = 1234;
		Run("setName Bob\nquitGame");
		Assert.True(File.Exists(Path.Combine(folder, "plrDataTSC.dat")));
		Program.Boot();
		Assert.Equal(1234, Data.coins);
		Assert.Equal("Bob", Data.playerName);
	}

	[Fact]
	public void Profile_SaveNamingForeignTypeIsRefused()
	{
		string file = Path.Combine(folder, "plrDataTSC.dat");
		// A plain foreign object and a generic list of foreign objects each take the save file's
		// place, and load must throw for both instead of returning them.
		foreach (object foreign in new object[] { new Version(1, 0), new List<Version>() })
		{
			using (FileStream stream = File.Create(file)) new BinaryFormatter().Serialize(stream, foreign);
			Assert.Throws<SerializationException>(() => Data.load());
		}
	}

	[Fact]
	public void MenuStart_MainPanelAloneOneBannerMusicCoinsAndPersistentObjects()
	{
		Assert.Equal("mainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { true, false, false, false, false }, Menu.panels.Select(p => p.activeSelf));
		Assert.Single(Menu.banners, b => b.activeSelf);
		Assert.Equal(0.5f, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("coins: 0", GameObject.Find("coins").GetComponent<Text>().text);
		// Reloading the menu scene must keep this exact profile object and the audio singleton
		// rather than building new ones.
		PlayerData data = Data;
		Run("scene mainMenu");
		Assert.Same(data, Data);
		Assert.True(PersistentAudio.Instance);
	}

	[Fact]
	public void MenuStart_InterstitialPlaysOnlyWhileAdsStayUnderAQuarterOfLoads()
	{
		for (int i = 0; i < 5; i++) Run("scene mainMenu");
		// Menu loads 3 to 8 (the count starts at 2 with one ad): the ad plays at 5 and at 9 only.
		Assert.Single(output.ToString().Split('\n'), l => l == "ad shown: video");
		Run("scene mainMenu");
		Assert.Equal(2, output.ToString().Split('\n').Count(l => l == "ad shown: video"));
	}

	[Fact]
	public void Options_NameSteeringMusicDamageDustAreSetAndKept()
	{
		Run("setName Bob\nloadName");
		Assert.Equal("Bob", GameObject.Find("txt").GetComponent<InputField>().text);
		// setName with no value falls back to the default name.
		Run("setName\nloadName");
		Assert.Equal("Player", GameObject.Find("txt").GetComponent<InputField>().text);
		Run("loadOptions");
		Assert.Equal("Touch", Menu.txtOptSteerMode.text);
		// Each call flips between the two modes, so two calls bring back Touch.
		Run("setSteerMode");
		Assert.Equal("Tilt", Menu.txtOptSteerMode.text);
		Run("setSteerMode");
		Assert.Equal("Touch", Menu.txtOptSteerMode.text);
		Run("sldMusic 0.8\ntglDmg on\ntglDust on");
		Assert.Equal(0.8f, Menu.GetComponent<AudioSource>().volume);
		Assert.True(Data.optDmg && Data.optDust);
		// The toggles and slider are set through menu commands, and a quit followed by a fresh
		// boot must bring them back onto the controls.
		Run("quitGame");
		Program.Boot();
		Assert.True(Menu.tglDmg.isOn && Menu.tglDust.isOn);
		Assert.Equal(0.8f, Menu.sldMusic.value);
	}

	[Fact]
	public void RewardedVideos_PayCoinsOrTeamMoney_NothingWhenNotFinished()
	{
		Run("showALRV 0");
		Assert.Equal(250, Data.coins);
		Assert.True(Menu.MSGReward.activeSelf);
		// Team money can only be earned once a league team is signed, which is why the second
		// video kind follows checkForLeague and signTeam.
		Run("checkForLeague 1\nsignTeam\nloadTuneUp 0\nshowALRV 1");
		Assert.Equal(860, Data.teamMoney);
		Assert.Equal(1, Data.league.rvt);
		Assert.True(Menu.MSGRewardT.activeSelf);
		Assert.Equal("Team budget: 860$", Menu.txtBudget.text);
		// Skipped and failed videos pay nothing, so the totals must stay at 250 coins and 860 team
		// budget.
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.result = result;
			Run("showALRV 0\nshowALRV 1");
		}
		Assert.Equal(250, Data.coins);
		Assert.Equal(860, Data.teamMoney);
	}

	[Fact]
	public void Banners_TapOpensTheStorePage()
	{
		// The store address is built from the package id given with the tap.
		Run("tapBanner com.example.game");
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.game", output.ToString());
	}
}
