// Stand-in for the race kit RGSK: no driving and no lap timing. RaceManager holds the race state and puts a racer
// back on a node; RankManager orders its racers by raceCompletion, highest first, each frame and writes their rank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RGSK
{
	public class RaceManager : MonoBehaviour
	{
		public static RaceManager instance;
		public bool raceCompleted;
		public int totalLaps;

		void Awake() { instance = this; }

		public void RespawnRacer(Transform racer, Transform node, float height)
		{
			racer.position = node.position;
			racer.rotation = node.rotation;
		}
	}

	public class RacerRank
	{
		public GameObject racer;
		public float raceCompletion;
	}

	public class RankManager : MonoBehaviour
	{
		public static RankManager instance;
		public int totalRacers;
		public List<RacerRank> racerRanks = new List<RacerRank>();

		void Awake() { instance = this; }

		void Update()
		{
			racerRanks = racerRanks.OrderByDescending(r => r.raceCompletion).ToList();
			for (int i = 0; i < racerRanks.Count; i++) racerRanks[i].racer.GetComponent<Statistics>().rank = i + 1;
		}
	}

	public class Statistics : MonoBehaviour
	{
		public int rank, lap;
		public bool finishedRace, lapped;
		public string totalRaceTime;
		public float totalTimeCounter;
		public Transform lastPassedNode;
	}

	public class PlayerControl : MonoBehaviour
	{
		public enum InputTypes { Desktop }
		public InputTypes inputType;
	}

	public class OpponentControl : MonoBehaviour
	{
		public float brakeSensitivity, cautionSpeed, cautionAngle, cautionAmount, steerSensitivity, avoidanceSensitivity;
	}
}
