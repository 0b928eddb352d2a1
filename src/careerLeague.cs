/*
 * Holds one career season: its team grid, its tracks in running order, the current stage and the
 * qualifying flags, plus helpers for the player's team, qualifying times and track order.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class careerLeague
{
	public  string name;
	public 	List<careerTeam> grid;
	public 	List<raceTrack> tracks;
	public  int tuneupCost;
	public  int stage;
	public  bool usesQ;
	public  bool loadQ;
	public  int distance; //distance in miles
	public  int difficulty; //1-5
	public  int RivalTally;
	public  int rvt; //team videos watched this season

	public careerLeague (string nme, int tuCost) {
		name = nme;
		stage = 0;
		tuneupCost = tuCost;
		tracks = new List<raceTrack>();
		grid = new List<careerTeam>();
		RivalTally = 0;
	}
		
	//return the player's team in the grid
	public careerTeam getPlayerTeam() {
		// Expects a non-AI team in the grid; with none, FindIndex gives -1 and the indexer throws.
		int t = grid.FindIndex (c => c.isAI == false);
		return grid [t];
	}

	//reset all q times
	public void whipeQTimes() {
		foreach (careerTeam ct in grid) {
			ct.qTime = 0;
		}
	}

	public void shuffleTracks() {
		for (int i = 0; i < tracks.Count; i++) {
			raceTrack temp = tracks[i];
			// The int form of Random.Range excludes the upper bound, so each slot swaps with
			// itself or a later slot, an unbiased in-place shuffle.
			int randomIndex = Random.Range(i, tracks.Count);
			tracks[i] = tracks[randomIndex];
			tracks[randomIndex] = temp;
		}
	}

}
