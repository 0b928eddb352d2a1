/*
 * Runs the end of a race for single races and career stages. Awake registers the static Instance
 * and reads difficulty, Start sets the lap count, and Update waits for RGSK.RaceManager to report
 * completion. It then fills the standings labels with generated qualifying times or live race
 * results and hands the player's car to opponent control. addResults turns the player's rank into
 * coins, rating, points and money on PlayerData.persistentData and saves it.
 */
using UnityEngine;
using System.Collections.Generic;
// 	http://docs.unity3d.com/ScriptReference/PlayerPrefs.html
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class gameControl : MonoBehaviour {
	
	public static gameControl Instance; //this handles all gameControl events
	
	public	Transform playerPos;
	public 	int playerRank;
	public UnityEngine.UI.Text[] stdNames;
	public UnityEngine.UI.Text[] stdResult;
	public 	GameObject txtQualifying;
	public GameObject txtRank;
	public	float[] qTimes;
	public 	bool qCalculated;
	public 	bool controlRemoved;
	public 	int diffN; //set difficulty 1-5
	public										float playerLead;
	public bool finishON;
	public Material DustMaterial;

	/// <summary>
	/// Instance is set in Awake so that other scripts' Start, such as dust reading DustMaterial,
	/// can find it. targetFrameRate only takes effect with vSyncCount at 0.
	/// </summary>
	void Awake () {
		Instance = this;
		Application.targetFrameRate = 30;
		QualitySettings.vSyncCount = 0;
		if (PlayerData.persistentData) {
			if (PlayerData.persistentData.IsSingleRace) { //single race
				diffN = PlayerData.persistentData.SRDiff;
			} else { //career
				diffN = PlayerData.persistentData.league.difficulty;
			}
		}
	}

	void Start () {
		// Clears this scene's stored best time, so displayResultsQ reads only a time set during
		// this session.
		PlayerPrefs.DeleteKey ("BestTime" + SceneManager.GetActiveScene().name);
		PlayerPrefs.DeleteKey ("BestTimeFloat" + SceneManager.GetActiveScene().name);
		// Hands the chosen laps to the race: single-race laps, or the career distance as per cent of the track's laps.
		if (PlayerData.persistentData) {
			// Example: 20 laps at distance 50 gives a 10-lap race.
			RGSK.RaceManager.instance.totalLaps = PlayerData.persistentData.IsSingleRace ? PlayerData.persistentData.SRLaps : PlayerData.persistentData.league.tracks [PlayerData.persistentData.league.stage].laps * PlayerData.persistentData.league.distance / 100;
		}
	}
	
	/// <summary>
	/// The result runs from min to max inclusive, because d stays below 1, and a power above 1
	/// pulls it toward min: min 1, max 5, power 2 and d 0.5 give floor(1 + 5 × 0.25) = 2.
	/// </summary>
	int GetRandomNumber(int max, int min, float probabilityPower){
		System.Random r = new System.Random();
		double d = r.NextDouble();
		float result = Mathf.Floor(min + (max + 1 - min) * Mathf.Pow((float)d, probabilityPower));
		return (int)result;
	}
	
	/// <summary>
	/// After completion this runs every frame. qCalculated limits the qualifying table and its
	/// random AI times to one calculation, while race rows are rebuilt each frame so Running...
	/// changes as cars finish.
	/// </summary>
	void Update () {
		if (RGSK.RaceManager.instance.raceCompleted) { //race finished
			if (!PlayerData.persistentData.IsSingleRace) { //career mode
				if (PlayerData.persistentData.league.loadQ) { //Part 1 of each stage, Q/rank
					if (!qCalculated) {
						displayResultsQ (PlayerData.persistentData.league.grid);
					}
				} else { //Part 2 of each stage, Race
					displayResultsR ();
				}
			} else { //single race
				if (PlayerData.persistentData.IsQualifying) { //Q/rank

					if (!qCalculated) {
						displayResultsQ (PlayerData.persistentData.srGrid);
					}
				} else { //race
					displayResultsR ();
				}
			}

			if (!controlRemoved) { //if this has happened before then do not create duplicates!
				Destroy (playerPos.gameObject.GetComponent<RGSK.PlayerControl> ()); // remove playercontrol script to stop vehicle
				playerPos.gameObject.AddComponent<RGSK.OpponentControl>();

				controlRemoved = true;
			}
		}
	}

	/// <summary>
	/// Coins are (11 - rank) × diffN for qualifying and double for the race, so rank 1 at
	/// difficulty 3 earns 30, then 60. In single races earnedCoins adds the race award to the
	/// qualifying one; in career each part overwrites it.
	/// </summary>
	public void addResults() {
		if (PlayerData.persistentData.IsSingleRace) { //single race
			if (PlayerData.persistentData.IsQualifying) { //Q race, part 1
				PlayerData.persistentData.coins = PlayerData.persistentData.coins + (((11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN));
				PlayerData.persistentData.earnedCoins = ((11 - playerPos.GetComponent<RGSK.Statistics> ().rank)) * diffN;
				PlayerData.persistentData.flagMSGC = true;
				PlayerData.persistentData.IsQualifying = false;
			} else { //race, part 2
				PlayerData.persistentData.coins = PlayerData.persistentData.coins + (2 * (11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN);
				PlayerData.persistentData.earnedCoins = PlayerData.persistentData.earnedCoins + (2 * (11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN);
				PlayerData.persistentData.flagMSGC = true;
			}
		} else {
			if (PlayerData.persistentData.league.loadQ) { // Q race, part 1
				PlayerData.persistentData.league.loadQ = false; //set to false since this is over
				PlayerData.persistentData.coins = PlayerData.persistentData.coins + (((11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN));
				PlayerData.persistentData.earnedCoins = ((11 - playerPos.GetComponent<RGSK.Statistics> ().rank)) * diffN;
				PlayerData.persistentData.flagMSGC = true;
				PlayerData.persistentData.Rating = PlayerData.persistentData.Rating + ((11 - playerPos.GetComponent<RGSK.Statistics>().rank)/2);


			} else { //race, part 2
				PlayerData.persistentData.coins = PlayerData.persistentData.coins + (2 * (11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN);
				PlayerData.persistentData.earnedCoins = (2 * (11 - playerPos.GetComponent<RGSK.Statistics> ().rank) * diffN);
				PlayerData.persistentData.flagMSGC = true;

				//add points to each team
				int k = 9;

				// Points start at 9 and drop by one per matched team in finishing order: the
				// winner gets 9 and a tenth finisher 0. AI teams match on the Opponent tag and
				// their driver name, and the non-AI team matches on the Player tag.
				for (int i = 0; i < RGSK.RankManager.instance.totalRacers; i++) {
					foreach (careerTeam ct in PlayerData.persistentData.league.grid) { //find the index of ai driver in rank manager
						if (ct.isAI && RGSK.RankManager.instance.racerRanks[i].racer.tag == "Opponent") { //ai just test by name
							if (ct.aiDriver == RGSK.RankManager.instance.racerRanks [i].racer.name) {
								ct.points = ct.points + k;
								k--;
							}	
						} else if (!ct.isAI && RGSK.RankManager.instance.racerRanks[i].racer.tag == "Player") { //player team
							ct.points = ct.points + k;
							k--;
						}
					}
				}

				// The next load becomes this new stage's qualifying, and Start reads tracks[stage]
				// for its laps.
				PlayerData.persistentData.league.stage = PlayerData.persistentData.league.stage + 1; //go to next stage						
				PlayerData.persistentData.league.loadQ = true; //set so race displays qualifying UI
				PlayerData.persistentData.tuBrakes = PlayerData.persistentData.tuBrakes - 10; //reduce tune ups
				PlayerData.persistentData.tuHandle = PlayerData.persistentData.tuHandle - 0.6f;
				PlayerData.persistentData.tuPower = PlayerData.persistentData.tuPower - 0.6f;
				// Example: a budget of 500 at rank 4 gives 125.
				PlayerData.persistentData.teamMoney = PlayerData.persistentData.teamMoney + (PlayerData.persistentData.league.getPlayerTeam().raceBudget / playerPos.GetComponent<RGSK.Statistics> ().rank);
				PlayerData.persistentData.Rating = PlayerData.persistentData.Rating + (11 - playerPos.GetComponent<RGSK.Statistics> ().rank);
			}
		}

					PlayerData.persistentData.save ();

	}

	public void displayResultsQ (List<careerTeam> raceGrid) {
		foreach (careerTeam ct in raceGrid) {
			if (ct.isAI) {
				// Base time for the player's qClass, plus a random -0.5 to 1.5, plus (10 - diffN)
				// × 0.45, minus the team bonus. At diffN 5 with bonus 0.25 that is base + 2.0 plus
				// the random part.
				ct.qTime = qTimes [playerPos.GetComponent<playerManager>().qClass] + UnityEngine.Random.Range (-0.5f, 1.5f) + ((10 - diffN) * 0.45f) - ct.bonus;
			} else {
				ct.qTime = PlayerPrefs.GetFloat ("BestTimeFloat" + SceneManager.GetActiveScene().name);
			}
		}

		raceGrid.Sort (new CT_SortByQ ());

		// Rows are filled up to totalRacers, so the grid and both label arrays need at least that
		// many entries.
		for (int i = 0; i < RGSK.RankManager.instance.totalRacers; i++) {
			if (raceGrid [i].isAI) {
				stdNames[i].text = raceGrid [i].aiDriver;
				stdResult [i].text = FormatQTime (raceGrid [i].qTime);
			} else {

				stdNames[i].color = Color.yellow;
				stdResult[i].color = Color.yellow;
				stdNames[i].text = PlayerData.persistentData.playerName;
				stdResult [i].text = FormatQTime (raceGrid [i].qTime);
			}
		}
		qCalculated = true;
		print ("Q Results Displayed");
	}

	/// <summary>
	/// Rows follow RankManager.racerRanks. A lapped finisher shows its deficit, so totalLaps 10 and
	/// lap 9 show + 2 laps.
	/// </summary>
	public void displayResultsR () {
		for (int i = 0; i < RGSK.RankManager.instance.totalRacers; i++) {
			if (RGSK.RankManager.instance.racerRanks[i].racer.name == string.Empty) { //if player
				stdNames[i].text = PlayerData.persistentData.playerName;
			} else {
				stdNames[i].text = RGSK.RankManager.instance.racerRanks [i].racer.name;
			}

			if (RGSK.RankManager.instance.racerRanks[i].racer.GetComponent<RGSK.Statistics> ().finishedRace) {
				if (RGSK.RankManager.instance.racerRanks[i].racer.GetComponent<RGSK.Statistics> ().lapped) {
					stdResult[i].text = "+ " + (RGSK.RaceManager.instance.totalLaps - RGSK.RankManager.instance.racerRanks[i].racer.GetComponent<RGSK.Statistics> ().lap + 1).ToString() + " laps";
				} else {
					stdResult[i].text = RGSK.RankManager.instance.racerRanks[i].racer.GetComponent<RGSK.Statistics> ().totalRaceTime;
				}
			} else { //racer did not complete race
				stdResult[i].text = "Running...";
			}
		}
	}

	/// <summary>
	/// The int cast binds before %, so seconds use the whole part: 83.5 gives 01:23:500.
	/// </summary>
	public string FormatQTime(float time) {
		// http://answers.unity3d.com/questions/45119/format-float-to-1-decimal-place.html
		int minutes = (int) Mathf.Floor(time/60);
		int seconds = (int) time % 60;
		int fraction = (int) (time * 1000) % 1000;
		return string.Format ("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
	}

}
