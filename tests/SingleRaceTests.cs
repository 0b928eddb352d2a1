/*
 * Covers the single-race menu: browsing and unlocking cars and tracks with coins, keeping laps and
 * difficulty within bounds, the qualifying toggle, and a qualifying session followed by the race,
 * which pays out for both. Purchases must be saved, because tests check them after a fresh
 * Program.Boot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using RGSK;
using Xunit;

public class SingleRaceTests : GameTest
{
	[Fact]
	public void Cars_BrowseInBounds_UnlockWithCoinsOnly()
	{
		// An index below zero lands on the first car, which is already unlocked and so offers the
		// select button.
		Run("loadSRCars 1\ngetSRCar -1");
		Assert.Equal("Type10", Data.srPlayerCar);
		Assert.True(Menu.btnSelectCar.activeSelf);
		Run("getSRCar 1\nunlockCar");
		Assert.Equal("mcType6(Clone)", Menu.menuCarObj.name);
		Assert.Equal("Unlock Cost: 425 coins", Menu.txtSRCarPrice.text);
		// With too few coins the unlock is refused: the broke message and the rewarded-video
		// button appear and the car stays locked.
		Assert.True(Menu.MSGbroke.activeSelf && Menu.btnRV.activeSelf);
		Assert.DoesNotContain("Type6", Data.uCars);
		Data.coins = 500;
		Run("unlockCar");
		// 500 coins minus the price of 425 leaves 75.
		Assert.Equal(75, Data.coins);
		Assert.True(Menu.btnSelectCar.activeSelf);
		// An index past the end lands on the last car.
		Run("getSRCar 20");
		Assert.Equal("Type1", Data.srPlayerCar);
		Program.Boot();
		Assert.Contains("Type6", Data.uCars);
	}

	[Fact]
	public void Tracks_BrowseWithImages_UnlockAtThousandCoins()
	{
		Run("loadSRTracks\ngetSRTrack -1");
		Assert.Equal("A1", Menu.imgTrack.sprite.name);
		Assert.True(Menu.btnSelectTrack.activeSelf);
		// Index 9 lands on track A6, which costs 1000 coins.
		Run("getSRTrack 9\nunlockTrack");
		Assert.Equal("A6", Menu.imgTrack.sprite.name);
		Assert.True(Menu.MSGbroke.activeSelf);
		Assert.Equal("Unlock Cost: 1000 coins", Menu.txtSRTrackPrice.text);
		Data.coins = 1000;
		// Exactly 1000 coins is enough and leaves 0.
		Run("unlockTrack");
		Assert.Equal(0, Data.coins);
		Assert.True(Menu.btnSelectTrack.activeSelf);
		Program.Boot();
		Assert.Contains("A6", Data.uTracks);
	}

	[Fact]
	public void Settings_LapsAndDifficultyInBounds_QualifyingToggle()
	{
		Run("setSRLaps 0");
		Assert.Equal("5", Menu.txtSRLaps.text);
		// Extreme values settle the laps at the upper bound of 50.
		Run("setSRLaps -1\nsetSRLaps 100");
		Assert.Equal(50, Data.SRLaps);
		// Difficulty is held between 10% and 100%, and 100% gives a difficulty number of 10.
		Run("setSRDiff -20");
		Assert.Equal("10%", Menu.txtSRDiff.text);
		Run("setSRDiff 20");
		Assert.Equal("100%", Menu.txtSRDiff.text);
		Run("tglSRQ off");
		Assert.False(Data.OptionSingleRaceQualifying);
		// With qualifying off, the race loads straight away with 10 distinct grid slots and 10
		// active cars.
		Run("loadSRCars 1\ngetSRCar 0\nloadSRTracks\ngetSRTrack 0\nloadSRace");
		Assert.False(Data.IsQualifying);
		Assert.Equal(10, Data.srGrid.Distinct().Count());
		Assert.Equal(10, Cars.Count(c => c.activeSelf));
		Assert.Equal(50, RaceManager.instance.totalLaps);
		Assert.Equal(10, gameControl.Instance.diffN);
	}

	[Fact]
	public void Race_QualifyingThenRace_PaysBothParts()
	{
		// Qualifying is on by default, so the track first loads with only the player's car active.
		Run("setSRDiff 2\nloadSRCars 1\ngetSRCar 0\nloadSRTracks\ngetSRTrack 0\nloadSRace");
		Assert.Equal("A1", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Cars.Count(c => c.activeSelf));
		Run("finish 1 18.5\naddResults");
		// Qualifying pays 70 coins and clears the flag, and the player takes the first grid slot,
		// shown as an empty name among the AI drivers.
		Assert.Equal(70, Data.coins);
		Assert.False(Data.IsQualifying);
		string[] grid = Data.srGrid.Select(t => t.isAI ? t.aiDriver : "").ToArray();
		Assert.Equal("", grid[0]);
		Run("scene levelload");
		// Loading the race scene must place the cars in grid order.
		Assert.Equal(grid, Cars.Select(c => c.name));
		Assert.Equal(10, Cars.Count(c => c.activeSelf));
		Run("finish 2 300\naddResults\nscene mainMenu");
		// The race adds 126 coins, and back on the menu the message reports the total of both
		// parts: 70 + 126 = 196.
		Assert.Equal(70 + 126, Data.coins);
		Assert.Equal("You earned 196 coins", Menu.txtMsgCoins.text);
		Assert.True(Menu.panels[0].activeSelf);
	}
}
