/*
 * Central singleton MonoBehaviour that runs each play session through six State objects and also
 * handles scoring, pausing, the persistent coin wallet, interstitial ads, review prompts and
 * rewards for launching from local notifications. Awake resolves the singleton and builds the
 * states, and LoadingCompleted wires the cutscene callbacks and starts the intro. StartLevel or
 * RestartLevel enter gameStart, which resets the run and switches to playingGame or
 * playingTutorial; EndGame enters gameEnd, which either rewinds a tutorial lesson or calls
 * FinishGame to record stats. During play, AddCoin, AddPowerupCount and AddBonusScore build
 * multiplier-weighted counters, and FixedUpdate folds them into levelScore and passes it to
 * DataManager. PlayerPrefs is the shared store for the wallet, the ad-rotation index, the time
 * stamps behind review prompts and notification gifts, and several one-time flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from StateImplementor, which supplies the currentState, prevState and UpdateState used
/// throughout; Awake and Start override it.
/// </summary>
public sealed class GameManager : StateImplementor
{
    /// <summary>
    /// Also serves as the base of the score multiplier in UpdateMultiplier, so changing it shifts
    /// every multiplied score, not only difficulty.
    /// </summary>
    public const int MaxDifficultyLevel = 10;
    /// <summary>
    /// Index of the ad network to try next in the interstitial rotation. It is loaded from and
    /// saved to PlayerPrefs in ShowInterstitialsByPlacement, where a value equal to the network
    /// count means no network has been chosen yet.
    /// </summary>
    public int adsValue = 0;

    /// <summary>
    /// Cleared by Reset and DisableAutoRun; this class never sets it to true.
    /// </summary>
    public bool RunInAutoMode = false;

    private GameObject playerGO;
    private PlayerController playerController;
    private Player player;

    [HideInInspector]
    public FollowCam mainCamera = null;

    private bool isPaused = false;

    /// <summary>
    /// Grows in FixedUpdate while timerOn is set. StartTimer and ResetTimer zero it, while
    /// StopTimer and ResumeTimer only gate it.
    /// </summary>
    private float timerTime; //in seconds
    private bool timerOn = false;

    private bool doubleCoinsValue = false;

    private int selectedPlayerIndex = 0;

    /// <summary>
    /// Cached result of UpdateMultiplier. It starts at 0 and keeps its last value whenever either
    /// manager it reads is missing.
    /// </summary>
    private int multiplier = 0;


    #region score variables
    //score variables
    private int coins = 0;
    /// <summary>
    /// Rebuilt from scratch by UpdateScore, so a value written anywhere else lasts at most one
    /// fixed step.
    /// </summary>
    private int levelScore = 0;
    
    
    private int levelDistance = 0;
    /// <summary>
    /// coinsCollected counts raw coins for the wallet and stats, while coinsScore holds the same
    /// pickups weighted by the multiplier in force when each was picked; powerUpsScore and
    /// bonusScore are weighted the same way.
    /// </summary>
    private int coinsCollected = 0;
    private int powerUpsCollected = 0;
    private int bonusScore = 0;
    private int coinsScore = 0; 
    private int powerUpsScore = 0;
    #endregion

    private GameObject killerObject;
    public bool enableDeathTrigger;

    public static int touchOffsetForAndroid;
    public AchievementsData DataForAchievementsProgress;
    public bool ChartboostDeathPopupHasShowed;
    public bool HighScoreWasAchived;

    /// <summary>
    /// Built once by InitializeStates and compared by reference (prevState == playingTutorial, the
    /// guard in EndGame), so they must not be recreated during play.
    /// </summary>
    private State gameStart;
    private State playingGame;
    private State playingTutorial;
    private State gameEnd;
    private State gamePaused;
    private State showingMainMenu;

    /// <summary>
    /// Set the first time a tutorial run begins, so the tutorial-start analytics event is logged
    /// once per manager lifetime even though a tutorial death restarts through gameStart.
    /// </summary>
    public bool tutorialAlreadyRunning;

    public string AnalyticsConsole = string.Empty;
    private bool appWasLaunched = true;

    /// <summary>
    /// Zeroed by Reset together with the other per-run counters.
    /// </summary>
    public int CoinsSpawnedInLevel
    {
        get;
        set;
    }
    
    private GameManager()
    {
    }
    
    private static GameManager instance = null;
    /// <summary>
    /// Binds lazily to the GameManager component on the scene object named "GameManager". While no
    /// such object exists it returns null, and the lookup is repeated on every call until one is
    /// found.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject target = GameObject.Find("GameManager");
                if (target != null)
                    instance = target.GetComponent<GameManager>();
            }

            return instance;
        }
    }

    public int MaxCharacters = 2;
    public int scorePerPowerUp = 1;
    public int scorePerDistanceMeter = 1;
    public int scorePerCoinCollected = 1;
    /// <summary>
    /// Counts rapid coin pickups. The lastCoinPickedTime setter schedules ResetLastCoin, which
    /// zeroes this one second after the latest pickup.
    /// </summary>
    public int coinPickupCounter = 0;
    private float _lastCoinPickedTime = 0;
   

    public bool IsJailBreak { get; set; }

    public bool DoubleCoins
    {
        get
        {
            return doubleCoinsValue;
        }
        set
        {
            doubleCoinsValue = value;
        }
    }

    public float lastCoinPickedTime
    {
        get
        {
            return _lastCoinPickedTime;
        }
        set
        {
            // Each assignment cancels the pending ResetLastCoin and starts a new one, so the
            // counter clears only after a full second with no further pickup; for example, pickups
            // at t = 0.0, 0.4 and 0.9 clear it at t = 1.9.
            StopCoroutine("ResetLastCoin");
            StartCoroutine("ResetLastCoin", 1);
            _lastCoinPickedTime = value;
        }
    }

    // Added for debug QA buy Popup 
    private int _minNumberOfDeathsForReview = -1;

    public int MinNumberOfDeathsForReview
    {
        get
        {
            // -1 marks "not loaded yet". The first read pulls the value from PlayerPrefs (25 if it
            // was never set), later reads use the cache, and the setter saves immediately.
            if (_minNumberOfDeathsForReview == -1)
            {
                _minNumberOfDeathsForReview = PlayerPrefs.GetInt("QA_MinDeathReview", 25);
            }
            return _minNumberOfDeathsForReview;
        }

        set
        {
            _minNumberOfDeathsForReview = value;
            PlayerPrefs.SetInt("QA_MinDeathReview", _minNumberOfDeathsForReview);
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Overwritten in Start from the device model string; only the two models listed there count as
    /// low end.
    /// </summary>
    public bool isLowEndDevices = true;
    
    private int _indexOfNinjacelerator = 0;

    /// <summary>
    /// Gives each install a lasting random choice of 5 or 6. Random.Range(1, 100) on ints yields
    /// 1..99, so 51..99 (49 of 99 values) picks 6 and 1..50 picks 5. The choice is saved, so later
    /// calls load the same value, and a cached 0 triggers a reload from PlayerPrefs.
    /// </summary>
    public int indexOfNinjacelerator
    {
        get
        {
            if(PlayerPrefs.HasKey("indexOfNinjacelerator"))
            {
                if (_indexOfNinjacelerator == 0)
                {
                    _indexOfNinjacelerator = PlayerPrefs.GetInt("indexOfNinjacelerator");
                }
            }
            else
            {
                if (UnityEngine.Random.Range(1, 100) > 50)
                {
                    _indexOfNinjacelerator = 6;
                }
                else
                {
                    _indexOfNinjacelerator = 5;
                }
                PlayerPrefs.SetInt("indexOfNinjacelerator", _indexOfNinjacelerator);
            }
            return _indexOfNinjacelerator;
        }
    }
    #region score getters

    public int CoinsCollected
    {
        get
        {
            return coinsCollected;
        }
    }

    public int BonusScore
    {
        get
        {
            return bonusScore;
        }
    }

    public int LevelScore
    {
        get
        {
            return levelScore;
        }
    }
    #endregion

    public float TimerTimeInSeconds
    {
        get
        {
            return timerTime;
        }
    }

    public GameObject PlayerGO
    {
        get
        {
            return playerGO;
        }
        set
        {
            playerGO = value;
        }
    }
    
    public Player Player
    {
        get
        {
            return player;
        }
        set
        {
            player = value;
            Debug.Log("player assigned");
        }
    }

    public PlayerController PlayerController
    {
        get
        {
            return playerController;
        }
        set
        {
            playerController = value;
            Debug.Log("Playercontroller assigned");
        }
    }

    public int SelectedPlayerIndex
    {
        get
        {
            return selectedPlayerIndex;
        }
        set
        { 
            // Only a real change notifies the player object with SelectCharacter, sent with
            // RequireReceiver, so the player object is expected to handle it. ToggleCharacter
            // writes the field directly and sends nothing.
            if(selectedPlayerIndex != value)
            {
                selectedPlayerIndex = value;
                SendMessageToPlayer("SelectCharacter");
            }
        }
    }

    #region GameStart State
    /// <summary>
    /// Entered from StartLevel, RestartLevel and the tutorial branch of gameEnd. It clears per-run
    /// counters first, then prepares sound, difficulty and segments, and ends by switching to
    /// playingTutorial or playingGame.
    /// </summary>
    private void gameStart_Begin()
    {
        Reset();

        //INIT A NEW GAME
		Shadow.Instance.gameObject.SetActiveRecursively(true);
        MenuManager.Instance.hudRef.DisableDust();

        //activate pause menu
        DataManager.Instance.canShowPauseMenu = true;

        SoundsManager.Instance.Init();

        // In a tutorial, or when no DifficultyManager exists, this branch starts background music
        // instead of initialising difficulty.
        if(!DataManager.Instance.isTutorialOn && DifficultyManager.Instance != null)
        {
            DifficultyManager.Instance.Init();    
        }
        else
        {
            SoundsManager.Instance.PlayBackgroundMusic();
        }
        SegmentsGenerator.Instance.Reset();

        // Tutorial runs leave the placement of player and camera to playingTutorial_Begin, which
        // seeds the segment generator with the current lesson.
        if(DataManager.Instance.isTutorialOn)
        {
            playerController.Init();

            UpdateState(playingTutorial);   
        }
        else
        {
            // The player is placed at the position returned by the generator's Init. The camera
            // and its target go 5 units behind the player along its signed forward vector, turn to
            // the same direction, and are told to Reset.
            playerGO.transform.position = SegmentsGenerator.Instance.Init(SegmentsGenerator.GenerationModes.Random, 0);
            Transform cameraTrans = Camera.mainCamera.transform;
            Vector3 pos = playerGO.transform.position - (playerGO.transform.forward * 5f);
            playerController.cameraTarget.position = pos;
            cameraTrans.position = pos;
            Camera.mainCamera.transform.forward = playerGO.transform.forward;
            Camera.mainCamera.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

            playerController.Init();

            UpdateState(playingGame);
        }
        PowerUpEffectManager.instance.ClearAllEffects();
    }

    private void gameStart_Update()
    {
    }

    private bool gameStart_End(State newState)
    {
        return true;
    }
    #endregion

    #region PlayingGame State
    /// <summary>
    /// Start of a normal run. It zeroes the per-run achievement counters, logs the level-start
    /// analytics event, clears recent achievements and effects, restores speed and acceleration to
    /// their start values, starts random segment generation and shows the current multiplier on the
    /// HUD.
    /// </summary>
    private void playingGame_Begin()
    {
        ResetAllAchievementData();

        PluginsManager.Flurry_LogEvent("GamePlayLevelStarted");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:GamePlayLevelStarted");

        DataManager.Instance._defaultMultiplier = GetMutiplier();
        
        AchievementManager.Instance.ClearRecentAchievments();

        PowerUpEffectManager.instance.ClearAllEffects();

        // Restored here because playingTutorial_Begin sets acceleration to 0 and pins speed at 15.
        // Without this, entering this state after a tutorial would keep those values.
        playerController.acceleration = playerController.Acceleration;
        playerController.wantedSpeed = playerController.startSpeed;

        SegmentsGenerator.Instance.generationMode = SegmentsGenerator.GenerationModes.Random;
        SegmentsGenerator.Instance.StartSegmentGeneration();

        DataManager.Instance._defaultMultiplier = GetMutiplier();
        MenuManager.Instance.hudRef.SetObjectiveMultiplier(DataManager.Instance._defaultMultiplier);
        DataManager.Instance.ResetMultiplier();
    }

    private void playingGame_Update()
    {
        // Passes the distance travelled to the difficulty manager on each update of this state.
        DifficultyManager.Instance.Update(playerController.DistanceTravelled);
    }

    private bool playingGame_End(State newState)
    {
        // Segment generation stops on every exit from normal play, so a state entered afterwards
        // must start it again if it needs segments.
        SegmentsGenerator.Instance.StopSegmentGeneration();
        return true;
    }
    #endregion

    #region PlayingTutorial State
    /*******************************************************/
    /************* Tutorial State ******************/
    /*******************************************************/
    private void playingTutorial_Begin()
    {
        ResetAllAchievementData();
        TutorialManager.Instance.Init();   

        // The tutorial runs at a fixed speed of 15 with no acceleration; playingGame_Begin
        // restores both.
        playerController.acceleration = 0f;
        playerController.Speed = playerController.wantedSpeed = 15f;

        // Sequential mode with the current lesson index builds that lesson's segments, and the
        // returned position becomes the player's start.
        playerGO.transform.position = SegmentsGenerator.Instance.Init(SegmentsGenerator.GenerationModes.Sequential,
                                                                      TutorialManager.Instance.CurrentLessonIndex);

        Transform cameraTrans = Camera.mainCamera.transform;

        // The offset takes the absolute value of each forward component, so the camera always
        // moves toward lower x, y and z. For example, forward (0,0,-1) gives an offset of (0,0,5)
        // and a camera 5 units lower in z, whereas gameStart's offset follows the signed forward.
        Vector3 pos = playerGO.transform.position - ( 
                            new Vector3 ( Mathf.Abs ( playerGO.transform.forward.x ), 
                                          Mathf.Abs(playerGO.transform.forward.y), 
                                          Mathf.Abs(playerGO.transform.forward.z)) ) * 5f;

        playerController.cameraTarget.position = pos;
        cameraTrans.position = pos;

        Camera.mainCamera.transform.forward = playerGO.transform.forward;
        Camera.mainCamera.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        SegmentsGenerator.Instance.StartSegmentGeneration();
        enableDeathTrigger = false;

        if (!tutorialAlreadyRunning)
        {
            tutorialAlreadyRunning = true;
            // The event name gets the "_reactivated" suffix when MenuManager reports
            // TutorialReactivated.
            PluginsManager.Flurry_LogEvent("TutorialStart" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
        }
    }

    private void playingTutorial_Update()
    {
    }

    private bool playingTutorial_End(State newState)
    {
        return true;
    }
    #endregion

    #region GameEnd State
    /// <summary>
    /// A tutorial death does not finish a game. Counters are reset, generation stops, the lesson is
    /// rewound and flow returns through gameStart, which sends it back to playingTutorial while
    /// DataManager's tutorial flag is on. Leaving any other state finishes the run and records
    /// stats.
    /// </summary>
    private void gameEnd_Begin()
    {
        if(prevState == playingTutorial)
        {
            Reset();
            SegmentsGenerator.Instance.StopSegmentGeneration();
            TutorialManager.Instance.ResetCurrentLesson();
            UpdateState(gameStart);
        }
        else
        {
            SegmentsGenerator.Instance.StopSegmentGeneration();
            FinishGame();
        }
    }

    private void gameEnd_Update()
    {
    }

    private bool gameEnd_End(State newState)
    {
        return true;
    }
    #endregion

    #region GamePaused State
    /// <summary>
    /// The paused state has no actions. PauseGame and UnpauseGame handle pausing and never change
    /// state, so currentState stays as it was during a pause.
    /// </summary>
    private void gamePaused_Begin()
    {
    }

    private void gamePaused_Update()
    {
    }

    private bool gamePaused_End(State newState)
    {
        return true;
    }
    #endregion

    #region ShowingMainMenu state
    private void showingMainMenu_Begin()
    {
        MenuManager.Instance.openMainMenu();
    }

    private void showingMainMenu_Update()
    {
    }

    private bool showingMainMenu_End(State newState)
    {
        return true;
    }
    #endregion
    /// <summary>
    /// Must run before any state change, because the state fields are null until here and every
    /// reference comparison against them would fail.
    /// </summary>
    private void InitializeStates()
    {
        gameStart = new State("gameStart");
        gameStart.OnStateBegin = gameStart_Begin;
        gameStart.Update = gameStart_Update;
        gameStart.OnStateEnded = gameStart_End;

        gameEnd = new State("gameEnd");
        gameEnd.OnStateBegin = gameEnd_Begin;
        gameEnd.OnStateEnded = gameEnd_End;
        gameEnd.Update = gameEnd_Update;

        playingGame = new State("playingGame");
        playingGame.OnStateBegin = playingGame_Begin;
        playingGame.OnStateEnded = playingGame_End;
        playingGame.Update = playingGame_Update;
        
        playingTutorial = new State("playingTutorial");
        playingTutorial.OnStateBegin = playingTutorial_Begin;
        playingTutorial.OnStateEnded = playingTutorial_End;
        playingTutorial.Update = playingTutorial_Update;

        gamePaused = new State("gamePaused");
        gamePaused.OnStateBegin = gamePaused_Begin;
        gamePaused.OnStateEnded = gamePaused_End;
        gamePaused.Update = gamePaused_Update;

        showingMainMenu = new State("ShowingMenu");
        showingMainMenu.OnStateBegin = showingMainMenu_Begin;
        showingMainMenu.OnStateEnded = showingMainMenu_End;
        showingMainMenu.Update = showingMainMenu_Update;
    }

    /// <summary>
    /// Destroys this object when another GameManager already holds the singleton, so only the
    /// surviving instance loads gold and stats and builds states. The timer is switched on here, so
    /// timerTime counts from launch until StartTimer or StopTimer is called.
    /// </summary>
    private void Init()
    {
        if(Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        ResumeTimer();
        GetGoldFromPlayerPrefs();
        StatsManager.Instance.GetStatsFromPlayerPrefs();

        currentState = prevState = null;
        InitializeStates(); //current state will be set at the first game start
    }

    /// <summary>
    /// Resolves the singleton before Init, so Init's Instance != this test compares against the
    /// component on the "GameManager" object, and a copy anywhere else is destroyed. The frame-rate
    /// cap is raised to 600 here.
    /// </summary>
    protected override void Awake()
    {
        if(instance == null)
        {
            GameObject target = GameObject.Find("GameManager");
            if (target != null)
                instance = target.GetComponent<GameManager>();
        }

        PluginsManager.SetAllKeys();
		Application.targetFrameRate = 600;
        Init();
    }

    private System.DateTime currentDate;
    private System.DateTime oldDate;
    private string currentLevelName = string.Empty;

    protected override void Start()
    {
        DataSaverBinding.CreateDataSaverInstance();

        // isLowEndDevices starts as true and is settled here once the device model can be queried.
        if (DataSaverBinding.GetDeviceModel() == "Kindle Fire"
            || DataSaverBinding.GetDeviceModel() == "KFOT")
        {
            isLowEndDevices = true;
        }
        else
        {
            isLowEndDevices = false;
        }

        // A reward for launching from a local notification is checked at start-up and again on
        // each return to the foreground.
        CheckIfPlayerGetGift();
        LoadingManager.instance.StartLoading();
        UpdateMultiplier();
        // The character last chosen in the store, as saved.
        DataManager.Instance.SwitchCharacter(DataManager.Instance.currentCharacter);
        Debug.Log("MenuIntialized:Time:" + Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep, so the timer advances
    /// one scaled fixed step per call.
    /// </summary>
    private void FixedUpdate()
    {
        if (timerOn)
        {
            timerTime += Time.deltaTime;
        }

        //update score if the player is alive and his not null
        if (playerGO != null && PlayerGO.active)
        {
            UpdateScore();
        }
    }

    /// <summary>
    /// Gold and stats are written whenever this object is destroyed, which includes scene unload
    /// and quitting.
    /// </summary>
    private void OnDestroy()
    {
        SaveGoldToPlayerPrefs();
        StatsManager.Instance.SaveStatsToPlayerPrefs();
    }

    #region public functions
    /// <summary>
    /// Unlike PauseGame(true), this overload also stops enemy animations.
    /// </summary>
    public void PauseGame()
    {
        if(EnemiesHandlerScript.Instance != null)
        {
            EnemiesHandlerScript.Instance.StopEnemyAnimation();
        }
        PauseGame(false);
        
    }

    /// <summary>
    /// The timer stops on every call. Player, power-ups and sounds are paused only on the first
    /// call, unless forcePause repeats those steps while already paused.
    /// </summary>
    public void PauseGame(bool forcePause)
    {
        StopTimer();
        if(!isPaused || forcePause)
        {
            isPaused = true;
        
            if(PlayerGO != null && PlayerGO.active)
                PlayerGO.SendMessage("Pause", SendMessageOptions.DontRequireReceiver);
        
            if(PowerUpsManager.Instance != null)
                PowerUpsManager.Instance.Pause();
            
            SoundsManager.Instance.PauseAllSoundEffects();   
        }



    }

    /// <summary>
    /// Undoes PauseGame only when paused but always resumes the timer, so calling it during play
    /// just keeps the timer running.
    /// </summary>
    public void UnpauseGame()
    {
        if(isPaused)
        {
            PlayerGO.SendMessage("Unpause", SendMessageOptions.DontRequireReceiver);
            Player.Unpause();
            PowerUpsManager.Instance.UnPause();
            SoundsManager.Instance.UnpauseAllSoundEffects();
            isPaused = false;
        }

        ResumeTimer();
    }

    public bool IsPaused()
    {
        return isPaused;
    }

    /// <summary>
    /// Uses the parameterless PauseGame, so enemy animations stop too.
    /// </summary>
    public void TogglePause()
    {
        if(isPaused)
        {
            UnpauseGame();
        }
        else
        {
            PauseGame();
        }
    }

    /// <summary>
    /// StartTimer zeroes and starts the timer, ResumeTimer keeps the elapsed value, and ResetTimer
    /// zeroes it without changing whether it runs.
    /// </summary>
    public void StartTimer()
    {
        timerOn = true;
        timerTime = 0.0f;
    }

    public void ResumeTimer()
    {
        timerOn = true;
    }
    
    public void ResetTimer()
    {
        timerTime = 0.0f;
    }

    public void StopTimer()
    {
        timerOn = false;
    }

    /// <summary>
    /// Restarting goes through gameStart, which resets the counters without recording the current
    /// run; only FinishGame saves stats.
    /// </summary>
    public void RestartLevel()
    {
        UpdateState(gameStart);
        SoundsManager.Instance.StopAllSounds();
    }

    /// <summary>
    /// Falls back to the first object tagged "Player" and caches it through the PlayerGO setter.
    /// </summary>
    public GameObject GetPlayerGO()
    {
        if (PlayerGO == null)
        {
            PlayerGO = GameObject.FindGameObjectWithTag("Player");
        }
        return PlayerGO;
    }

    /// <summary>
    /// Intersects the camera ray through the screen point with the plane z = 0. Solving origin.z +
    /// t·direction.z = 0 gives t; for example, origin z = -10 and direction z = 0.5 give t = 20 and
    /// a point with z = 0.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(screenPos);
        float t = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(t);
    }

    /// <summary>
    /// Returns the object of the nearest collider hit by the main camera's ray through the screen
    /// point, or null when nothing is hit.
    /// </summary>
    public static GameObject PickObject(Vector2 screenPos)
    {

        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit))
        {
            return hit.collider.gameObject;
        }
        
        return null;
    }

    /// <summary>
    /// Distance is truncated to int before weighting, and the coin, power-up and bonus parts
    /// already include the multiplier from when they were earned. For example, a distance score of
    /// 120.7 with coinsScore 36, powerUpsScore 12, bonusScore 50 and all weights 1 gives 120 + 36 +
    /// 12 + 50 = 218.
    /// </summary>
    private void UpdateScore()
    {

        levelScore = (int)playerController.LevelDistanceScore * scorePerDistanceMeter
                        + coinsScore * scorePerCoinCollected
                        + powerUpsScore * scorePerPowerUp
                        + bonusScore;
        
        if(DataManager.Instance != null)
        {
            DataManager.Instance.SetScore(levelScore);
        }
        
    }

    /// <summary>
    /// Order matters here: gold, score and stats are written from the run counters before Reset
    /// zeroes them, and the death counter is raised only afterwards. Run distance is
    /// DistanceTravelled minus the achievement manager's negitiveDistance; for example, 1500.8 −
    /// 200 = 1300.8 is stored as 1300.
    /// </summary>
    public void FinishGame()
    {
        // The wallet receives the raw coin count, not the multiplied coinsScore.
        UpdateGold(coinsCollected);
        UpdateScore();
        DataManager.Instance.SetRecentRunCoins(coinsCollected);
        DataManager.Instance.SetRecentRunDistance((int)(playerController.DistanceTravelled - AchievementManager.Instance.negitiveDistance));
        DataManager.Instance.SetRecentRunScore(levelScore);
                                                
        AchievementManager.Instance.coinsCollectedPlayingGame+= coinsCollected;
        
        StatsManager.Instance.UpdateTotalGold(coinsCollected);
        StatsManager.Instance.UpdateHighScore(LevelScore);
        StatsManager.Instance.UpdateLongestRun((int)(playerController.DistanceTravelled - AchievementManager.Instance.negitiveDistance));
        StatsManager.Instance.UpdateTotalDistanceCovered((int)(playerController.DistanceTravelled - AchievementManager.Instance.negitiveDistance));
        StatsManager.Instance.UpdateMostCoinsPicked(coinsCollected);
        StatsManager.Instance.SaveStatsToPlayerPrefs();

        DataManager.Instance.totalGamesPlayed++;
        AchievementManager.Instance.UpdateAchievements();

        Reset();

        int deathCounter = DataManager.Instance.DeathCounter;
        deathCounter++;
        DataManager.Instance.DeathCounter = deathCounter;
        Debug.Log("DeathCounter:" + DataManager.Instance.DeathCounter);
        DataManager.Instance.ShowResetMenu();

    }
    #endregion

    /// <summary>
    /// Clears per-run counters, the bonus meter and the multiplier, disables input and zeroes
    /// distance. The persistent coin wallet and the timer are left as they are, and
    /// playerController must already be assigned because it is used first.
    /// </summary>
    private void Reset()
    {
        RunInAutoMode = false;

        playerController.DistanceTravelled = 0f;

        playerController.IsPlayerInputEnabled = false;

        levelScore = 0;
        levelDistance = 0;
        coinsCollected = 0;
        powerUpsCollected = 0;
        bonusScore = 0;
        coinsScore = 0;
        powerUpsScore = 0;
        CoinsSpawnedInLevel = 0;
        // Reset Bomus Meter
        BonusMeter.Instance.ResetMeterLevel();
        DataManager.Instance.ResetMultiplier();

    }

    #region score related functions 
    /// <summary>
    /// With a multiplier of 12, AddCoin(1) raises coinsCollected by 1 and coinsScore by 12, while
    /// the bonus meter fills by the raw value.
    /// </summary>
    public void AddCoin(int value)
    {
        coinsCollected += value;

        coinsScore += value * GetMutiplier();
        BonusMeter.Instance.FillMeter(value);
        
        if(DataManager.Instance != null)
        {
            DataManager.Instance.SetCoins(coinsCollected);
        }

    }

    public void DecreaseCoins(int value)
    {
        coins -= value;
    }

    /// <summary>
    /// Each power-up is worth the current multiplier, for example 12 points at multiplier 12.
    /// </summary>
    public void AddPowerupCount()
    {
        powerUpsCollected++;
        powerUpsScore += 1 * GetMutiplier(); //one point per powerup
        
    }

    /// <summary>
    /// The multiplier is applied when the bonus is added, so later multiplier changes do not alter
    /// points already earned.
    /// </summary>
    public void AddBonusScore(int bonus)
    {
        bonusScore += bonus * GetMutiplier();
    }
    #endregion

    /// <summary>
    /// Cycles 0, 1, …, MaxCharacters−1 and back to 0; with MaxCharacters at 2 it flips between 0
    /// and 1. Because the field is written directly, SelectCharacter is not sent.
    /// </summary>
    public void ToggleCharacter()
    {
        selectedPlayerIndex = ( selectedPlayerIndex + 1 ) == MaxCharacters ?  0 : selectedPlayerIndex + 1 ;

    }

    #region Multiplier Related functions
    
    // Multiplier = 10 + (number of achievements gained) + (Power-Up/Jump Meter fill streak）

    internal void UpdateMultiplier()
    {
        // For example, 3 unlocked achievements and a fill streak of 2 give 10 + 3 + 2 = 15. If
        // either manager is missing, the previous value stays (0 before the first successful
        // update).
        if((AchievementManager.Instance != null) && (BonusMeter.Instance != null))
        {
            multiplier = MaxDifficultyLevel + 
                            AchievementManager.Instance.numberOfAchievementsUnlocked + 
                            BonusMeter.Instance.MeterFillStreak;
        }
    }

    /// <summary>
    /// Recomputes before returning, so every score addition uses the current achievement count and
    /// meter streak.
    /// </summary>
    public int GetMutiplier()
    {
        UpdateMultiplier();
        return multiplier;
    }

    #endregion

    internal void StartLevel()
    {
        UpdateState(gameStart);
    }

    /************************************************************************/
    /*                          Utility functions                           */
    /************************************************************************/


     internal void SendMessageToPlayer(string methodName)
    {
        SendMessageToPlayer(methodName, null);
    }

   
    internal void SendMessageToPlayer(string methodName, System.Object value)
    {
        SendMessageToPlayer(methodName, value, SendMessageOptions.RequireReceiver);
    }

    internal void SendMessageToPlayer(string methodName, SendMessageOptions options)
    {
        SendMessageToPlayer(methodName, null, options);
    }


    /// <summary>
    /// Does nothing until playerGO is assigned. The shorter overloads default to a null value and
    /// RequireReceiver.
    /// </summary>
    internal void SendMessageToPlayer(string methodName, System.Object value, SendMessageOptions options)
    {
        if(playerGO != null)
        {
            playerGO.SendMessage(methodName, value, options);
        }
    }

    /************************************************************************/
    /*                           Gold related functions
    /************************************************************************/
    
    internal void UpdateGold(int coinsCollected)
    {
        // coins is the wallet loaded in Init from the "coins" key and saved on destroy; this adds
        // a finished run's raw coin count.
        this.coins += coinsCollected;
    }

    internal void GetGoldFromPlayerPrefs()
    {
        // A missing key leaves the wallet at 0.
        if (PlayerPrefs.HasKey("coins"))
        {
            coins = PlayerPrefs.GetInt("coins", 0);
        }
        else
        {
            coins = 0;
        }
    }

    internal void SaveGoldToPlayerPrefs()
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
    }


    #region New State Machine Functions

    internal void ShowMainMenu()
    {
        UpdateState(showingMainMenu);
    }

    /// <summary>
    /// Enters playingGame directly without passing through gameStart, so Reset and player placement
    /// are skipped.
    /// </summary>
    internal void SwitchToNormalGame()
    {
        DifficultyManager.Instance.Init();
        UpdateState(playingGame);
    }

    /// <summary>
    /// Makes repeated end requests harmless and keeps an end from being raised while the main menu
    /// is current.
    /// </summary>
    internal void EndGame()
    {
        if(currentState != gameEnd && currentState != showingMainMenu)
        {
            UpdateState(gameEnd);
        }
    }
    #endregion New State Machine Functions

    /// <summary>
    /// BroadcastMessage reaches the segment generator's object and all of its children.
    /// </summary>
    private void DisableAutoRun()
    {
        RunInAutoMode = false;
        SegmentsGenerator.Instance.BroadcastMessage("TurboRunDeactivate");
    }

    #region First RunDefaultValues
    
    /// <summary>
    /// Requests caching only for placements of this network that are neither pending nor cached, so
    /// repeated calls do not resend requests already in flight. The call is chosen by the network's
    /// own adtype.
    /// </summary>
    private void CacheAdAccordingToAdType(AdsTypes type)
    {
        AdNetworks currentNetwork = PluginsManager.GetAdNetwork(type);
        List<AdPlacements> placements = new List<AdPlacements>(currentNetwork.adPlacementState.Keys);

        foreach (AdPlacements placement in placements)
        {
            if (!currentNetwork.adPlacementState[placement].Equals(AdsStates.SendForCach)
                && !currentNetwork.adPlacementState[placement].Equals(AdsStates.Cached))
            {
                Debug.Log("GameManager::CacheAdAccordingToAdType:AdsType:"+type+": AdPlacement:" + placement + " : Cache Starting");
                switch (currentNetwork.adtype)
                {
                    case AdsTypes.Chartboost:
                        {
                            PluginsManager.Chartboost_CacheInterstitial(placement);
                        } break;
                    case AdsTypes.Revmob:
                        {

                        } break;
                    case AdsTypes.PlayHeaven:
                        {
                            PluginsManager.PlayHaven_CacheAd(placement);
                        } break;
                    default:
                        {
                            Debug.Log("GameManager::CacheAdAccordingToAdType:Error: Trying to Cache UnKnow Ad");
                        } break;
                }

            }
        }
    }

    /// <summary>
    /// Registered in LoadingCompleted as the begin callback for the cutscene's ShowingMenu state.
    /// </summary>
    public void UpdateStateToShowingMenu()
    {
        UpdateState(showingMainMenu);
    }

    public void UpdateStateToPlayGame()
    {
       
    }

    public void CameraAtRunMaxPos()
    {
       CutSceneCameraScript.instance.PlayRunMaxToCameraPos();
    }

    /// <summary>
    /// Runs when the cutscene reaches CutSceneFinished. Player input is enabled, and HUD utilities
    /// are set up except during the tutorial.
    /// </summary>
    public void CutSceneFinished()
    {
        if (currentState != playingTutorial)
        {
            MenuManager.Instance.hudRef.SetUtilities(); 
        }
           
        playerController.IsPlayerInputEnabled = true;
    }

    /// <summary>
    /// Called once loading ends. It logs launch analytics, wires the cutscene callbacks, plays the
    /// start animation and closes the loading screen 0.1 s later via StartCutScene.
    /// </summary>
    public void LoadingCompleted()
    {
	
		#region Checking Jailbroken and Flurry Optimization;

        IsJailBreak = PluginsManager.isJailBreak();
        
        PluginsManager.Flurry_LogEvent("GameStarted");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:GameStarted");
        if (IsJailBreak)
        {
            PluginsManager.Flurry_LogEvent("isJailBroken");
            Debug.Log("Flurry: Apsalar:Device:isJailBroken");
        }

        #endregion

        CutSceneCameraScript.instance.InitializeCutScene();
        CutSceneCameraScript.instance.AddDelegateOnBeginState(CutSceneState.ShowingMenu, UpdateStateToShowingMenu);
        CutSceneCameraScript.instance.AddDelegateOnBeginState(CutSceneState.RunStartAnimation, UpdateStateToPlayGame);
        CutSceneCameraScript.instance.AddDelegateOnBeginState(CutSceneState.RunStartMaxPosition, CameraAtRunMaxPos);
        CutSceneCameraScript.instance.AddDelegateOnBeginState(CutSceneState.CutSceneFinished, CutSceneFinished);

        CutSceneCameraScript.instance.PlayStartGameAnimation();
        Invoke("StartCutScene",0.1f);
 
        PluginsManager.reviewPopupCanOpen = true;

        #region Check App Version and Reset Values

        // The stored version defaults to the running one, so this reset runs only when a different
        // version string is stored. It clears the death counter and the review and first-run-time
        // keys, which restarts the schedule CheckPopup uses.
        if(PlayerPrefs.GetString("AppVersionGoingOn", PluginsManager.AppVersion()) != PluginsManager.AppVersion())
        {
            PlayerPrefs.SetString("AppVersionGoingOn", PluginsManager.AppVersion());
            DataManager.Instance.DeathCounter = 0;
            if (PlayerPrefs.HasKey("ReviewHasBeenSubmitted"))
            {
                PlayerPrefs.DeleteKey("ReviewHasBeenSubmitted");
            }
            if (PlayerPrefs.HasKey("FirstTimeRunTime"))
            {
                PlayerPrefs.DeleteKey("FirstTimeRunTime");
            }
            
        }
        
        #endregion

        #region Check if Pro Mod is Enabled
	    // With this flag set to 1, all utilities get a default value of 1 and all power-ups a
	    // default of 2.
	    if (PlayerPrefs.HasKey("ENABLE_PRO_MOD") && PlayerPrefs.GetInt("ENABLE_PRO_MOD") == 1)
        {
                DataManager.Instance.SetDefaultValueOfAllUtilities(1);
                DataManager.Instance.SetDefaultValueOfAllPowerUps(2);
        }
        #endregion

        // The app-open ad is skipped on the very first launch because FirstRun is written only
        // after this check; later launches show it after 2 seconds.
        if (PlayerPrefs.HasKey("FirstRun"))
        {
            Invoke("ShowAdsOnAppOpen", 2f);
        }
        PlayerPrefs.SetInt("FirstRun", 1);
    }

    private void CacheAllAds()
    {
        for (int i = 0; i < PluginsManager.AllAdNetworks.Count; i++)
        {
            CacheAdAccordingToAdType(PluginsManager.AllAdNetworks[i].adtype);
        }
    }

    /// <summary>
    /// Records that an ad was shown before dispatching it, which makes the next return to the
    /// foreground skip its app-open ad once (see OnApplicationPause).
    /// </summary>
    private void ShowAdAccordingToIndex(AdsTypes adType, AdPlacements placement)
    {
        PluginsManager.chartboostWasShown = true;
        switch (adType)
        {
            case AdsTypes.Chartboost:
                {
                    PluginsManager.Chartboost_ShowInterstitial(placement);
                } break;
            case AdsTypes.Revmob:
                {
                   
                } break;
            case AdsTypes.PlayHeaven:
                {
                    PluginsManager.PlayHaven_ShowAd(placement);
                } break;
            default:
                {
                    Debug.Log("GameManager::ShowAdAccordingToIndex:Error: Trying to Show UnKnow Ad");
                } break;
        }
    }
    
    /// <summary>
    /// Runs only on iOS or Android. The first call only picks a random enabled network and saves it
    /// without showing anything. Later calls try the stored network, then at most two following
    /// ones, for a cached placement, and save the network after the last one tried so the next call
    /// starts further along.
    /// </summary>
    public void ShowInterstitialsByPlacement(AdPlacements placement = AdPlacements.app_open) 
    {

        if (Application.platform != RuntimePlatform.IPhonePlayer 
            &&
            Application.platform != RuntimePlatform.Android)
        {
            Debug.Log("GameManager::ShowInterstitialsByPlacement:Error: Not Running on iOS or Android...no Ads");
            return;
        }
		Debug.Log("Manufacturer: " + PluginsManager.MANUFACTURER);
        
        adsValue =  PlayerPrefs.GetInt("ChartboostNRevmob", PluginsManager.AllAdNetworks.Count);
        AdsTypes type;

        if (adsValue == PluginsManager.AllAdNetworks.Count)
        {
            type = GetAdNetworkForFirstTime();
            PlayerPrefs.SetInt("MoreAppIndex", 2);
            PluginsManager.willSchedualRevmobNotification = true;
            Debug.Log("GameManager:ShowInterstitialsByPlacement:RandomAdSelected:" + type);
        }
        else
        {

            // The first-call branch above skips the connectivity and enabled checks, since it
            // shows nothing.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("GameManager:ShowInterstitialsByPlacement:Error: Internet not Available");
                return;
            }

            if (!isAnyNetworkEnabled())
            {
                Debug.Log("GameManager:ShowInterstitialsByPlacement:Error: No Ad Network Type Enabled");
                return;
            }

            type = GetAdNetworkByAdsValue(adsValue);


            // Only the AdsTypes.Chartboost network's pending placements are refreshed here. A
            // placement sent for caching becomes Cached once the binding reports an interstitial
            // for that placement name.
            AdNetworks currentNetwork = PluginsManager.GetAdNetwork(AdsTypes.Chartboost);
            List<AdPlacements> placements = new List<AdPlacements>(currentNetwork.adPlacementState.Keys);
            
            foreach (AdPlacements p in placements)
            {
                if(currentNetwork.adPlacementState[p] == AdsStates.SendForCach)
                {
                    if(Chartboost.CBBinding.hasCachedInterstitial(p.ToString()))
                    {
                        currentNetwork.adPlacementState[p] = AdsStates.Cached;
                    }
                }
            }
            
            // isAnyAdCached also counts pending requests, so this early exit fires only when no
            // enabled network has the placement cached or pending. In that case every network is
            // asked to cache and adsValue keeps its old value.
            if (!isAnyAdCached(placement))
            {
                Debug.Log("GameManager:ShowInterstitialsByPlacement:Error: All ads failed to cache"); 
                CacheAllAds();
                return;
            }
                
            // The first candidate is shown without an isEnabled check, relying on
            // GetAdNetworkByAdsValue's preference for enabled networks; both fallbacks do check
            // it.
            AdNetworks network = PluginsManager.GetAdNetwork(type);
            if (network.adPlacementState[placement] == AdsStates.Cached)
            {
                Debug.Log("GameManager:ShowInterstitialsByPlacement:GoingToShowAd:" + network.adtype.ToString() + ":" + placement);
                ShowAdAccordingToIndex(network.adtype, placement);
            }
            else
            {
                type = GetNextAdNetworkType(type);
                network = PluginsManager.GetAdNetwork(type);
                if (network.isEnabled && network.adPlacementState[placement] == AdsStates.Cached)
                {
                    Debug.Log("GameManager:ShowInterstitialsByPlacement:GoingToShowAd:" + network.adtype.ToString() + ":" + placement);
                    ShowAdAccordingToIndex(network.adtype, placement);
                }
                else
                {
                    type = GetNextAdNetworkType(type);
                    network = PluginsManager.GetAdNetwork(type);
                    if (network.isEnabled && network.adPlacementState[placement] == AdsStates.Cached)
                    {
                        Debug.Log("GameManager:ShowInterstitialsByPlacement:GoingToShowAd:" + network.adtype.ToString() + ":" + placement);
                        ShowAdAccordingToIndex(network.adtype, placement);
                    }
                }
            }

            // Example with types 0, 1 and 2: a stored 0 with a cached first network shows it and
            // saves 1. If the first is not cached but the next is, that one is shown and 2 is
            // saved.
            type = GetNextAdNetworkType(type);

        }

        adsValue = (int)type;
        
        PlayerPrefs.SetInt("ChartboostNRevmob", adsValue);
        PlayerPrefs.Save();
        
    }

    /// <summary>
    /// Takes no arguments so it can be the Invoke target in LoadingCompleted and
    /// OnApplicationPause.
    /// </summary>
    public void ShowAdsOnAppOpen() 
    {
        ShowInterstitialsByPlacement(AdPlacements.app_open);

    }
    
    /// <summary>
    /// Adds one and wraps by the number of names in AdsTypes, so with three names 2 becomes 0. This
    /// relies on the enum values running consecutively from 0.
    /// </summary>
    public AdsTypes GetNextAdNetworkType(AdsTypes type)
    {
        return (AdsTypes)((int)(type + 1) % Enum.GetNames(typeof(AdsTypes)).Length);
    }

    public AdsTypes GetAdNetworkByAdsValue(int value)
    {
        // value picks the network to try first; a disabled one passes on to the next in the order
        // Chartboost, Revmob, PlayHeaven, and after PlayHeaven Chartboost is returned even if it
        // is disabled.
        if (value == 0 && isNetworkEnabled(AdsTypes.Chartboost))
        {
            return AdsTypes.Chartboost;
        }
        if (value == 0) value = 1;
        if (value==1 && isNetworkEnabled(AdsTypes.Revmob))
        {
            return AdsTypes.Revmob;
        }
        if (value == 1) value = 2;
        if (value==2 && isNetworkEnabled(AdsTypes.PlayHeaven))
        {
            return AdsTypes.PlayHeaven;
        }
        value = 0;
        return AdsTypes.Chartboost;
    }

    public AdsTypes GetAdNetworkForFirstTime() 
    {
        // Random.Range(1, 100) on ints returns 1..99, so each branch covers 33 values. 67–99
        // prefers AdsTypes.PlayHeaven, 34–66 AdsTypes.Revmob and 1–33 AdsTypes.Chartboost, each
        // falling back to the other two in its own order; with none enabled, Chartboost is
        // returned.
        int random = UnityEngine.Random.Range(1, 100);
        
        if (random > 66)
        {
            if (isNetworkEnabled(AdsTypes.PlayHeaven))
            {
                return AdsTypes.PlayHeaven;
            }
            else if (isNetworkEnabled(AdsTypes.Revmob))
            {
                return AdsTypes.Revmob;
            }
            else if (isNetworkEnabled(AdsTypes.Chartboost))
            {
                return AdsTypes.Chartboost;
            }
        }
        else if (random > 33)
        {
            if (isNetworkEnabled(AdsTypes.Revmob))
            {
                return AdsTypes.Revmob;
            }
            else if (isNetworkEnabled(AdsTypes.Chartboost))
            {
                return AdsTypes.Chartboost;
            }
            else if (isNetworkEnabled(AdsTypes.PlayHeaven))
            {
                return AdsTypes.PlayHeaven;
            }
        }
        else // 33 or less
        {
            if (isNetworkEnabled(AdsTypes.Chartboost))
            {
                return AdsTypes.Chartboost;
            }
            else if (isNetworkEnabled(AdsTypes.PlayHeaven))
            {
                return AdsTypes.PlayHeaven;
            }
            else if (isNetworkEnabled(AdsTypes.Revmob))
            {
                return AdsTypes.Revmob;
            }
        }
        
        return AdsTypes.Chartboost;
    }

    /// <summary>
    /// A type missing from AllAdNetworks counts as disabled.
    /// </summary>
    public bool isNetworkEnabled(AdsTypes type)
    {
        foreach(AdNetworks i in PluginsManager.AllAdNetworks)
        {
            if(i.adtype == type && i.isEnabled == true){              
                return true;
            }
        }      
        return false;
    }

    public bool isAnyNetworkEnabled()
    {
        foreach (AdNetworks i in PluginsManager.AllAdNetworks)
        {
            if (i.isEnabled == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Disabled networks are ignored, and a pending request counts as available, so a caller can
    /// pass this check while no network yet has the placement Cached.
    /// </summary>
    public bool isAnyAdCached(AdPlacements placement)
    {
        foreach (AdNetworks i in PluginsManager.AllAdNetworks)
        {
            if (i.adPlacementState[placement] == AdsStates.Cached || i.adPlacementState[placement] == AdsStates.SendForCach )
            {
                if (i.isEnabled == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The first call, with no stored start time, only records the current time; later calls
    /// measure elapsed time from that stamp. A submitted review blocks prompts entirely, and after
    /// a prompt reviewPopupCanOpen stays false until LoadingCompleted sets it again.
    /// </summary>
    public void CheckPopup()
    {   
        if (!PlayerPrefs.HasKey("ReviewHasBeenSubmitted") && PluginsManager.reviewPopupCanOpen)
        {
            if (PlayerPrefs.HasKey("FirstTimeRunTime"))
            {
                currentDate = System.DateTime.Now;

                // The stamp is stored as the string form of DateTime.ToBinary and read back with
                // FromBinary.
                long temp = Convert.ToInt64(PlayerPrefs.GetString("FirstTimeRunTime"));
                System.DateTime oldDate = System.DateTime.FromBinary(temp);
                System.TimeSpan difference = currentDate.Subtract(oldDate);

                // QA builds outside the macOS editor use minute thresholds and the configurable
                // MinNumberOfDeathsForReview; everything else uses day thresholds and a fixed 25
                // deaths.
                if (Application.platform != RuntimePlatform.OSXEditor && PluginsManager.IsQABuild()) 
                {
                    
                    // TimeSpan.Minutes is only the minutes component (0–59), not the total, so a
                    // gap of 1 h 3 min reads as 3.
                    if (!PlayerPrefs.HasKey("FirstReviewWasCanceled") && difference.Minutes >= 2
                        && DataManager.Instance.DeathCounter >= this.MinNumberOfDeathsForReview)
                    {
                        PluginsManager.ReviewNotification("Show Some Love!", "If you love this game, please rate us in the app store so we can continue to make it better for you!", 
                                                          PluginsManager.ReviewLink, "Later", 
                                                          "Ok");
                        PluginsManager.reviewPopupCanOpen = false;
                        Debug.Log("First Rate Popup");

                    }
                    else if (PlayerPrefs.HasKey("FirstReviewWasCanceled") && difference.Minutes >= 5)
                    {
                        PluginsManager.ReviewNotification("Free Coins", "Thanks for playing! Rate us now for 500 free coins!",
                                                          PluginsManager.ReviewLink, "Later",
                                                          "Ok");
                        PluginsManager.reviewPopupCanOpen = false;
                        Debug.Log("Second Rate Popup");
                    }
                    else
                    {
                        Debug.Log("No Review Called:Min:" + difference.Minutes + ":Deaths:" + DataManager.Instance.DeathCounter);
                    }
                    
                }
                else
                {
                    // TimeSpan.Days counts whole days, so a gap of 1 day 23 h passes the first
                    // prompt's check of 1 but not the second prompt's 4.
                    if (!PlayerPrefs.HasKey("FirstReviewWasCanceled") && difference.Days >= 1
                        && DataManager.Instance.DeathCounter >= 25)
                    {
                        PluginsManager.ReviewNotification("Show Some Love!", "If you love this game, please rate us in the app store so we can continue to make it better for you!", 
                                                          PluginsManager.ReviewLink, "Later", 
                                                          "Ok");

                        PluginsManager.reviewPopupCanOpen = false;
                        Debug.Log("Showing First Popup");
                    }
                    else if (PlayerPrefs.HasKey("FirstReviewWasCanceled") && difference.Days >= 4)
                    {
                        PluginsManager.ReviewNotification("Free Coins", "Thanks for playing! Rate us now for 500 free coins!",
                                                          PluginsManager.ReviewLink, "Later",
                                                          "Ok");
                        PluginsManager.reviewPopupCanOpen = false;
                        Debug.Log("Showing Second Popup");
                    }
                }
            }
            else
            {
                
                PlayerPrefs.SetString("FirstTimeRunTime", System.DateTime.Now.ToBinary().ToString());
                Debug.Log("Setting Time : " + System.DateTime.Now);
            }
        }
    }

    /// <summary>
    /// Invoked 0.1 s after the start animation begins; it only closes the loading screen if one
    /// exists.
    /// </summary>
    private void StartCutScene()
    {
        if (SimpleLoadingScreen.Instance != null)
        {
            SimpleLoadingScreen.Instance.Close();
        }
    }

    #endregion

    public void PlayStartRunCutScene()
    {

        CutSceneCameraScript.instance.PlayRunStartAnimation();
    }
	
	// Added to handle cCoins Picked at very short intervals
    public IEnumerator ResetLastCoin(float value)
    {
        // Started by name from the lastCoinPickedTime setter, which stops any earlier instance
        // first, so only the most recent one reaches this reset.
        yield return new WaitForSeconds(value);
        coinPickupCounter = 0;
        
    }

    #region application Pause Menu
    /// <summary>
    /// These Android-only bridges route foreground and background messages into OnApplicationPause;
    /// on other platforms they do nothing and Unity's own OnApplicationPause call is relied on.
    /// </summary>
    void OnApplicationEnterForeground()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            OnApplicationPause(false);
        }
    }

     void OnApplicationEnterBackground()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            OnApplicationPause(true);
        }
    }

     /// <summary>
     /// Going to the background moves the menu from HUD to the pause menu and schedules
     /// notifications. Returning starts a session, checks for a notification gift, clears the
     /// death-popup flag and handles the app-open ad.
     /// </summary>
     void OnApplicationPause(bool _bool)
    {
        if (_bool)
        {
           
            // Open Pause Menu
            if (MenuManager.Instance.currentMenuState == MenuStates.HUD)
            {
                MenuManager.Instance.currentMenuState = MenuStates.PauseMenu;
            }

            SchedualLocalNotifications();
            Debug.Log("OnApplicationPause:GoingToBackground:" + _bool);
        }
        else
        {
            PluginsManager.PlayHaven_StartSession();
            CheckIfPlayerGetGift();
            ChartboostDeathPopupHasShowed = false;

            Debug.Log("WillShowAddFromOnApplicationEnterForeground");
            // If nothing is cached or pending, caching is requested. Otherwise, if no ad was shown
            // since the last return, one is shown after 2 s; if one was shown, the flag is only
            // cleared, so an ad shown on one return suppresses the next.
            if(!isAnyAdCached(AdPlacements.app_open))
            {
                Debug.Log("GameManager::OnApplicationPause: No ads were cached");
                CacheAllAds();
            }
            else if (!PluginsManager.chartboostWasShown)
            {
                Debug.Log("GameManager::OnApplicationPause:chartboostWasShown:" + false);
                Invoke("ShowAdsOnAppOpen", 2f);
            }
            else
            {
                Debug.Log("GameManager::OnApplicationPause:chartboostWasShown:" + true);
                PluginsManager.chartboostWasShown = false;
            }
            
            Debug.Log("OnApplicationPause:GoingToBackground:" + _bool);
        }
    }

    /// <summary>
    /// Saves the scheduling time in sysTimeString, which CheckIfPlayerGetGift compares with the
    /// launch time. LocalNotiType records the schedule used: 1 for the test notification, 2 for the
    /// one-minute set and 0 for the regular set. Both test flags are cleared in every branch, so a
    /// test schedule applies to one trip to the background only.
    /// </summary>
    void SchedualLocalNotifications()
     {
         PlayerPrefs.SetString("sysTimeString", DateTime.Now.ToBinary().ToString());

        if (PluginsManager.testingLocalNotficationToSchedual)
        {
            PluginsManager.RepeatingLocalNotification(0, 0, " ");
            PluginsManager.testingLocalNotficationToSchedual = false;
            PluginsManager.allMsgAfterOneMin = false;
            PlayerPrefs.SetInt("LocalNotiType", 1);
            Debug.Log("Schedual Testing Notification");
        }
        else if (PluginsManager.allMsgAfterOneMin)
        {
            PluginsManager.RepeatingLocalNotification(1, 0, "Your highscore is " + StatsManager.Instance.HighestScore + ", beat it now!");
            PluginsManager.RepeatingLocalNotification(2, 0, "What do corn cobs call their father? Pop Corn! Beat your friend's score now!");
            PluginsManager.RepeatingLocalNotification(3, 0, "Come play now and get 300 coins FREE!");
            PluginsManager.RepeatingLocalNotification(4, 0, "Why didn't anyone laugh at the gardener's jokes? Because they were too corny! Play now!");
            PluginsManager.RepeatingLocalNotification(5, 0, "You've won a free Pick Me Up boost, play now to claim it!");
            PluginsManager.RepeatingLocalNotification(6, 0, "Why did the corn stalk get mad at the farmer? He kept pulling its ears! Come beat your high score!");
            PluginsManager.RepeatingLocalNotification(7, 0, "One time offer: Play now and unlock level 1 of all powerups!");
            PluginsManager.RepeatingLocalNotification(8, 0, "You've been awarded 2,000 coins and a free super a-maize-ing sneakers. Come play now!");
            PluginsManager.RepeatingLocalNotification(9, 0, "What did the corn say to his army commanding officer? Kernel, Yes Sir! come play!");
            Debug.Log("Schedual All Notifications for 1 min all msgs");
            PlayerPrefs.SetInt("LocalNotiType", 2);
            PluginsManager.testingLocalNotficationToSchedual = false;
            PluginsManager.allMsgAfterOneMin = false;
        }
        else
        {
            PluginsManager.RepeatingLocalNotification(1, 0, "Your highscore is " + StatsManager.Instance.HighestScore + ", beat it now!");
            PluginsManager.RepeatingLocalNotification(2, 0, "What do corn cobs call their father? Pop Corn! Beat your friend's score now!");
            PluginsManager.RepeatingLocalNotification(3, 0, "Come play now and get 300 coins FREE!");
            PluginsManager.RepeatingLocalNotification(4, 0, "Why didn't anyone laugh at the gardener's jokes? Because they were too corny! Play now!");
            PluginsManager.RepeatingLocalNotification(5, 0, "You've won a free Pick Me Up boost, play now to claim it!");
            PluginsManager.RepeatingLocalNotification(6, 0, "Why did the corn stalk get mad at the farmer? He kept pulling its ears! Come beat your high score!");
            PluginsManager.RepeatingLocalNotification(7, 0, "One time offer: Play now and unlock level 1 of all powerups!");
            PluginsManager.RepeatingLocalNotification(7, 6, "You've been awarded 2,000 coins and a free super a-maize-ing sneakers. Come play now!");
            PluginsManager.RepeatingLocalNotification(7, 12, "What did the corn say to his army commanding officer? Kernel, Yes Sir! come play!");
            PluginsManager.testingLocalNotficationToSchedual = false;
            PluginsManager.allMsgAfterOneMin = false;
            PlayerPrefs.SetInt("LocalNotiType", 0);
            Debug.Log("Schedual All Notifications for 10 days");
        }
     }

    #region Get Gift From Local Notification

    /// <summary>
    /// Acts only when the app was launched from a notification. Type 0 uses the day schedule, type
    /// 2 the minute schedule, and type 1 gives no reward.
    /// </summary>
    void CheckIfPlayerGetGift()
    {
        if (PluginsManager.isAppLauncedFromNotification())
        {
            currentDate = System.DateTime.Now;

            long temp = Convert.ToInt64(PlayerPrefs.GetString("sysTimeString"));
            System.DateTime oldDate = System.DateTime.FromBinary(temp);
            
            print("oldDate: " + oldDate);

            System.TimeSpan difference = currentDate.Subtract(oldDate);

            print("Difference: " + difference);

            int notificationType = PlayerPrefs.GetInt("LocalNotiType", 0);
            if(notificationType == 0){
                LocalNotificationDaysLogic(difference);
            }
            else if(notificationType == 2)
            {
                LocalNotificationMinLogic(difference);
            }
        }
    }

    /// <summary>
    /// Rewards depend on the whole days since scheduling, taken modulo 8. For example, 10.4 days
    /// floors to 10, and 10 % 8 = 2 gives nothing; only 3, 5 and 7 give something.
    /// </summary>
    void LocalNotificationDaysLogic(System.TimeSpan difference)
    {
        double totalDays = difference.TotalDays; // total days as double
        int totalDaysInInt = Convert.ToInt32(Math.Floor(totalDays)); // total days as int 


        // Hours is the hours component (0–23), not total hours; for example, 7 days 8 h reaches
        // case 7 with 8 and takes the middle branch.
        int totalHours = difference.Hours; // total hours out of total days 

        Debug.Log("AppIsLaunchedFromNotificationAfter:Hours" + difference.Hours + ":Minuts:" + difference.Minutes + ":Sec:" + difference.Seconds + ":Total" + difference.TotalSeconds);

        switch (totalDaysInInt % 8)
        {
            case 0:
                {
                    Debug.Log("0 Days you cant get anything");
                } break;
            case 1:
                {
                    Debug.Log("1 Days you cant get anything");
                } break;
            case 2:
                {
                    Debug.Log("2 Days you cant get anything");
                } break;
            case 3:
                {
                    DataManager.Instance.DecreaseCoins(-300);
                    Debug.Log("3 Days you get 300 Ninja Stars");
                } break;
            case 4:
                {
                    Debug.Log("4 Days you cant get anything");
                } break;
            case 5:
                {
                    DataManager.Instance.IncreaseUtility(UtilitiesTypes.SmokeAndMirrors, 1);
                    Debug.Log("5 Days you get free Smoke and Mirrors");
                } break;
            case 6:
                {
                    Debug.Log("6 Days you cant get anything");
                } break;
            case 7:
                {
                    if (totalHours < 6)
                    {
                        DataManager.Instance.IncreaseAllPowerUp(1);
                        Debug.Log("7 Days you get All Powerup to level1");
                    }
                    else if (totalHours < 12)
                    {
                        DataManager.Instance.DecreaseCoins(-2000);
                        Debug.Log("8 Days you get 2000 Ninja Stars");
                    }
                    else
                    {
                        Debug.Log("9 Days you cant get anything");
                    }
                    
                } break;
        }
    }

    /// <summary>
    /// difference.Minutes is 0..59, so minutesCase runs from 0 to 5 and every value has a case. For
    /// example, 35 min gives 3 and 57 min gives 5 with the 56–57 branch; a gap of 1 h 35 min also
    /// gives 3.
    /// </summary>
    void LocalNotificationMinLogic(System.TimeSpan difference)
    {
        int totalMinutes = difference.Minutes; // pure minutes

        Debug.Log("AppIsLaunchedFromNotificationAfter:Hours" + difference.Hours + ":Minuts:" + difference.Minutes + ":Sec:" + difference.Seconds + ":Total" + difference.TotalSeconds);
        int minutesCase = totalMinutes / 10;

        switch (minutesCase)
        {
            case 0:
                {
                    Debug.Log("0 Min you cant get anything");
                } break;
            case 1:
                {
                    Debug.Log("10 Min you cant get anything");
                } break;
            case 2:
                {
                    Debug.Log("20 Min you cant get anything");
                } break;
            case 3:
                {
                    DataManager.Instance.DecreaseCoins(-300);
                    Debug.Log("30 Min you get 300 Ninja Stars");
                } break;
            case 4:
                {
                    Debug.Log("40 Min you cant get anything");
                } break;
            case 5:
                {
                    // One else-if chain: each two-minute window gives one reward at most.
                    if (totalMinutes < 52)
                    {
                        DataManager.Instance.IncreaseUtility(UtilitiesTypes.SmokeAndMirrors, 1);
                        Debug.Log("50 Min you get free Smoke and Mirrors");
                    }
                    else if (totalMinutes < 54)
                    {
                        Debug.Log("52 Min you cant get anything");
                    }
                    else if (totalMinutes < 56)
                    {
                        DataManager.Instance.IncreaseAllPowerUp(1);
                        Debug.Log("54 Min you get All Powerup to level1");
                    }
                    else if (totalMinutes < 58)
                    {
                        DataManager.Instance.DecreaseCoins(-2000);
                        Debug.Log("56 Min you get 2000 Ninja Stars");
                    }
                    else
                    {
                        Debug.Log("58 Min you cant get anything");
                    }

                    
                } break;
        }

    }
    #endregion GetGiftFromLocalNotification

    #endregion
    
    #region Reinitializ values of achievements

    /// <summary>
    /// Zeroes the per-run progress used by achievements and is called at the start of normal and
    /// tutorial runs, so DataForAchievementsProgress must be assigned before a run begins.
    /// </summary>
    public void ResetAllAchievementData()
    {
        DataForAchievementsProgress.NumberOfVaseBreak = 0;
        DataForAchievementsProgress.NumberOfTripsWithoutDying = 0;
        DataForAchievementsProgress.NumberOfJumps = 0;
        DataForAchievementsProgress.NumberOfBoostGet = 0;
        DataForAchievementsProgress.NumberOfInvisiblityGet = 0;
        DataForAchievementsProgress.NumberOfMagnetsGet = 0;
        DataForAchievementsProgress.NumberOfMegaCoinsGet = 0;
        DataForAchievementsProgress.NumberOfResurrectionUsed = 0;
        DataForAchievementsProgress.NumberOfTurns = 0;
        DataForAchievementsProgress.NumberOfTripStartDistance = 0f;
        DataForAchievementsProgress.DistanceOfSlide = 0f;
        DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying = 0;
        DataForAchievementsProgress.NumberOfTTurns = 0;
        DataForAchievementsProgress.previouseTeeTurnDirection = Segment.TurnDirections.None;
    }
    #endregion
}
