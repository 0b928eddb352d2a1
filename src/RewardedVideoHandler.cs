/*
 * Shows rewarded video ads from an object that survives scene loads and, when a video finishes,
 * pays the reward chosen by type into saved player data and updates the main menu.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardedVideoHandler : MonoBehaviour {

	public static RewardedVideoHandler Instance;
	public int type;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		Instance = this;
		Advertisement.Initialize ("YOUR_GAME_ID", false);

	}

	public void ShowRewardedVideo()
	{
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}

	/// <summary>
	/// type 0 grants 250 coins. Any other value grants 300 team money, counts the watch in rvt
	/// toward the cap checked in loadTuneUp, and redraws the tune-up panel. Skipped or failed
	/// videos are only logged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			if (type == 0) {
				PlayerData.persistentData.coins += 250;
				mainMenu.menu.MSGReward.SetActive (true);
			} else {
				PlayerData.persistentData.teamMoney+=300;
				mainMenu.menu.MSGRewardT.SetActive (true);
				PlayerData.persistentData.league.rvt++;
				mainMenu.menu.loadTuneUp (0);
			}
		} else if (result == ShowResult.Skipped){
			Debug.LogWarning("Video was skipped - Do NOT reward the player");
		} else if (result == ShowResult.Failed){
			Debug.LogError("Video failed to show");
		}
	}

}
