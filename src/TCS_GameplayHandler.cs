/*
 * Spawns the player's chosen vehicle at a spawn point, hooks it into the camera and the systems of
 * the current game mode, and counts plays per mode in PlayerPrefs. Awake applies the global time
 * scale and optional flare removal before Start spawns the car. GameOver clears gameStarted and
 * starts a named coroutine that waits six seconds, then raises OnPlayerDied, shows the result
 * panel and pauses time and audio. ContinueToGame can stop that coroutine by name, refill energy
 * and restart the vehicle, while a cooldown counter limits how often the continue offer appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TCS_GameplayHandler : MonoBehaviour {

	public enum GameType
	{
		freeRoamMode,
		highwayMode,
        arenaMode
	}
    
    public enum DayType
    {
        day,
        night
    }

	private static TCS_GameplayHandler _Instance;
	
	/// <summary>
	/// Finds the handler in the scene on first access and caches it; returns null while no handler
	/// exists.
	/// </summary>
	public static TCS_GameplayHandler Instance
	{
		get
		{
			if (_Instance == null) 
                _Instance = FindObjectOfType<TCS_GameplayHandler>();

			return _Instance;
		}
	}

    public GameType _gameType;

    public DayType _dayType;

    public Transform spawnPoint;

    internal GameObject[] playerCars;


    internal TCS_PlayerHandler playerHandler;

    internal TCS_VehicleCamera vehicleCamera;

    public delegate void onPlayerSpawned(TCS_PlayerHandler player);

    public static event onPlayerSpawned OnPlayerSpawned;

    public delegate void onPlayerDied();

    public static event onPlayerDied OnPlayerDied;

    internal bool  gameStarted;

    private GameOverState gameOverState;

    private void Awake()
    {
        Time.timeScale = TCS_Properties.Instance.timeScale;

        vehicleCamera = FindObjectOfType<TCS_VehicleCamera>();

        Light[] lights = FindObjectsOfType<Light>();

        // The default of 1 keeps flares on unless the preference was saved as 0.
        if (PlayerPrefs.GetInt("LensFlares", 1) == 0)
        {
            // Disabling all lens flares in the scene...
            foreach (Light l in lights)
            {
                l.flare = null;
            }

            Camera[] cameras = FindObjectsOfType<Camera>();

            foreach (Camera ca in cameras)
            {
                // Only some cameras carry a FlareLayer, so the lookup is checked before disabling
                // it.
                if (ca.GetComponent<FlareLayer>())
                    ca.GetComponent<FlareLayer>().enabled = false;
            }
        }
    }

	void Start () 
	{
		// With no saved index GetInt returns 0, so the first entry in the vehicle list is spawned.
		SpawnPlayer(PlayerPrefs.GetInt("SelectedVehicleIndex"));
	}

    private void SpawnPlayer(int carIndex)
    {
        // Instantiating selected vehicle...
        GameObject player = Instantiate(TCS_PlayerVehicles.Instance.vehicles[carIndex].vehicle.gameObject, spawnPoint.position, spawnPoint.rotation);
        // DontRequireReceiver lets a vehicle without these handlers spawn without an error.
        player.SendMessage("EnableController", SendMessageOptions.DontRequireReceiver);

        // Enabling headlights and other stuffs for night mode...
        if (_dayType == DayType.night)
        {
            player.SendMessage("EnableLights", SendMessageOptions.DontRequireReceiver);
        }

        // Triggering related event...
        OnPlayerSpawned(player.GetComponent<TCS_PlayerHandler>());

        // Setting player vehicle...
        playerHandler = player.GetComponent<TCS_PlayerHandler>();

        // Switch selected game mode and do related setups...
        switch (_gameType)
        {
            case GameType.freeRoamMode:

                vehicleCamera.SetPlayerCar(player);

                // GetInt returns 0 for a missing key, so the first free roam run stores 1; every
                // play counter here uses the same read, add, write pattern.
                int totalFreeRoamPlayTimes = PlayerPrefs.GetInt("FreeRoamPlays");
                totalFreeRoamPlayTimes += 1;
                PlayerPrefs.SetInt("FreeRoamPlays", totalFreeRoamPlayTimes);

                gameStarted = true;

                break;

            case GameType.highwayMode:

                // Each highway pooling singleton is given the player's transform as its reference.
                TCS_RoadPooling.Instance.reference = player.transform;
                TCS_TrafficPooling.Instance.playerVehicle = player.transform;
                TCS_CoinsPooling.Instance.playerVehicle = player.transform;

                // A forward push of 100 as acceleration gives the car starting speed, and the
                // camera is pulled back and up for the highway view.
                player.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 100f, ForceMode.Acceleration);
                player.GetComponent<RCC_CarControllerV3>().highspeedsteerAngle = 15f;
                vehicleCamera.SetPlayerCar(player);
                vehicleCamera.distance = 6.5f;
                vehicleCamera.height = 7.5f;
                vehicleCamera.reverseCam = false;

                int totalHighwayPlayTimes = PlayerPrefs.GetInt("TotalHighwayPlays");
                totalHighwayPlayTimes += 1;
                PlayerPrefs.SetInt("TotalHighwayPlays", totalHighwayPlayTimes);

                gameStarted = true;

                break;

            case GameType.arenaMode:

                FindObjectOfType<TCS_ArenaHandler>().playerVehicle = player; 

                int totalArenaPlayTimes = PlayerPrefs.GetInt("TotalArenaPlays");
                totalArenaPlayTimes += 1;
                PlayerPrefs.SetInt("TotalArenaPlays", totalArenaPlayTimes);

                gameStarted = true;

                break;
        }

        int totalPlayTimes = PlayerPrefs.GetInt("TotalPlays");
        totalPlayTimes += 1;
        PlayerPrefs.SetInt("TotalPlays", totalPlayTimes);

    }

    public enum GameOverState
    {
        OutOfBattery,
        GameOver,
        Win
    }


    /// <summary>
    /// Starts at 60 so the first game over already meets the threshold. Update adds scaled frame
    /// time, and ContinueToGame resets it to 0, so a death 45 seconds after a continue gets no
    /// offer, while one at 60 seconds does.
    /// </summary>
    float cooldownTimeForVideoAd = 60f;

    void Update()
    {
        cooldownTimeForVideoAd += Time.deltaTime;
    }

    public void GameOver(GameOverState state)
    {
        gameStarted = false;
        // Starting by name is what lets ContinueToGame stop it with
        // StopCoroutine("DelayedGameOver").
        StartCoroutine("DelayedGameOver", state);
    }

    IEnumerator DelayedGameOver(GameOverState state)
    {
        // A win never shows the continue offer.
        if (cooldownTimeForVideoAd >= 60f && state != GameOverState.Win)
            FindObjectOfType<TCS_UAdsWatchVideoToContinue>().ShowContent();
        // During these 6 seconds any continue offer is shown, and ContinueToGame can stop this
        // coroutine before the panel appears and the game pauses.
        yield return new WaitForSeconds(6f);

        OnPlayerDied();

        switch (state)
        {
            case GameOverState.OutOfBattery:
                TCS_GameOverPanel.Instance.Show("Out Of Battery", playerHandler.totalCoins);
                playerHandler.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
                break;

            case GameOverState.GameOver:
                TCS_GameOverPanel.Instance.Show("Game Over", playerHandler.totalCoins);
                break;

            case GameOverState.Win:
                TCS_GameOverPanel.Instance.Show("You Win", playerHandler.totalCoins);
                break;
        }

        // A time scale of 0 freezes scaled time, physics and the cooldown counter in Update.
        Time.timeScale = 0f;
        AudioListener.pause = true;
    }

    public void ContinueToGame()
    {
        // Stopping it before the six seconds end prevents OnPlayerDied, the panel and the pause.
        StopCoroutine("DelayedGameOver");
        // Energy is refilled to 100 on the first TCS_PlayerHandler found in the scene; then the
        // controller and engine are enabled again.
        FindObjectOfType<TCS_PlayerHandler>().totalEnergy = 100f;
        FindObjectOfType<TCS_PlayerHandler>().SendMessage("EnableController", SendMessageOptions.DontRequireReceiver);
        playerHandler.gameObject.SendMessage("EnableEngine", SendMessageOptions.DontRequireReceiver);
        cooldownTimeForVideoAd = 0f;
        gameStarted = true;
    }

}
