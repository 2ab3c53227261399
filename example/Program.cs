// The start: plays the engine's part for one level.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static TCS_GameplayHandler;
using static UnityEngine.Object;

public class Program
{
	// Lays out a fresh level as the editor would and starts it.
	public static TCS_GameplayHandler LoadLevel(GameType gameType, DayType dayType)
	{
		// Clears the shared scene list, so a second call starts from an empty world and
		// FindObjectOfType cannot return objects left from an earlier level.
		GameObject.scene.Clear();
		new GameObject("Camera", typeof(Camera), typeof(FlareLayer), typeof(TCS_VehicleCamera));
		new GameObject("Light").AddComponent<Light>().flare = new Flare();
		GameObject level = new("Level", typeof(TCS_Properties), typeof(TCS_RoadPooling), typeof(TCS_TrafficPooling), typeof(TCS_CoinsPooling), typeof(TCS_ArenaHandler));
		// Both vehicles start inactive, so Engine.Send and FindObjectOfType skip them; index 0 is
		// "Car" and index 1 is "Truck".
		level.AddComponent<TCS_PlayerVehicles>().vehicles = Array.ConvertAll(new[] { "Car", "Truck" }, name => new TCS_PlayerVehicles.Vehicle { vehicle = new GameObject(name, typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(TCS_PlayerHandler)) { activeSelf = false }.GetComponent<TCS_PlayerHandler>() });
		TCS_GameOverPanel panel = level.AddComponent<TCS_GameOverPanel>();
		// The panel and the offer start hidden, so their activeSelf later shows whether the game
		// opened them.
		panel.content = new GameObject("Panel") { activeSelf = false };
		panel.titleText = panel.content.AddComponent<Text>();
		panel.coinsText = panel.content.AddComponent<Text>();
		level.AddComponent<TCS_UAdsWatchVideoToContinue>().content = new GameObject("Offer") { activeSelf = false };
		TCS_GameplayHandler handler = level.AddComponent<TCS_GameplayHandler>();
		handler.spawnPoint = new GameObject("SpawnPoint").transform;
		handler._gameType = gameType;
		handler._dayType = dayType;
		// Every active object gets Awake before any object gets Start, so the handler fields set
		// above must already be in place.
		Engine.Send("Awake");
		Engine.Send("Start");
		return handler;
	}

	public static void Main(string[] args)
	{
		// Subscribing before LoadLevel catches a spawn raised during Start.
		OnPlayerSpawned += player => Console.WriteLine("spawned " + player.gameObject.name);
		OnPlayerDied += () => Console.WriteLine("player died");
		// args[0] and args[1] must be enum member names, because Enum.Parse throws on any other
		// text.
		LoadLevel(Enum.Parse<GameType>(args[0]), Enum.Parse<DayType>(args[1]));
		TCS_PlayerHandler player = Instance.playerHandler;
		RCC_CarControllerV3 car = player.GetComponent<RCC_CarControllerV3>();
		// Each non-null field shows that the spawn passed the player to that component.
		Console.WriteLine($"controller {car.canControl}, lights {car.lightsOn}, flares {FindObjectOfType<Light>().flare != null}, camera {Instance.vehicleCamera.playerCar != null}, road {TCS_RoadPooling.Instance.reference != null}, traffic {TCS_TrafficPooling.Instance.playerVehicle != null}, coins {TCS_CoinsPooling.Instance.playerVehicle != null}, arena {FindObjectOfType<TCS_ArenaHandler>().playerVehicle != null}");
		Console.Write(File.ReadAllText("PlayerPrefs.txt"));
		if (args.Length < 3)
			return;

		// "continue" is not a GameOverState, so it is played as GameOver and cancelled after the
		// first frame; any other value is parsed directly.
		Instance.GameOver(Enum.Parse<GameOverState>(args[2] == "continue" ? "GameOver" : args[2]));
		// The tests expect the panel after six seconds, so the 2-second frame leaves room for
		// ContinueToGame before that.
		Engine.Frame(2f);
		if (args[2] == "continue")
			Instance.ContinueToGame();
		Engine.Frame(6f);
		TCS_GameOverPanel panel = TCS_GameOverPanel.Instance;
		Console.WriteLine($"offer {FindObjectOfType<TCS_UAdsWatchVideoToContinue>().content.activeSelf}, panel {panel.content.activeSelf} {panel.titleText.text} {panel.coinsText.text}, time scale {Time.timeScale}, audio paused {AudioListener.pause}, energy {player.totalEnergy}, controller {car.canControl}, engine {car.engineRunning}");
	}
}
