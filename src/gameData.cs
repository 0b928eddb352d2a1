/*
 * Builds fixed career data in Start: ten AI teams in teamsL1 and a league with tune-up cost 200
 * and six tracks whose codes also fill allTracks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
//gameData uses careerLeague object, careerTeam, raceTrack to store all generic data switch for all car leagues

public class gameData : MonoBehaviour
{
	public careerTeam[] teamsL1;
	public string[] allTracks;

	public careerLeague league1;

	// Use this for initialization
	void Start ()
	{
		genData ();
	}

	void genData()
	{
		//create teams
		teamsL1 = new careerTeam[10];
		// Arguments: team number, car, model, race budget, driver rating, AI driver name and
		// bonus. gameControl subtracts the bonus from AI qualifying times, so 0.25 means a quarter
		// second quicker. Budgets rise from 400 to 560 while ratings fall.
		teamsL1[0] = new careerTeam("5","Type10","Fred",400, 450, "R. Bobby", 0.25f);
		teamsL1[1] = new careerTeam("17","Type6","Totoya",425, 250, "M. Kenny", 0.15f);
		teamsL1[2] = new careerTeam("18","Type4","Blizzard",450, 150, "B. Texas", 0.0f);
		teamsL1[3] = new careerTeam("6","Type9","Fred",475, 400, "M. Robinson", 0.25f);
		teamsL1[4] = new careerTeam("24","Type3","Chariot",500, 100, "J. Kid", 0.0f);
		teamsL1[5] = new careerTeam("42","Type8","Fred",520, 350, "H. Rodriguez", 0.25f);
		teamsL1[6] = new careerTeam("20","Type7","Totoya",530, 300, "T. Smoke", 0.15f);
		teamsL1[7] = new careerTeam("43","Type5","Blizzard",540, 200, "R. King", 0.15f);
		teamsL1[8] = new careerTeam("8","Type2","Chariot",550, 40, "D. Junior", 0.0f);
		teamsL1[9] = new careerTeam("3","Type1","Chariot",560, 0, "D. Ironhead", 0.0f);

		//create league with all teams
		league1 = new careerLeague("Stock Cars", 200); //league name, and tune up cost

		league1.tracks.Add(new raceTrack("1/2 Mile Oval","A1",20));
		league1.tracks.Add(new raceTrack("1/2 Mile Oval Night","A2",20));
		league1.tracks.Add(new raceTrack("1/2 Mile Dog Leg","A3",20));
		league1.tracks.Add(new raceTrack("1/2 Mile Dog Leg Night","A4",20));
		league1.tracks.Add(new raceTrack("1/4 Mile D Oval","A5",20));
		league1.tracks.Add(new raceTrack("1/4 Mile D Oval Night","A6",20));

		// Keep this order matching the codes given to league1.tracks above.
		allTracks = new string[6];
		allTracks [0] = "A1";
		allTracks [1] = "A2";
		allTracks [2] = "A3";
		allTracks [3] = "A4";
		allTracks [4] = "A5";
		allTracks [5] = "A6";
	}
}
