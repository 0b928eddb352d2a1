/*
 * Starts races through menu commands and then drives the simulation with frames, finish and wall
 * commands. To reach a state without a real race, tests write ranks, race completion, statistics,
 * velocities and transforms by hand. They cover tune-up effects, the AI taking over after the
 * finish, wall hits and fall recovery, the results board, camera modes and the HUD.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using RGSK;
using EVP;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Builds a plain race with qualifying off, using the first car and first track, so every test
	/// starts from the same grid.
	/// </summary>
	static void SingleRace()
	{
		Run("tglSRQ off\nloadSRCars 1\ngetSRCar 0\nloadSRTracks\ngetSRTrack 0\nloadSRace");
	}

	[Fact]
	public void CareerRace_TuneUpsDamageCautionRankLeadAndHandOver()
	{
		// The lap and difficulty setters are pushed to their low ends before loading; the race
		// must still come up with 10 laps and difficulty 5.
		Run("checkForLeague 1\nsignTeam\nsetCLLaps 0\nsetCLLaps -50\nsetCLDiff 0");
		Data.league.usesQ = false;
		Data.tuPower = 110;
		Data.tuBrakes = 120;
		Data.tuHandle = 90;
		Run("loadRace");
		Assert.Equal(5, gameControl.Instance.diffN);
		Assert.Equal(10, RaceManager.instance.totalLaps);
		VehicleController vehicle = Player.GetComponent<VehicleController>();
		Assert.Equal(new[] { 55f, 2400f, 0.9f }, new[] { vehicle.maxSpeedForward, vehicle.maxBrakeForce, vehicle.tireFriction });
		// With the damage and dust options left at their defaults, every car's damage multiplier
		// is 0 and no dust object exists.
		Assert.All(Cars, c => Assert.Equal(0f, c.GetComponent<VehicleDamage>().multiplier));
		Assert.All(Cars.Where(c => c.tag == "Opponent"), c => Assert.Equal(0.55f, c.GetComponent<OpponentControl>().cautionSpeed, 3));
		Assert.Null(GameObject.Find("dust"));
		// The player is given more race completion than an opponent, plus a total time, so that
		// two frames later the player ranks first with a lead of 20.
		RankManager.instance.racerRanks.Find(r => r.racer == Player).raceCompletion = 5;
		RankManager.instance.racerRanks.Find(r => r.racer != Player).raceCompletion = 4;
		Player.GetComponent<Statistics>().totalTimeCounter = 100;
		Run("frames 2");
		Assert.Equal(1, gameControl.Instance.playerRank);
		Assert.Equal(20f, gameControl.Instance.playerLead, 3);
		// After the player finishes, opponent control replaces player control, top speed halves
		// from 55 to 27.5, friction goes from 0.9 to 2.25 and every opponent is held to 25.
		Run("finish 2 300");
		Assert.Null(Player.GetComponent<PlayerControl>());
		Assert.NotNull(Player.GetComponent<OpponentControl>());
		Assert.Equal(new[] { 27.5f, 2.25f }, new[] { vehicle.maxSpeedForward, vehicle.tireFriction });
		Assert.All(Cars.Where(c => c.tag == "Opponent"), c => Assert.Equal(25f, c.GetComponent<VehicleController>().maxSpeedForward));
	}

	[Fact]
	public void Race_ShadowsWallsRespawnAndDust()
	{
		Data.optDust = true;
		SingleRace();
		GameObject ai = Cars.First(c => c.tag == "Opponent");
		// A car rolled 45 degrees loses its blob shadow, while one tilted by -20 keeps it.
		Player.transform.rotation = Quaternion.Euler(0, 0, 45);
		ai.transform.rotation = Quaternion.Euler(0, 0, -20);
		Run("frames 1");
		Assert.False(Player.GetComponent<playerManager>().blobShadow.gameObject.activeSelf);
		Assert.True(ai.GetComponent<opponentManager>().blobShadow.gameObject.activeSelf);
		Rigidbody body = Player.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 13);
		// A wall hit cuts forward speed from 13 to 10 and pushes the car sideways; moving the wall
		// to the other side reverses the push and scales it by the factor used in the next check.
		Run("wall");
		Assert.Equal(10f, body.velocity.z, 3);
		Assert.Equal(-20000f / 1200 / 30, body.velocity.x, 3);
		GameObject.Find("Wall").transform.position = new Vector3(-3, 0, 0);
		Run("wall");
		Assert.Equal(20000f / 1200 / 30 * (1 - 1 / 1.3f), body.velocity.x, 3);
		ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12);
		// An opponent's own collision handler also cuts its speed to 10 when the thing it hits is
		// the wall.
		ai.SendMessage("OnCollisionEnter", new Collision { transform = GameObject.Find("Wall").transform });
		Assert.Equal(10f, ai.GetComponent<Rigidbody>().velocity.z, 3);
		Transform node = new GameObject("node").transform;
		node.position = new Vector3(1, 2, 3);
		ai.GetComponent<Statistics>().lastPassedNode = node;
		// Dropping a car below the track sends it back to its last passed node on the next frame.
		ai.transform.position = new Vector3(0, -25, 0);
		Run("frames 1");
		Assert.Equal(node.position, ai.transform.position);
		ParticleSystem particles = Player.GetComponentInChildren<dust>().Particles;
		Assert.True(particles.isPlaying);
		// Purely upward motion stops the dust particles that ground movement had started.
		body.velocity = new Vector3(0, 1, 0);
		Run("frames 1");
		Assert.False(particles.isPlaying);
	}

	[Fact]
	public void RaceResults_TimesLapsBehindAndStillRunning()
	{
		SingleRace();
		GameObject ai = Cars.First(c => c.tag == "Opponent");
		RankManager.instance.racerRanks.Find(r => r.racer == Player).raceCompletion = 10;
		RankManager.instance.racerRanks.Find(r => r.racer == ai).raceCompletion = 9;
		Statistics mine = Player.GetComponent<Statistics>(), theirs = ai.GetComponent<Statistics>();
		// The player finishes with a recorded time, and the opponent finishes lapped while on lap
		// 4, so its result reads "+ 2 laps"; any racer that has not finished shows "Running...".
		mine.finishedRace = theirs.finishedRace = theirs.lapped = true;
		mine.totalRaceTime = "05:00.00";
		theirs.lap = 4;
		RaceManager.instance.raceCompleted = true;
		Run("frames 1");
		Assert.Equal(new[] { "Player", ai.name }, gameControl.Instance.stdNames.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "05:00.00", "+ 2 laps", "Running..." }, gameControl.Instance.stdResult.Take(3).Select(t => t.text));
	}

	[Fact]
	public void Camera_FollowsBehindTarget_DashView_CyclesModes_SwingsWhenReversing()
	{
		SingleRace();
		camFollow cam = GameObject.Find("Main Camera").GetComponent<camFollow>();
		// The default view sits 8 units behind the target and 2 up; after 60 frames the camera has
		// settled level with the target in x, above it, and pointing along the gap toward it.
		Assert.Equal(new[] { 2f, 8f, 2f }, new[] { cam.camPos, cam.distance, cam.height });
		Transform target = GameObject.Find("camTarget").transform;
		Run("frames 60");
		Vector3 gap = target.position - cam.transform.position;
		Assert.Equal(new[] { 0f, 8f }, new[] { gap.x, gap.z });
		Assert.True(gap.y < 0);
		Vector3 forward = cam.transform.rotation * Vector3.forward;
		Assert.Equal(gap.y / gap.magnitude, forward.y, 3);
		Assert.Equal(gap.z / gap.magnitude, forward.z, 3);
		// switchCam cycles through positions 2, 3 and 1: 3 pins the camera to camPos1, and 1 moves
		// it to 6 back and 1.5 up.
		Run("switchCam");
		Assert.Equal(3, cam.camPos);
		Assert.Equal(GameObject.Find("camPos1").transform.position, cam.transform.position);
		Run("switchCam");
		Assert.Equal(new[] { 1f, 6f, 1.5f }, new[] { cam.camPos, cam.distance, cam.height });
		Run("switchCam");
		Assert.Equal(2, cam.camPos);
		// Driving in reverse at -5 swings the camera by 180 degrees.
		Player.GetComponent<VehicleController>().speed = -5;
		Run("frames 1");
		Assert.Equal(180f, cam.adjust);
	}

	[Fact]
	public void Hud_FpsOdometerScreenshotsAndSpinningMenuCar()
	{
		SingleRace();
		Run("frames 100");
		// Over 100 frames the frame-time label settles at 33.3 ms, which is 30 fps.
		Assert.Equal("33.3 ms (30 fps)", GUI.labels.Single());
		Odometer odometer = Player.GetComponent<Odometer>();
		float before = odometer.totalDistance;
		// A move of 3 along x and 4 along y adds a straight-line distance of 5 to the odometer.
		Player.transform.position = Player.transform.position + new Vector3(3, 4, 0);
		Run("frames 1");
		Assert.Equal(5f, odometer.totalDistance - before, 3);
		// Each screenshot key press writes the next numbered file in the ss folder under the
		// persistent data path.
		Run("key n\nkey n");
		Assert.True(File.Exists(Path.Combine(folder, "ss", "Screenshot0.jpg")));
		Assert.True(File.Exists(Path.Combine(folder, "ss", "Screenshot1.jpg")));
		Run("scene mainMenu\ncheckForLeague 1");
		float heading = Menu.menuCarObj.transform.eulerAngles.y;
		Run("frames 30");
		// Over 30 frames the menu car turns 20 degrees toward a smaller heading.
		Assert.Equal(heading - 20, Menu.menuCarObj.transform.eulerAngles.y, 2);
	}
}
