/*
 * Drives the gameplay handler through Program.LoadLevel, advances time with Engine.Frame and reads
 * the results from scene components, Time, AudioListener and PlayerPrefs. Static fields record the
 * latest spawned car and whether the death event fired, through the handler's static events, which
 * the static constructor subscribes to once. The scene, the time scale and the stored values are
 * shared statics, so each test relies on LoadLevel clearing the scene, and it sets any value it
 * checks.
 */
using UnityEngine;
using Xunit;
using static TCS_GameplayHandler;
using static UnityEngine.Object;

public class GameplayTests
{
	static TCS_GameplayHandler handler;
	static RCC_CarControllerV3 car;
	static bool died;

	static GameplayTests()
	{
		// The handlers stay subscribed for the whole run, and each spawn overwrites car with the
		// newest controller.
		OnPlayerSpawned += player => car = player.GetComponent<RCC_CarControllerV3>();
		OnPlayerDied += () => died = true;
	}

	static void Play(GameType gameType, DayType dayType = DayType.day)
	{
		// The mode value indexes this array directly, so free roam, highway and arena must be
		// values 0, 1 and 2.
		string key = new[] { "FreeRoamPlays", "TotalHighwayPlays", "TotalArenaPlays" }[(int)gameType];
		int plays = PlayerPrefs.GetInt(key) + PlayerPrefs.GetInt("TotalPlays");
		handler = Program.LoadLevel(gameType, dayType);
		// Starting a level must add one to the mode counter and one to TotalPlays; for example, 3
		// and 10 before must add up to 15 after.
		Assert.True(handler.gameStarted && PlayerPrefs.GetInt(key) + PlayerPrefs.GetInt("TotalPlays") == plays + 2);
		// Reset after loading, so a death flag from an earlier test does not carry over.
		died = false;
	}

	[Fact]
	public void LevelStart()
	{
		foreach (int lensFlares in new[] { 1, 0 })
		{
			PlayerPrefs.SetInt("LensFlares", lensFlares);
			// Zero is set first to prove that starting a level restores the time scale to 1.
			Time.timeScale = 0f;
			Play(GameType.freeRoamMode);
			Assert.Equal((1f, lensFlares == 1, lensFlares == 1), (Time.timeScale, FindObjectOfType<Light>().flare != null, FindObjectOfType<FlareLayer>().enabled));
		}
	}

	[Fact]
	public void FreeRoamSpawnAtNight()
	{
		PlayerPrefs.SetInt("SelectedVehicleIndex", 1);
		Play(GameType.freeRoamMode, DayType.night);
		// Index 1 picks "Truck", whose copy is named "Truck(Clone)"; a night level is expected to
		// switch the lights on.
		Assert.Equal(("Truck(Clone)", car.gameObject, true, true), (car.gameObject.name, handler.vehicleCamera.playerCar, car.canControl, car.lightsOn));
	}

	[Fact]
	public void HighwaySpawn()
	{
		Play(GameType.highwayMode);
		Transform at = car.gameObject.transform;
		// The expected values are a forward force of 100, a steer angle of 15, and a camera
		// distance of 6.5 and height of 7.5 instead of the defaults 6 and 2, with reverse view
		// off.
		Assert.Equal((at, at, at, 100f, 15f, 6.5f, 7.5f, false), (TCS_RoadPooling.Instance.reference, TCS_TrafficPooling.Instance.playerVehicle, TCS_CoinsPooling.Instance.playerVehicle, car.GetComponent<Rigidbody>().relativeForce.z, car.highspeedsteerAngle, handler.vehicleCamera.distance, handler.vehicleCamera.height, handler.vehicleCamera.reverseCam));
	}

	[Fact]
	public void ArenaSpawn()
	{
		Play(GameType.arenaMode);
		Assert.Same(car.gameObject, FindObjectOfType<TCS_ArenaHandler>().playerVehicle);
	}

	[Fact]
	public void GameOverAfterSixSeconds()
	{
		// The states run 0 to 2, and each picks its expected title; the offer is expected for
		// states 0 and 1 only, and the engine is expected to stop only in state 0.
		for (int state = 0; state < 3; state++)
		{
			Play(GameType.highwayMode);
			TCS_GameOverPanel panel = TCS_GameOverPanel.Instance;
			handler.GameOver((GameOverState)state);
			// With a time scale of 1, 5.5 seconds is still short of six, and the next 0.5 seconds
			// reaches it.
			Engine.Frame(5.5f);
			Assert.False(panel.content.activeSelf || died);
			Engine.Frame(0.5f);
			Assert.Equal((state != 2, true, true, true, new[] { "Out Of Battery", "Game Over", "You Win" }[state], "0", 0f, state != 0), (FindObjectOfType<TCS_UAdsWatchVideoToContinue>().content.activeSelf, panel.content.activeSelf, died, AudioListener.pause, panel.titleText.text, panel.coinsText.text, Time.timeScale, car.engineRunning));
		}
	}

	[Fact]
	public void ContinueCancelsGameOver()
	{
		Play(GameType.freeRoamMode);
		handler.GameOver(GameOverState.OutOfBattery);
		// Control, engine and energy are cleared so the test can see ContinueToGame restore them
		// to true, true and 100.
		car.canControl = car.engineRunning = false;
		handler.playerHandler.totalEnergy = 0f;
		Engine.Frame(2f);
		handler.ContinueToGame();
		// This frame passes the six-second mark, which proves the pending game over was cancelled.
		Engine.Frame(6f);
		Assert.Equal((false, 1f, 100f, true, true, true), (TCS_GameOverPanel.Instance.content.activeSelf, Time.timeScale, handler.playerHandler.totalEnergy, car.canControl, car.engineRunning, handler.gameStarted));
	}
}
