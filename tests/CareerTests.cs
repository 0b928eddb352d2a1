/*
 * Drives the career mode through the game's own commands and checks what the menus, saved data and
 * loaded scene show afterwards. Each test hands Run a string of commands, one a line, with any
 * arguments after a space, then asserts on Menu, Data and gameControl. Between steps some tests
 * set Data fields directly to reach an edge case quickly. Program.Boot is called mid-test to check
 * which league state is found again after booting. The last two tests call the comparers and the
 * time formatter directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using RGSK;
using Xunit;

public class CareerTests : GameTest
{
	[Fact]
	public void NewSeason_OffersReachableTeams_SignsOne_KeepsARunningSeason()
	{
		Run("checkForLeague 1\nloadOffer 1");
		Assert.True(Menu.panels[3].activeSelf);
		Assert.Equal(new[] { "D. Ironhead" }, Menu.offers.Select(t => t.aiDriver));
		Assert.Equal("mcType1(Clone)", Menu.menuCarObj.name);
		Run("signTeam");
		careerLeague league = Data.league;
		Assert.Equal(10, league.grid.Count);
		Assert.Equal("3", league.getPlayerTeam().name);
		Assert.Single(league.grid, t => !t.isAI);
		Assert.Equal(560, Data.teamMoney);
		Assert.Equal(new[] { 100f, 100f, 100f }, new[] { Data.tuPower, Data.tuBrakes, Data.tuHandle });
		Assert.True(Menu.panels[4].activeSelf);
		Assert.Equal("Next Event: " + league.tracks[0].trackName + " Qualifying", Menu.txtEvent.text);
		// A second checkForLeague while a season runs must open pnlWl1 and keep the same league
		// object instead of building a new one.
		Run("checkForLeague 1");
		Assert.True(Menu.pnlWl1.activeSelf);
		Assert.Same(league, Data.league);
	}

	[Fact]
	public void NewSeason_HigherRatingOffersMoreTeams_BrowsingStaysInBounds()
	{
		// A rating of 150 widens the offers to four; browsing back from the first offer and four
		// steps forward must stop at indexes 0 and 3.
		Data.Rating = 150;
		Run("checkForLeague 1\nloadOffer -1");
		Assert.Equal(new[] { "B. Texas", "J. Kid", "D. Junior", "D. Ironhead" }, Menu.offers.Select(t => t.aiDriver));
		Assert.Equal(0, Menu.sel);
		Run("loadOffer 1\nloadOffer 1\nloadOffer 1\nloadOffer 1");
		Assert.Equal(3, Menu.sel);
		// Browsing must replace the preview car rather than add one per offer.
		Assert.Single(GameObject.all, g => g.name.StartsWith("mc"));
	}

	[Fact]
	public void SeasonHub_LapsDifficultyStandingsFinishAndUnset()
	{
		Run("prepareLeagueMenu");
		Assert.False(Menu.btnContinueLeague.interactable);
		Run("checkForLeague 1\nsignTeam\nprepareLeagueMenu\nsetCLLaps 0\nsetCLLaps -100\nsetCLDiff 0\nsetCLDiff 9");
		Assert.True(Menu.btnContinueLeague.interactable);
		Assert.Equal("25%", Menu.txtCLLaps.text);
		Assert.Equal("Season Difficulty: 100%", Menu.txtLeagueDiff.text);
		Run("loadStandingsQ");
		Assert.All(Menu.stdResult, t => Assert.Equal("------", t.text));
		// The next check reads grid[0], so loadStandings is expected to sort Data.league.grid in
		// place, highest points first, lifting this team to the top.
		Data.league.grid[7].points = 5;
		Run("loadStandings");
		Assert.Equal(Data.league.grid[0].aiDriver, Menu.stdNames[0].text);
		Assert.Equal("5", Menu.stdResult[0].text);
		Assert.Equal(Color.yellow, Menu.stdNames.Single(t => t.text == "Player").color);
		// A stage equal to the track count means every event is done, so the hub offers finishing
		// the season instead of another race.
		Data.league.stage = Data.league.tracks.Count;
		Run("loadLeague");
		Assert.True(Menu.btnFinishLeague.activeSelf);
		Assert.False(Menu.btnLeagueRace.activeSelf);
		Run("finishSeason");
		Program.Boot();
		Assert.Null(Data.league);
		Run("checkForLeague 1\nsignTeam\nunsetLeague");
		Program.Boot();
		Assert.Null(Data.league);
	}

	[Fact]
	public void TuneUps_SpendTheCost_FollowTheCurves_StopAtMoneyOrCap()
	{
		Run("checkForLeague 1\nsignTeam");
		Data.teamMoney = 10000;
		// Five steps from 10000 are expected to cost 1000 in all and raise the stats by different
		// amounts, 1.7, 1 and 7.25 points.
		Run("loadTuneUp 1\nloadTuneUp 1\nloadTuneUp 2\nloadTuneUp 3\nloadTuneUp 3");
		Assert.Equal(101.7f, Data.tuPower, 3);
		Assert.Equal(101f, Data.tuHandle);
		Assert.Equal(107.25f, Data.tuBrakes);
		Assert.Equal(9000, Data.teamMoney);
		Assert.Equal("Team budget: 9000$", Menu.txtBudget.text);
		Assert.Equal("107.25%", Menu.txtTUBrakes.text);
		// Power at 120 is expected to be at its cap, so only its button goes grey; at 150 money no
		// brakes step is bought.
		Data.tuPower = 120;
		Run("loadTuneUp 0");
		Assert.False(Menu.btnTunePower.interactable);
		Assert.True(Menu.btnTuneBrakes.interactable);
		Data.teamMoney = 150;
		Run("loadTuneUp 3");
		Assert.Equal(107.25f, Data.tuBrakes);
		Assert.False(Menu.btnTuneBrakes.interactable || Menu.btnTuneHandle.interactable);
	}

	[Fact]
	public void TuneUps_TeamVideoButtonHiddenFromTheStageCapOn()
	{
		Run("checkForLeague 1\nsignTeam\nloadTuneUp 0");
		Assert.True(Menu.btnTeamRV.activeSelf);
		// Three videos at stage 0 hide the button; at stage 1 it shows again, so the limit is
		// expected to count per stage.
		Run("showALRV 1\nshowALRV 1\nshowALRV 1");
		Assert.False(Menu.btnTeamRV.activeSelf);
		Data.league.stage = 1;
		Run("loadTuneUp 0");
		Assert.True(Menu.btnTeamRV.activeSelf);
	}

	[Fact]
	public void RaceWeekend_QualifyingThenRace_PaysAndMovesToNextStage()
	{
		Run("checkForLeague 1\nsignTeam\nsetCLLaps 0\nsetCLDiff 0\nloadRace");
		careerLeague league = Data.league;
		Assert.Equal(league.tracks[0].sceneName, SceneManager.GetActiveScene().name);
		Assert.All(Cars, c => Assert.Equal(c.tag == "Player", c.activeSelf));
		// The player's 18.5 s qualifying run is expected at the top as 00:18:500, and the grid
		// re-sorted by qualifying time.
		Run("finish 1 18.5");
		Assert.Equal(new[] { "Player", "00:18:500" }, new[] { gameControl.Instance.stdNames[0].text, gameControl.Instance.stdResult[0].text });
		Assert.Equal(league.grid.OrderBy(t => t.qTime), league.grid);
		Run("addResults\nscene mainMenu");
		Assert.Equal(50, Data.coins);
		Assert.Equal(5, Data.Rating);
		Assert.True(Menu.panels[4].activeSelf);
		Assert.Equal("You earned 50 coins", Menu.txtMsgCoins.text);
		Run("loadStandingsQ");
		Assert.Equal("00:18:500", Menu.stdResult[0].text);
		List<careerTeam> grid = league.grid.ToList();
		Run("loadRace");
		// In the race each car is named after its team's AI driver in grid order, the player's car
		// with an empty name.
		Assert.Equal(grid.Select(t => t.isAI ? t.aiDriver : ""), Cars.Select(c => c.name));
		Assert.All(Cars, c => Assert.True(c.activeSelf));
		Run("finish 3 300\naddResults");
		// The player, on pole after qualifying, is expected third behind grid[1] and grid[2];
		// points run 9 down to 0 over ten places.
		List<careerTeam> finishOrder = new[] { grid[1], grid[2], grid[0] }.Concat(grid.Skip(3)).ToList();
		Assert.Equal(new[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }, finishOrder.Select(t => t.points));
		Assert.Equal(1, league.stage);
		Assert.True(league.loadQ);
		Assert.Equal(new[] { 99.4f, 90f, 99.4f }, new[] { Data.tuPower, Data.tuBrakes, Data.tuHandle });
		// 560 / 3 is integer division, so the budget grows by 186 to 746.
		Assert.Equal(560 + 560 / 3, Data.teamMoney);
		Assert.Equal(13, Data.Rating);
		Run("scene mainMenu");
		Assert.Equal("You earned 80 coins", Menu.txtMsgCoins.text);
		Assert.True(Menu.panels[4].activeSelf);
		Program.Boot();
		Assert.Equal(1, Data.league.stage);
	}

	[Fact]
	public void Rules_QualifyingAndStandingsOrders()
	{
		careerTeam a = new careerTeam("a", "Type1", "m", 1, 0, "A", 0), b = new careerTeam("b", "Type2", "m", 1, 0, "B", 0), c = new careerTeam("c", "Type3", "m", 1, 0, "C", 0);
		a.qTime = 20;
		b.qTime = 0;
		c.qTime = 19;
		List<careerTeam> grid = new List<careerTeam> { a, b, c };
		grid.Sort(new CT_SortByQ());
		Assert.Equal(new[] { b, c, a }, grid);
		a.points = 9;
		c.points = 3;
		grid.Sort();
		Assert.Equal(new[] { a, c, b }, grid);
		// Equal points compare as 0, so List.Sort, which is not stable, keeps no fixed order for
		// teams level on points.
		Assert.Equal(0, a.CompareTo(new careerTeam("d", "Type4", "m", 1, 0, "D", 0) { points = 9 }));
	}

	[Fact]
	public void Rules_PlayerTeamAndTimeFormat()
	{
		careerLeague league = new careerLeague("L", 200);
		league.grid.Add(new careerTeam("a", "Type1", "m", 1, 0, "A", 0));
		Assert.Throws<ArgumentOutOfRangeException>(() => league.getPlayerTeam());
		league.grid.Add(new careerTeam("b", "Type2", "m", 1, 0, "B", 0) { isAI = false });
		Assert.Equal("b", league.getPlayerTeam().name);
		// Minutes, seconds and milliseconds, each zero-padded: 83.5 gives 01:23:500.
		Assert.Equal("01:23:500", Menu.FormatQTime(83.5f));
		Assert.Equal("00:00:000", Menu.FormatQTime(0));
	}
}
