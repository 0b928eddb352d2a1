/*
 * Runs the main menu: panel switching, the career league (offers, signing, tune-ups, standings and
 * launching races), single races (car and track unlocks, laps and difficulty) and options. Nearly
 * all state lives in PlayerData.persistentData, and the car and track lists come from dataScr. The
 * offer, car and track browsers share one index, sel, so each of them resets it before use. Each
 * preview destroys the previous menuCarObj before spawning a new one. The static menu reference is
 * set in Start so the ad handler can show reward messages and refresh the tune-up panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class mainMenu : MonoBehaviour {
	public static mainMenu menu;
	/// <summary>
	/// Menu screens shown one at a time by loadPanel; the code opens 0 on start and after a season,
	/// 3 for team offers and 4 for the league hub.
	/// </summary>
	public GameObject[] panels;
	public GameObject standings;
	public GameObject btnFinishLeague;
	public GameObject btnLeagueRace, btnUnlockCar, btnUnlockTrack, btnSelectCar, btnSelectTrack;
	public GameObject pnlWl1, pnlWl2, pnlMSGCoins, MSGReward, MSGRewardT, MSGbroke, btnRV, btnTeamRV;
	public Transform menuCarSpawnPos;
	/// <summary>
	/// The currently spawned preview car, destroyed before any new preview is instantiated.
	/// </summary>
	public GameObject menuCarObj;
	public menuCar menuCarScr;
	public gameData dataScr;
	/// <summary>
	/// Teams whose driver rating the player meets; filled by generateOffers and browsed by
	/// loadOffer.
	/// </summary>
	public List<careerTeam> offers;
	/// <summary>
	/// Shared browse index into offers, srTeams or dataScr.allTracks, depending on which screen is
	/// active.
	/// </summary>
	public int sel;
	/// <summary>
	/// SRLeague remembers the last single-race league so that loadSRCars(0) can reuse it;
	/// selectedLeague holds the league that signTeam will read.
	/// </summary>
	int SRLeague=1, selectedLeague;
	careerTeam[] srTeams;
	public Text[] stdNames, stdResult;
	public Text txtEvent, txtBudget, txtTrack, txtSRCarPrice, txtSRTrackPrice, txtSRLaps, txtSRDiff, txtCLLaps, txtCLDiff, txtOptSteerMode, txtMsgCoins, txtOTeam, txtTUPower,txtTUBrakes, txtTUHandling, txtLeagueDiff;
	public Image imgTrack;
	public Button btnContinueLeague,btnTuneHandle, btnTunePower, btnTuneBrakes;
	public Slider sldMusic;
	public Toggle tglSRQ, tglDmg, tglDust;
	/// <summary>
	/// Promo banner objects; showBanner leaves exactly one of them active when the array is not
	/// empty.
	/// </summary>
	public GameObject[] banners;


	void Start () {
		tglDmg.isOn = PlayerData.persistentData.optDmg;
		tglDust.isOn = PlayerData.persistentData.optDust;
		// loadRace sets flagLM, so returning from a league race reopens the league hub. The flag
		// is cleared here so that later menu loads open panel 0.
		if (PlayerData.persistentData.flagLM) {
			loadLeague ();
			PlayerData.persistentData.flagLM = false;
		} else {
			loadPanel (0);
		}
		sel = 0;
		// Coins earned elsewhere are reported once, then the flag and counter are reset so the
		// message does not repeat.
		if (PlayerData.persistentData.flagMSGC) {
			pnlMSGCoins.SetActive (true);
			txtMsgCoins.text = "You earned " + PlayerData.persistentData.earnedCoins.ToString () + " coins";
			PlayerData.persistentData.flagMSGC = false;
			PlayerData.persistentData.earnedCoins = 0;
		}
		// Published for RewardedVideoHandler, which shows reward messages and redraws the tune-up
		// panel through this reference.
		menu = this;
		GetComponent<AudioSource> ().volume = PlayerData.persistentData.optMusic;
		sldMusic.value = PlayerData.persistentData.optMusic;
			// menuLC is incremented before the ad ratio below, so the divisor is at least 1
			// whenever the count starts at zero or more.
			PlayerData.persistentData.menuLC++;
		// An interstitial plays only while shown ads stay below a quarter of menu loads. For
		// example, 2 ads over 10 loads gives 0.2 and plays.
		if ((PlayerData.persistentData.menuAS / PlayerData.persistentData.menuLC) < 0.25f && UnityEngine.Advertisements.Advertisement.IsReady ("video")) {
			UnityEngine.Advertisements.Advertisement.Show ("video");
			PlayerData.persistentData.menuAS++;
		}
		showBanner ();
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so tmp is always a valid index. With 3
	/// banners it is 0, 1 or 2, and the other two are hidden.
	/// </summary>
	void showBanner() {
		if (banners.Length > 0) {
			int tmp = UnityEngine.Random.Range (0, banners.Length);
			for (int i = 0; i < banners.Length; i++) {
				if (i == tmp) {
					banners [i].SetActive (true);
				} else {
					banners [i].SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Opens the store listing for the app id passed in by the banner button.
	/// </summary>
	public void tapBanner(string url) {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + url);
	}


	/// <summary>
	/// Hides every panel, then shows panels[n], so only one panel stays visible; n must be a valid
	/// index.
	/// </summary>
	public void loadPanel (int n) {

		foreach (GameObject o in panels) {
			o.SetActive (false);
		}
			panels [n].SetActive (true);
	}
	public void destroyMenuCar() {
		if (menuCarObj != null) {
			Destroy (menuCarObj);
		}
	}

	public void unsetLeague () {
		PlayerData.persistentData.league = null;
		PlayerData.persistentData.save ();
	}
	/// <summary>
	/// Greys out and disables Continue whenever no league is saved.
	/// </summary>
	public void prepareLeagueMenu () {
		if (PlayerData.persistentData.league == null) {
			btnContinueLeague.interactable = false;
			btnContinueLeague.gameObject.GetComponentInChildren<Text>().color = Color.gray;
		} else {
			btnContinueLeague.interactable = true;
			btnContinueLeague.gameObject.GetComponentInChildren<Text>().color = Color.white;
		}
	}

	/// <summary>
	/// Opens the league hub and rebuilds it from the saved league, so a non-null league is
	/// required.
	/// </summary>
	public void loadLeague () {
		loadPanel (4);
		loadTeam ();
	}



	/// <summary>
	/// When a league is already saved, this shows a warning panel (pnlWl1 for league 1, pnlWl2
	/// otherwise) instead of starting over. unsetLeague discards the saved league and saves.
	/// </summary>
	public void checkForLeague(int l){
		if(PlayerData.persistentData.league!=null){
			if (l == 1) {
				pnlWl1.SetActive (true);
			} else {
				pnlWl2.SetActive (true);
			}
		} else {
			loadNewLeague (l);
		}
	}
	/// <summary>
	/// Values other than 1 and 2 open no panel, but they are still stored in selectedLeague, which
	/// signTeam reads.
	/// </summary>
	public void loadNewLeague(int league) {
		if (league == 1) {
			loadPanel (3);
			generateOffers (1);
			loadOffer (0);
		} else if (league == 2) {
			loadPanel (3);
			generateOffers (2);
			loadOffer (0);
		}
		selectedLeague = league;
	}

	/// <summary>
	/// For league 1, rebuilds offers from teamsL1, keeping teams whose driverRtg is not above the
	/// player's Rating; e.g. Rating 60 admits teams rated 60 or less. For other leagues offers is
	/// left empty.
	/// </summary>
	void generateOffers(int lg) {
		offers = new List<careerTeam> ();

			if (lg == 1) {
				foreach (careerTeam team in dataScr.teamsL1) {
					if (team.driverRtg <= PlayerData.persistentData.Rating) {
						offers.Add (team);
					}
				}
			} 
	}

	public void loadOffer(int step) {
		if (menuCarObj != null) {
			Destroy (menuCarObj);
		}

		// 0 restarts at the first offer. 1 and -1 move only while staying inside offers, so a
		// press at either end does nothing, and any other value keeps sel.
		if (step == 0) {
			sel = 0;
		} else if (step == 1 && sel< offers.Count-1) {
			sel ++;
		} else if (step == -1 && sel > 0) {
			sel--;
		}
			// Prefabs are loaded from Resources as MenuCars/mc followed by the car id; offers must
			// be non-empty at this point.
			menuCarObj = Instantiate (Resources.Load ("MenuCars/mc" + offers [sel].car, typeof(GameObject)), menuCarSpawnPos.position, menuCarSpawnPos.rotation) as GameObject;
			txtOTeam.text = "Team: " + offers [sel].name + "\n Car: " + offers [sel].model + "\nSponsor money for 1st place: " + offers[sel].raceBudget.ToString();
	}

	/// <summary>
	/// Rebuilds the league hub from the saved league: difficulty as a percentage (5 shows 50%), the
	/// player team's car preview, and either the next event or the finish button.
	/// </summary>
	public void loadTeam() {
		if (menuCarObj != null) {
			Destroy (menuCarObj);
		}
		txtLeagueDiff.text = "Season Difficulty: " + (PlayerData.persistentData.league.difficulty * 10).ToString () + "%";
		menuCarObj = Instantiate (Resources.Load ("MenuCars/mc" + PlayerData.persistentData.league.getPlayerTeam().car, typeof(GameObject)), menuCarSpawnPos.position, menuCarSpawnPos.rotation) as GameObject;
				// stage indexes the next track, so stage equal to tracks.Count means the season is
				// over; e.g. with 8 tracks, stage 8 shows Finish and hides Race.
				if (PlayerData.persistentData.league.stage == PlayerData.persistentData.league.tracks.Count) {
					txtEvent.text = string.Empty;
					btnFinishLeague.SetActive (true);
					btnLeagueRace.SetActive (false);
				} else {
			btnFinishLeague.SetActive (false);
					btnLeagueRace.SetActive (true);
				// While loadQ is set, the next session for this track is qualifying.
				if(PlayerData.persistentData.league.loadQ){
					txtEvent.text = "Next Event: " + PlayerData.persistentData.league.tracks [PlayerData.persistentData.league.stage].trackName + " Qualifying";
				} else {
					txtEvent.text = "Next Event: " + PlayerData.persistentData.league.tracks [PlayerData.persistentData.league.stage].trackName;
				}
			}
	}

	/// <summary>
	/// Leagues without qualifying clear loadQ so the race itself loads. flagLM makes the menu
	/// reopen the league hub on return, and nextScene is set to the current track's scene before
	/// switching to the levelload scene.
	/// </summary>
	public void loadRace() {
		if (!PlayerData.persistentData.league.usesQ) {
			PlayerData.persistentData.league.loadQ = false;
		}
		PlayerData.persistentData.IsSingleRace = false;
		PlayerData.persistentData.flagLM = true;
		PlayerData.persistentData.nextScene = PlayerData.persistentData.league.tracks[PlayerData.persistentData.league.stage].sceneName;
		SceneManager.LoadScene ("levelload");
	}

	/// <summary>
	/// Starts a career with the offer at sel. For league 1, the saved league becomes
	/// dataScr.league1 with shuffled tracks and a grid built from teamsL1. The team whose name
	/// matches becomes player-driven, its race budget becomes teamMoney, and all three tune-up
	/// levels reset to 100.
	/// </summary>
	public void signTeam() {
if (selectedLeague == 1) {
			PlayerData.persistentData.league = dataScr.league1;
			PlayerData.persistentData.league.shuffleTracks ();
			PlayerData.persistentData.league.grid = dataScr.teamsL1.ToList ();
		}
		PlayerData.persistentData.teamName = offers [sel].name;
		PlayerData.persistentData.teamMoney = offers [sel].raceBudget;
		foreach (careerTeam team in PlayerData.persistentData.league.grid) {
			if (team.name == PlayerData.persistentData.teamName) {
				team.isAI = false;
			}
		}
		// Every new season uses qualifying and starts with it pending.
		PlayerData.persistentData.league.usesQ = true;
		PlayerData.persistentData.league.loadQ = true;
		PlayerData.persistentData.tuPower = 100f;
		PlayerData.persistentData.tuBrakes = 100f;
		PlayerData.persistentData.tuHandle = 100f;
		loadPanel (4);
		loadTeam ();
		// Saved after the hub is rebuilt, so the new league and money persist.
		PlayerData.persistentData.save ();
	}

	/// <summary>
	/// Sorts the grid by careerTeam's default ordering and writes one row per team, so stdNames and
	/// stdResult need at least as many entries as the grid. The player's row shows playerName in
	/// yellow; AI rows show aiDriver in white.
	/// </summary>
	public void loadStandings() {

		PlayerData.persistentData.league.grid.Sort ();
		int i = 0;
		foreach (careerTeam tmp in PlayerData.persistentData.league.grid) {
			if (tmp.isAI) {
				stdNames [i].text = tmp.aiDriver;
				stdNames [i].color = Color.white;
			} else {
				stdNames [i].text = PlayerData.persistentData.playerName;
				stdNames [i].color = Color.yellow;
			}
			stdResult[i].text = tmp.points.ToString ();
			i++;
		}
	}

	/// <summary>
	/// Orders the grid with CT_SortByQ. While qualifying is still pending, times show as dashes;
	/// otherwise they show as FormatQTime strings.
	/// </summary>
	public void loadStandingsQ(){
		PlayerData.persistentData.league.grid.Sort (new CT_SortByQ ());
		int i = 0;
					if (PlayerData.persistentData.league.loadQ) {
						foreach (careerTeam tms in PlayerData.persistentData.league.grid) {
							if (tms.isAI) {
								stdNames [i].text = tms.aiDriver;
								stdNames [i].color = Color.white;
							} else {
								stdNames [i].text = PlayerData.persistentData.playerName;
								stdNames [i].color = Color.yellow;
							}
							stdResult[i].text = "------";
							i++;
						}
					} else {
						foreach (careerTeam tms in PlayerData.persistentData.league.grid) {
							if (tms.isAI) {
								stdNames [i].text = tms.aiDriver;
								stdNames [i].color = Color.white;
							} else {
								stdNames [i].text = PlayerData.persistentData.playerName;
								stdNames [i].color = Color.yellow;
							}
							stdResult[i].text = FormatQTime(tms.qTime);
							i++;
						}
					}
		}

	/// <summary>
	/// Clears the league and team so prepareLeagueMenu will disable Continue, then returns to panel
	/// 0 and saves.
	/// </summary>
	public void finishSeason () {
		PlayerData.persistentData.league = null;
		PlayerData.persistentData.teamName = null;
		btnFinishLeague.SetActive (false);
		loadPanel (0);
		PlayerData.persistentData.save ();

	}



	/// <summary>
	/// Buys one upgrade and redraws the tune-up panel: t 1 is power, 2 is handling and 3 is brakes,
	/// and any other value (0 is used for refresh) only redraws. Each purchase costs
	/// league.tuneupCost and is skipped when teamMoney is short.
	/// </summary>
	public void loadTuneUp(int t) {
		// Rewarded videos are offered only while rvt is below stage*3+3: three by stage 0, six by
		// stage 1 and nine by stage 2.
		if (PlayerData.persistentData.league.rvt < (PlayerData.persistentData.league.stage*3)+3) {
			if (UnityEngine.Advertisements.Advertisement.IsReady ("rewardedVideo")) {
				btnTeamRV.SetActive (true);
			} else {
				btnTeamRV.SetActive (false);
			}
		} else {
			btnTeamRV.SetActive (false);
		}
		int cstHandle = PlayerData.persistentData.league.tuneupCost;
		int cstPower = PlayerData.persistentData.league.tuneupCost;
		int cstBrakes = PlayerData.persistentData.league.tuneupCost;

		if (t == 1 && PlayerData.persistentData.teamMoney >= cstPower) {
			// Up to 100, each purchase adds one point; above 100 it adds a twentieth of the gap to
			// 115, e.g. 105 gains 0.5.
			if (PlayerData.persistentData.tuPower <= 100f) {
				PlayerData.persistentData.tuPower++;
			} else {
				PlayerData.persistentData.tuPower += ((115f-PlayerData.persistentData.tuPower)/20);
			}
			PlayerData.persistentData.teamMoney -= cstPower;
		} else if (t == 2 && PlayerData.persistentData.teamMoney >= cstHandle) {
			if (PlayerData.persistentData.tuHandle <= 100f) {
				PlayerData.persistentData.tuHandle++;
			} else {
				PlayerData.persistentData.tuHandle += ((115f-PlayerData.persistentData.tuHandle)/20);
			}
			PlayerData.persistentData.teamMoney -= cstHandle;
		} else if (t == 3 && PlayerData.persistentData.teamMoney >= cstBrakes) {
			// Brakes gain 5 points up to 100, then a twentieth of the gap to 150; e.g. 110 gains
			// 2.
			if (PlayerData.persistentData.tuBrakes <= 100f) {
				PlayerData.persistentData.tuBrakes=PlayerData.persistentData.tuBrakes+5f;
			} else {
				PlayerData.persistentData.tuBrakes += ((150f-PlayerData.persistentData.tuBrakes)/20);
			}
			PlayerData.persistentData.teamMoney -= cstBrakes;
		}

		btnTunePower.gameObject.GetComponentInChildren<Text> ().text = "Tune engine\n(" + PlayerData.persistentData.league.tuneupCost.ToString () + "$)";
		btnTuneHandle.gameObject.GetComponentInChildren<Text> ().text = "Improve handling\n(" + PlayerData.persistentData.league.tuneupCost.ToString () + "$)";
		btnTuneBrakes.gameObject.GetComponentInChildren<Text> ().text = "Improve brakes\n(" + PlayerData.persistentData.league.tuneupCost.ToString () + "$)";
		txtTUPower.text = PlayerData.persistentData.tuPower.ToString()+"%";
		txtTUBrakes.text = PlayerData.persistentData.tuBrakes.ToString () + "%";
		txtTUHandling.text = PlayerData.persistentData.tuHandle.ToString () + "%";
		// A button locks when money is short or its stat has reached its cap: 120 for power and
		// handling, 150 for brakes.
		if (cstPower > PlayerData.persistentData.teamMoney||PlayerData.persistentData.tuPower>=120f) {
			btnTunePower.interactable = false;
		} else {
			btnTunePower.interactable = true;
		}
		if (cstHandle > PlayerData.persistentData.teamMoney || PlayerData.persistentData.tuHandle>=120f) {
			btnTuneHandle.interactable = false;
		} else {
			btnTuneHandle.interactable = true;
		}
		if (cstBrakes > PlayerData.persistentData.teamMoney||PlayerData.persistentData.tuBrakes>=150f) {
			btnTuneBrakes.interactable = false;
		} else {
			btnTuneBrakes.interactable = true;
		}


		txtBudget.text = "Team budget: " + PlayerData.persistentData.teamMoney.ToString () + "$";
	}
	/// <summary>
	/// 0 reuses the league stored in SRLeague, and any other value replaces it. Only league 1
	/// assigns srTeams, and sel resets to the first car.
	/// </summary>
	public void loadSRCars(int l) {
		if (l == 0) {
			l = SRLeague;
		} else {
			SRLeague = l;
		}
		sel = 0;
		if (l == 1) {
			srTeams = dataScr.teamsL1;
		}
	}

	/// <summary>
	/// step moves sel and is clamped to the car list, so 0 only redraws. The shown car becomes
	/// srPlayerCar even while locked. Its raceBudget doubles as the coin unlock price, and cars
	/// already in uCars show Select instead of Unlock.
	/// </summary>
	public void getSRCar(int step) {
		if (menuCarObj != null) {
			Destroy (menuCarObj);
		}
		sel = Mathf.Clamp (sel + step, 0, srTeams.Length-1);
		PlayerData.persistentData.srPlayerCar = srTeams [sel].car;
		menuCarObj = Instantiate (Resources.Load ("MenuCars/mc" + srTeams [sel].car, typeof(GameObject)), menuCarSpawnPos.position, menuCarSpawnPos.rotation) as GameObject;
		txtSRCarPrice.text = "Unlock Cost: " + srTeams [sel].raceBudget.ToString () + " coins";
		btnSelectCar.SetActive (false);
		btnUnlockCar.SetActive (true);
		foreach (string tmp in PlayerData.persistentData.uCars) {
			if (tmp == srTeams [sel].car) {
				btnUnlockCar.SetActive (false);
				btnSelectCar.SetActive (true);
				txtSRCarPrice.text = string.Empty;
			} 		}
	}



	/// <summary>
	/// Deducts raceBudget coins, records the car in uCars and redraws. When coins are short, it
	/// shows the broke message, with a rewarded video button only if an ad is ready. Progress is
	/// saved in both cases.
	/// </summary>
	public void unlockCar() {
		if (PlayerData.persistentData.coins >= srTeams [sel].raceBudget) {
			PlayerData.persistentData.coins -= srTeams [sel].raceBudget;
			PlayerData.persistentData.uCars.Add (srTeams [sel].car);
			getSRCar (0);
		} else {
			MSGbroke.SetActive (true);
			if (UnityEngine.Advertisements.Advertisement.IsReady ("rewardedVideo")) {
				btnRV.SetActive (true);
			} else {
				btnRV.SetActive (false);
			}
		}
		PlayerData.persistentData.save ();
	}

	/// <summary>
	/// Removes the car preview, since the track screen shows a sprite, and restarts track browsing
	/// at 0.
	/// </summary>
	public void loadSRTracks() {
		if (menuCarObj != null) {
			Destroy (menuCarObj);
		}
		sel = 0;
	}

	/// <summary>
	/// Each allTracks entry serves both as the Resources path of its preview sprite and, in
	/// loadSRace, as the scene name. Every track costs 1000 coins, and tracks already in uTracks
	/// show Select.
	/// </summary>
	public void getSRTrack(int step) {
		sel = Mathf.Clamp (sel + step, 0, dataScr.allTracks.Length-1);
		txtTrack.text=string.Empty;
		imgTrack.sprite = Resources.Load (dataScr.allTracks [sel], typeof(Sprite)) as Sprite;
		txtSRTrackPrice.text = "Unlock Cost: 1000 coins";
		btnSelectTrack.SetActive (false);
		btnUnlockTrack.SetActive (true);
		foreach (string tmp in PlayerData.persistentData.uTracks) {
			if (tmp == dataScr.allTracks [sel]) {
				btnUnlockTrack.SetActive (false);
				btnSelectTrack.SetActive (true);
				txtSRTrackPrice.text = string.Empty;
			} 		}
	}

	/// <summary>
	/// Same flow as unlockCar, with a fixed price of 1000 coins.
	/// </summary>
	public void unlockTrack() {
		if (PlayerData.persistentData.coins >= 1000) {
			PlayerData.persistentData.coins -= 1000;
			PlayerData.persistentData.uTracks.Add (dataScr.allTracks [sel]);
			getSRTrack (0);
		} else {
			MSGbroke.SetActive (true);
			if (UnityEngine.Advertisements.Advertisement.IsReady ("rewardedVideo")) {
				btnRV.SetActive (true);
			} else {
				btnRV.SetActive (false);
			}
		}
		PlayerData.persistentData.save ();
	}

	/// <summary>
	/// Builds srGrid from every team in srTeams and marks the team driving srPlayerCar as the
	/// player.
	/// </summary>
	public void loadSRace() {
		PlayerData.persistentData.IsSingleRace = true;
		PlayerData.persistentData.srGrid = new List<careerTeam>();
		foreach (careerTeam tmp in srTeams) {
			if(tmp.car==PlayerData.persistentData.srPlayerCar){
			tmp.isAI = false;
				PlayerData.persistentData.srGrid.Add (tmp);
			}else{
				PlayerData.persistentData.srGrid.Add (tmp);
			}
		}
		if (PlayerData.persistentData.OptionSingleRaceQualifying) {
			PlayerData.persistentData.IsQualifying = true;
		} else {
			PlayerData.persistentData.IsQualifying = false;
			// Without qualifying, the start order is a Fisher-Yates shuffle: slot i swaps with a
			// random slot from i to the end, so every order is equally likely.
			for (int i = 0; i < PlayerData.persistentData.srGrid.Count; i++) {
				careerTeam tmp = PlayerData.persistentData.srGrid [i];
				int r = UnityEngine.Random.Range (i, PlayerData.persistentData.srGrid.Count);
				PlayerData.persistentData.srGrid [i] = PlayerData.persistentData.srGrid [r];
				PlayerData.persistentData.srGrid [r] = tmp;
			}
		}
		// sel here is the track index left by getSRTrack.
		PlayerData.persistentData.nextScene = dataScr.allTracks[sel];
		SceneManager.LoadScene ("levelload");
	}

/// <summary>
/// step 0 only shows the saved value; other steps adjust it within 5 to 50 laps.
/// </summary>
public void setSRLaps (int step) {
		if (step == 0) {
			txtSRLaps.text = PlayerData.persistentData.SRLaps.ToString ();
		} else {
			PlayerData.persistentData.SRLaps = Mathf.Clamp (PlayerData.persistentData.SRLaps + step, 5, 50);
			txtSRLaps.text = PlayerData.persistentData.SRLaps.ToString ();
		}
}


	/// <summary>
	/// Difficulty runs from 1 to 10 and shows as tens of percent, e.g. 7 reads 70%.
	/// </summary>
	public void setSRDiff (int step) {
		if (step == 0) {
			txtSRDiff.text = (PlayerData.persistentData.SRDiff*10).ToString ()+"%";
		} else {
			PlayerData.persistentData.SRDiff = Mathf.Clamp (PlayerData.persistentData.SRDiff + step, 1, 10);
			txtSRDiff.text = (PlayerData.persistentData.SRDiff*10).ToString ()+"%";
		}
	}

	/// <summary>
	/// step 0 resets race distance to 100%; other steps move it within 25 to 100.
	/// </summary>
	public void setCLLaps (int step) {
		if (step == 0) {
			PlayerData.persistentData.league.distance = 100;
			txtCLLaps.text = PlayerData.persistentData.league.distance.ToString ()+"%";
		} else {
			PlayerData.persistentData.league.distance = Mathf.Clamp (PlayerData.persistentData.league.distance + step, 25, 100);
			txtCLLaps.text = PlayerData.persistentData.league.distance.ToString ()+"%";
		}
	}


	/// <summary>
	/// step 0 resets difficulty to 5; other steps move it within 1 to 10. The hub label is updated
	/// as well.
	/// </summary>
	public void setCLDiff (int step) {
		if (step == 0) {
			PlayerData.persistentData.league.difficulty = 5;
			txtCLDiff.text = PlayerData.persistentData.league.difficulty.ToString ();
			txtLeagueDiff.text = "Season Difficulty: " + (PlayerData.persistentData.league.difficulty * 10).ToString () + "%";
		} else {
			PlayerData.persistentData.league.difficulty = Mathf.Clamp (PlayerData.persistentData.league.difficulty + step, 1, 10);
			txtCLDiff.text = PlayerData.persistentData.league.difficulty.ToString ();
			txtLeagueDiff.text = "Season Difficulty: " + (PlayerData.persistentData.league.difficulty * 10).ToString () + "%";
		}
	}


	/// <summary>
	/// An empty field falls back to the name Player.
	/// </summary>
	public void setName (InputField txt) {
		
			if (txt.text == string.Empty) {
				PlayerData.persistentData.playerName = "Player";
			} else {
				PlayerData.persistentData.playerName = txt.text;
			}
	}

	public void loadName(InputField txt) {
		txt.text = PlayerData.persistentData.playerName;
	}


	public void loadOptions() {
		txtOptSteerMode.text = PlayerPrefs.GetString ("MobileControlType");
	}

	/// <summary>
	/// Toggles the MobileControlType preference; any value other than Touch, including no saved
	/// value, becomes Touch.
	/// </summary>
	public void setSteerMode() {
		if (PlayerPrefs.GetString ("MobileControlType") == "Touch") {
			PlayerPrefs.SetString ("MobileControlType", "Tilt");
		} else {
			PlayerPrefs.SetString ("MobileControlType", "Touch");
		}
		txtOptSteerMode.text = PlayerPrefs.GetString ("MobileControlType");
	}

	public void quitGame () {
		UnityEngine.Application.Quit ();
	}

	/// <summary>
	/// Formats seconds as minutes:seconds:milliseconds; e.g. 83.5 gives 01:23:500.
	/// </summary>
	public string FormatQTime(float time) {
		int min = (int)Mathf.Floor(time / 60f);
		int sec = (int)time % 60;
		int ms = (int)(time * 1000f) % 1000;
		return string.Format("{0:00}:{1:00}:{2:000}", min, sec, ms);
	}

	/// <summary>
	/// type is set on the handler before the ad plays so that its callback pays the matching
	/// reward: 0 pays coins, other values pay team money.
	/// </summary>
	public void showALRV(int type){
		RewardedVideoHandler.Instance.type = type;
		RewardedVideoHandler.Instance.ShowRewardedVideo ();
	}

	/// <summary>
	/// Saves the slider volume and applies it to the menu music immediately.
	/// </summary>
	public void setMusic() {
		PlayerData.persistentData.optMusic = sldMusic.value;
		GetComponent<AudioSource> ().volume = PlayerData.persistentData.optMusic;
	}

	public void setSRQ () {
		PlayerData.persistentData.OptionSingleRaceQualifying = tglSRQ.isOn;
	}

	public void setDmg () {
		PlayerData.persistentData.optDmg = tglDmg.isOn;
	}

	public void setDust () {
		PlayerData.persistentData.optDust = tglDust.isOn;
	}
}
