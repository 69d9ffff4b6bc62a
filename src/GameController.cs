/*
 * Keeps one controller alive across scene loads and drives each game session from it. When a scene
 * finishes loading, it either builds a play session (a new score slot, snake, mirror, FPS counter
 * and the first popup) or puts the main menu back in order and clears the try and quest state.
 * During play, the score goes from currentScore through ResultScore into CountTotalScore, and from
 * there to the status bar, the game-over popup and PlayerData. RecountSpeed sets difficulty and
 * snake speed from the distance travelled. Blur and UI tint rely on counters, so BlurIn and
 * BlurOut calls must come in pairs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Only one instance is kept: a copy that reaches Start after the first one destroys itself. Many
/// methods reach state through Instance, which is this object once its Start has run.
/// </summary>
public class GameController : MonoBehaviour
{
	public bool isFirstLaunch = true;
	public string MainSceneName = "Start";
	/// <summary>
	/// The saved snake index picks a prefab from this array and is clamped into its range. Start
	/// reads every prefab's theme, so each entry needs a ChangeUVThemesSnakeSkinnedMesh component.
	/// </summary>
	public GameObject[] snakePref;
	/// <summary>
	/// CreateSnake instantiates a snake only while this is null; otherwise it just moves the
	/// existing one.
	/// </summary>
	public Snake snakeInGame;
	[HideInInspector]
	public bool SnakeDestroyed = true;
	[HideInInspector]
	public float multiplierCircles = 1f;
	[HideInInspector]
	public float multiplierDestroer = 1f;
	/// <summary>
	/// Each play-scene load appends a zero slot here and points currentScoreIndex at it, and
	/// loading the main scene clears the list. currentScore must therefore be used only after a
	/// play scene has added a slot.
	/// </summary>
	List<int> _currentScore = new List<int>();
	public GameObject sceneCamera;
	public const string SceneCameraTag = "MainCamera";
	CameraMyGausianBlur sceneBlur;
	public LevelEmenets[] levelNames;
	public GameSceneParameters gameSceneParameters;
	public GameDifficultySwitchingParameters gameParameters;
	public Material backFacesBasic;
	public Color uiDarkColor = Color.gray;
	string lastLoadedLvl = "";
	public float MetersCoefficient = 0.47f;
	/// <summary>
	/// This is the divisor for stars in CountTotalScore, so it must not be zero. Integer division
	/// applies: a total of 37 with 4 gives 9 stars.
	/// </summary>
	public int StarsCoefficient = 4;
	public float UIAspectRatio = 0.599f;
	/// <summary>
	/// The GameWindowState setter pushes onto this stack and its getter pops, so saved states come
	/// back in reverse order.
	/// </summary>
	Stack<GameWindowState> gameWindowStates = new Stack<GameWindowState>();
	void Start()
	{
		// This runs before the duplicate check, so every copy sets it.
		Application.targetFrameRate = 30;
		// A copy that arrives with a later scene returns here before it touches any shared state.
		if (_Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		FormationDifficulty = FormatoinDifficultyType.Difficulty1;
		_Instance = this;

		// On a 1536x2048 screen the ratio is 0.75, above 0.599, so matchWidthOrHeight becomes 1.
		// On 1080x1920 the ratio is 0.5625 and the value stays at its default of 0.
		float aspect = (float)Screen.width / Screen.height;
		if (aspect > UIAspectRatio)
			matchWidthOrHeight = 1f;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		FirstLaunch();

		// Stage data and sky and fog colours must be ready before SetSkyFogColors reads them for
		// the saved theme.
		PlayerData.Instance.InitLevelStagesData();
		PlayerData.Instance.InitSkyFogColors();
		SetSkyFogColors();
		// Each prefab's own theme is cached by snake index for GetSnakeOwnThemeNumber.
		snakesOwnThemeNumber = new int[snakePref.Length];
		for (int n = 0; n < snakePref.Length; n++)
		{
			snakesOwnThemeNumber[n] = snakePref[n].GetComponent<ChangeUVThemesSnakeSkinnedMesh>().snakeTheme;
		}
		
		DontDestroyOnLoad(gameObject);
	}

	int[] snakesOwnThemeNumber;

	public GameObject mirrorPrefab;
	public GameObject gameFps;

	int currentSnake = 0;

	static GameController _Instance;
	public static GameController Instance
	{
		get
		{
			return _Instance;
		}
	}

	public float currentCircles;
	public int ResultTotalScore { get; set; }
	public int ResultHighScore { get; set; }
	public int ResultScore { get; set; }
	public float ResultMeters { get; set; }
	public int ResultBlocks { get; set; }
	public int ResultBonuses { get; set; }
	public int ResultStars { get; set; }
	public int ResultOverallStarMark{get;set;}
	int resultStarsMaxSession = 0;
	public int ResultStarsMaxSession
	{
		get
		{
			return resultStarsMaxSession;
		}
		set
		{
			// Every assignment is written to PlayerData, so the += in ShowGameOverResultsPopup
			// saves at once. The main-scene branch writes the field directly, which reloads the
			// value without writing it back.
			resultStarsMaxSession = value;
			PlayerData.Instance.SetStarsMax(resultStarsMaxSession);
		}
	}
	public FormatoinDifficultyType FormationDifficulty { get; set; }
	public FormatoinDifficultyType PreviousFormationDifficulty { get; set; }
	bool snakeFallMode = false;
	public bool SnakeFallMode
	{
		get
		{
			return snakeFallMode;
		}
	}

	[HideInInspector]
	public GameObject StartPosition;
	Vector3 initialStartPosition;
	public Vector3 InitialStartPosition
	{
		get
		{
			return initialStartPosition;
		}
	}

	int currentScoreIndex;
	int blurInCount = 0;

	public bool GameMode { get; set; }
	public bool TryLevelMode { get ; set ; }
	private bool isPaused;
	public bool Paused
	{
		get
		{
			return isPaused;
		}
		set
		{
			// Unpausing resets the snake's forward collision. Code that resumes play through this
			// property gets that reset; writing isPaused directly would skip it.
			isPaused = value;			
			if (!isPaused && snakeInGame != null)
			{
				snakeInGame.ResetForwardCollision ();				
			}
		}
	}

	public void ResetResults()
	{
		ResultTotalScore = 0;
		ResultScore = 0;
		ResultMeters = 0f;
		ResultBlocks = 0;
		ResultBonuses = 0;
		ResultStars = 0;
		ResultOverallStarMark = 0;
	}
	
	public void CountTotalScore()
	{
		// Meters are truncated before they are added. Example: score 12, meters 25.8, blocks 5 and
		// bonuses 3 give a total of 45, and with StarsCoefficient 4 that is 11 stars.
		ResultTotalScore = ResultScore + (int)ResultMeters + ResultBlocks + ResultBonuses;
		ResultStars = ResultTotalScore / StarsCoefficient;
		// The high score only rises here; every scene load reloads it from PlayerData.
		if (ResultTotalScore > ResultHighScore)
			ResultHighScore = ResultTotalScore;

		// Each call recomputes the mark from zero, 1 above a total of 10, so a mark of 2 or 3 set
		// by RecountSpeed lasts only until the next call here.
		ResultOverallStarMark = 0;
		if (ResultTotalScore > 10)
			ResultOverallStarMark = 1;
	}

	public void RecountSpeed()
	{
		// Difficulty is worked out first from the distance travelled, then the speed. Training and
		// Level1 keep their difficulty in the first step.
		if(snakeInGame != null && !snakeInGame.FallMode)
		{
			float zDelta = Mathf.Abs(snakeInGame.transform.position.z - InitialStartPosition.z);
			if (FormationDifficulty != FormatoinDifficultyType.Training && FormationDifficulty != FormatoinDifficultyType.Level1) 
			{
				// With fewer than 8 stage starts, difficulty is pinned to Difficulty1. Otherwise
				// entries 3 and 7 are the thresholds. Example: starts 0,100,...,700 and a zDelta
				// of 350 give Difficulty2 with mark 2.
				if(gameParameters.stagesStartZCoordinate.Length < 8)
					FormationDifficulty = FormatoinDifficultyType.Difficulty1;
				else if(zDelta < gameParameters.stagesStartZCoordinate [3])
					FormationDifficulty = FormatoinDifficultyType.Difficulty1;
				else if(zDelta < gameParameters.stagesStartZCoordinate [7])
				{  
					FormationDifficulty = FormatoinDifficultyType.Difficulty2; 
					ResultOverallStarMark = 2;
				}
				else
				{
					FormationDifficulty = FormatoinDifficultyType.Difficulty3;
					ResultOverallStarMark = 3;
				}
			}

			// Starting from a later stage outside a quest forces Difficulty3 even in Training or
			// Level1.
			if(PlayerData.Instance.LevelStartStageIndex > 0 && !QuestController.Instance.IsQuest())
			{
				FormationDifficulty = FormatoinDifficultyType.Difficulty3;
				ResultOverallStarMark = 3;
			}
		}
		// set constant snake speed in QUEST
		if (QuestController.Instance.IsQuest() && QuestController.Instance.IsSnakeSpeed()) 
		{
			// With a fixed quest speed, no SetSpeed call happens here, so the quest's own speed
			// stays in force.
			return;	
		}

		if (snakeInGame != null && !snakeInGame.BoostMode && !snakeInGame.FallMode )
		{
			if (QuestController.Instance.IsQuest() && QuestController.Instance.IsSnakeSpeed())
			{
				snakeInGame.SetSpeed (QuestController.Instance.QuestSnakeSpeed());
			}
			else if( snakeInGame.targetSpeed == 0f)
			{
				float zDelta = Mathf.Abs (snakeInGame.transform.position.z - InitialStartPosition.z);
				// Each completed level adds the distance from the start to the last stage start,
				// so speed keeps growing across levels.
				if (PlayerData.Instance.LevelCompletedCount > 0) 
				{
					var stageStarts = gameParameters.stagesStartZCoordinate;
					float levelCompletedDelta =  Mathf.Abs ((stageStarts [stageStarts.Length - 1] - InitialStartPosition.z)) * PlayerData.Instance.LevelCompletedCount;
					zDelta += levelCompletedDelta;
				}
				// The distance is cut into whole steps. Example: deltaZ 50, increment 0.5 and
				// start speed 10 with zDelta 130 give (int)2.6 = 2 steps, so the speed is 11.
				// Magnitudes are compared, so a negative speed is capped by its size.
				float zDistCoeff = (int)(zDelta / gameParameters.speedSwitchingDeltaZ) * gameParameters.snakeSpeedInc;
				float spd = gameParameters.snakeStartSpeed + zDistCoeff;
				float spdABS = Mathf.Abs (spd);
				float maxSpd = gameParameters.snakeMaxSpeed;
				float maxSpdABS = Mathf.Abs (maxSpd);

				if(spdABS < maxSpdABS)
					snakeInGame.SetSpeed (spd);
				else
					snakeInGame.SetSpeed (maxSpd);
			}
			else
			{
				// A nonzero targetSpeed overrides the distance-based speed.
				snakeInGame.SetSpeed (snakeInGame.targetSpeed);
			}
		}
	}

	public void OnTapToStartClick()
	{
		// The popup is shown with the player's name, the head counter is refreshed and play
		// resumes through the Paused setter.
		SimpleMenu<ForegroundPopupMenu>.Show();
		Menu<ForegroundPopupMenu>.Instance.SetPlayer1Text(PlayerData.Instance.GetPlayerName());
		Snake snake = Instance.snakeInGame;
		if (snake != null)
			snake.UpdateCounterInHead ();
		Instance.PauseOff();
	}

	public void PauseOff()
	{
		Paused = false;
	}

	public void SetSnakeFallMode()
	{
		snakeFallMode = true;
	}

	public void RestoreFromFallMode()
	{
		snakeFallMode = false;
	}

	public void GameOver()
	{
	    OnFail();
		Paused = true;
	}

	public void OnFail()
	{
		if (Menu<ForegroundPopupMenu>.Instance != null)
		{
			SimpleMenu<ForegroundPopupMenu>.Hide();
		}

		// The timer popup appears on the first failure per play scene; OnLevelFinishedLoading
		// resets ShownOnce. Later failures, or one while that popup is open, go straight to the
		// results.
		if (!PopupTimerMenu.ShownOnce && Menu<PopupTimerMenu>.Instance == null)
		{
			PopupTimerMenu.ShownOnce = true;
			SimpleMenu<PopupTimerMenu> .Show();	
		} 
		else
		{
			ShowGameOverResultsPopup();
		}
	}

	public void OnLevelCompleted()
	{
		if (Menu<ForegroundPopupMenu>.Instance != null)
		{
			SimpleMenu<ForegroundPopupMenu>.Hide();
		}
		ShowGameOverResultsPopup();
		Paused = true;
	}

	public void ShowGameOverResultsPopup()
	{
		if (Menu<StatusBarMenu>.Instance != null) 
		{
			Menu<StatusBarMenu>.Instance.HideScoreValue();
		}

		// The level end is logged with the scene name for every result, quest or not.
		Firebase.Analytics.FirebaseAnalytics.LogEvent(
				Firebase.Analytics.FirebaseAnalytics.EventLevelEnd,
				Firebase.Analytics.FirebaseAnalytics.ParameterLevel,
				SceneManager.GetActiveScene().name
			);
		
		if(QuestController.Instance.IsQuest())
		{
			// Quests get the uncompleted popup at most once and skip all score saving.
			if(Menu<PopupQuestUncompleted>.Instance == null)
			{
				SimpleMenu<PopupQuestUncompleted>.Show();
			}
		}
		else
		{
			SimpleMenu<PopupGameOverMenu>.Show();
			GameController gameController = Instance;
			// Order matters: the score is clamped and the totals computed before the popup and
			// PlayerData receive them.
			gameController.ResultScore = gameController.GetClampedCurrentScore();
			gameController.CountTotalScore ();			
			
			PopupGameOverMenu popupGameOverMenu = Menu<PopupGameOverMenu>.Instance;
			popupGameOverMenu.SetValue (gameController.ResultTotalScore);
			popupGameOverMenu.SetHighScoreValue (gameController.ResultHighScore);
			popupGameOverMenu.SetMetersValue (((int)gameController.ResultMeters));
			popupGameOverMenu.SetBlocksValue (gameController.ResultBlocks);
			popupGameOverMenu.SetStarsValue (gameController.ResultStars);
			
			PlayerData playerData = PlayerData.Instance;
			playerData.SetTotalScore (gameController.ResultTotalScore);
			playerData.SetHighScore (gameController.ResultHighScore);
			playerData.SetMeters ((int)gameController.ResultMeters);
			playerData.SetBlocks (gameController.ResultBlocks);
			playerData.SetBonuses (gameController.ResultBonuses);
			
			// Stars add to the session maximum, and the property setter persists the sum.
			gameController.ResultStarsMaxSession += gameController.ResultStars;
			Firebase.Analytics.FirebaseAnalytics.LogEvent("gems", "gems_collected", gameController.ResultStars);
		}
		
	}

	public void ResetAndUpdateScoreView()
	{
		// The results and the current slot are zeroed, then the status bar is refreshed with the
		// new total of 0.
		ResetResults();		
		currentScore = 0;
		Instance.UpdateCirclesCounter ();
	}

	public int GetClampedCurrentScore()
	{		
		int curr = currentScore;
		// A negative score such as -5 is reported as 0; the slot itself keeps its value.
		return curr >= 0 ? curr : 0 ;
	}
	
	public int currentScore
	{
		get{ return _currentScore[currentScoreIndex]; }
		set{ _currentScore[currentScoreIndex] = value; }
	}

	float matchWidthOrHeight;

	public void LoadScene(string sceneName)
	{
        // Stages are prepared before every level load; ReloadLevel does the same.
        PlayerData.Instance.PrepareStages();
		SceneManager.LoadScene (sceneName);
	}

	public void LoadMainScene()
	{
		// Fall mode is left before the menu scene loads, so the next session starts out of it.
		Instance.RestoreFromFallMode ();
		SceneManager.LoadScene(MainSceneName);
	}

	public void LoadPlaySceneMain(VerticalScroll verticalScroll)
	{
		MenuManager.Instance.CloseTopMenu();

		StartCoroutine(Instance.PlayCenterButton(verticalScroll));
	}	

	public IEnumerator PlayCenterButton(VerticalScroll verticalScroll)
	{
		if(verticalScroll == null)
			yield break;
		
		// The preview is scaled over previewScaleSteps frames. With c = 4 the fractions are 0,
		// 0.25, 0.5 and 0.75, and the flag is true only on the first step.
		for(int i = 0, c = verticalScroll.previewScaleSteps; i < c; ++i)
		{
			verticalScroll.ScalePreviewIn (i / ((float)c), i == 0);
			yield return null;
		}

		LevelsVerticalScroll levelsVS = LevelsVerticalScroll.Instance;
		SnakesVerticalScroll snakesVS = SnakesVerticalScroll.Instance;

		if(levelsVS == null || snakesVS == null)
			yield break;

		if (Menu<PopupMainLoading>.Instance == null)
		{
			SimpleMenu<PopupMainLoading>.Show();
			// This waits one frame after showing the loading popup before the scene load starts.
			yield return null;
		}

		int level = levelsVS.GetPreviewIndex();
		// The raw level index is saved; only the scene lookup below is clamped into levelNames.
		PlayerData.Instance.SetLevelIndex(level);

		int snake = snakesVS.GetPreviewIndex();
		PlayerData.Instance.SetSnakeIndex (snake);

		level = Mathf.Clamp(level, 0, Instance.levelNames.Length - 1);
		Instance.LoadScene(Instance.levelNames[level].name);

		yield return null;
	}

	void FirstLaunch()
	{
		// This runs only in the first Start. A StartUIManager, if present, gets its start click
		// while isFirstLaunch is set. The flag is then cleared either way, so later menu loads
		// call PlayNonStart.
		StartUIManager startUiManager = FindObjectOfType<StartUIManager>();
		if (startUiManager != null)
		{
			if (isFirstLaunch)
			{
				startUiManager.OnStartGameClick();
			}
		}
		isFirstLaunch = false;
	}

	/// <summary>
	/// The counter is static, so sceneLoaded gets the handler only once per process, even when a
	/// duplicate controller is enabled before its Start destroys it.
	/// </summary>
	static int sceneLoadedDelegateCounter = 0;
	void OnEnable()
	{
		if (sceneLoadedDelegateCounter == 0)
		{
			sceneLoadedDelegateCounter++;
			SceneManager.sceneLoaded += OnLevelFinishedLoading;
		}
	}

	void OnDisable()
	{
	}

	public void CreateSnake()
	{
		{
			// This needs an object named StartPosition in the loaded scene. InitialStartPosition
			// keeps the scene start even when the spawn moves to a stage, so RecountSpeed measures
			// from the scene start.
			StartPosition = GameObject.Find ("StartPosition");
			initialStartPosition = StartPosition.transform.position;
			Vector3 trackStart = StartPosition.transform.position;
			if(!QuestController.Instance.IsQuest())
			{
				int stageIndex = PlayerData.Instance.GetLevelStageIndex();
				if(stageIndex > 0)
					trackStart.z = GetStageStartZ(stageIndex);
			}
			CreateSnake(trackStart, StartPosition.transform.rotation);
		}

		// The score view reset writes currentScore, so a slot must already exist;
		// OnLevelFinishedLoading adds one first.
		ResetAndUpdateScoreView();
	}

	public void CreateSnake(Vector3 position, Quaternion rotation)
	{
		if (snakeInGame == null) 
		{
			// A try snake index of 0 or more wins in try mode. The try theme applies whenever it
			// is 0 or more, without checking TryLevelMode.
			if (TryLevelMode && PlayerData.Instance.SnakeTryIndex >= 0) {
				currentSnake = PlayerData.Instance.SnakeTryIndex;
			} else {
				currentSnake = PlayerData.Instance.GetSnakeIndex();
			}
			currentSnake = Mathf.Clamp(currentSnake, 0, snakePref.Length - 1);
			GameObject snakeObject =  Instantiate(snakePref[currentSnake], position, rotation);
			snakeObject.GetComponent<ChangeUVThemesSnakeSkinnedMesh>().changeThemeByUVsForAllChilds(PlayerData.Instance.SnakeTryThemeIndex >= 0
				? PlayerData.Instance.SnakeTryThemeIndex : PlayerData.Instance.GetSnakeThemeIndex(currentSnake));
			Snake snake = snakeObject.GetComponent<Snake>();
			snake.Initialize();
			snakeInGame = snake;
		}
		
		// An existing snake is only moved and turned, not rebuilt.
		snakeInGame.transform.position = position;
		snakeInGame.transform.rotation = rotation;

		SnakeDestroyed = false;
	}

	void CreateMirror()
	{
		int stageIndex = PlayerData.Instance.GetLevelStageIndex();
		Vector3 stagePos = mirrorPrefab.transform.position;
		if(!QuestController.Instance.IsQuest() && stageIndex > 0)
		{
			// The prefab's own z acts as an offset from the stage start.
			stagePos.z = GetStageStartZ(stageIndex) + stagePos.z;
		}
		Instantiate(mirrorPrefab, stagePos, mirrorPrefab.transform.rotation);
	}

	void CreateFpsCounter()
	{
		Instantiate(gameFps);
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		// The play branch and the menu branch both end by applying sound and scheduling the
		// language update.
		string sceneName = SceneManager.GetActiveScene().name;
		ResetBlurCount ();
		if (sceneName != MainSceneName)
		{
			GameMode = true;
			PlayerData.Instance.PlayWas = true;
			// A new score slot is added before CreateSnake, whose score reset writes currentScore.
			_currentScore.Add(0);
			currentScoreIndex = _currentScore.Count - 1;
			currentScore = 0;
			CreateFpsCounter();
			CreateSnake();
			CreateMirror();
			currentCircles = PlayerData.Instance.CountGameDuration();
			if (snakeInGame != null)
			{
				snakeInGame.UpdateCounterInHead();
			}			

			// The timer popup becomes allowed again for each play load.
			PopupTimerMenu.CurrentSceneName = sceneName;
			PopupTimerMenu.ShownOnce = false;

			PlayerData.Instance.CountGameManeuverability ();
			PlayerData.Instance.CountGameImpactForce ();
			PlayerData.Instance.CountGameBoostTime ();


			if (Menu<StatusBarMenu>.Instance != null) 
			{
				Menu<StatusBarMenu>.Instance.HideSettings();
				Menu<StatusBarMenu>.Instance.SetScoreValue(0);

				Menu<StatusBarMenu>.Instance.SetStarsMaxText(ResultStarsMaxSession);
			}
			ResultHighScore = PlayerData.Instance.GetHighScore();

			FormationDifficulty1.SetFormationPreviousWithLine();
			FormationDifficulty2.SetFormationPreviousWithLine();
			FormationDifficulty3.SetFormationPreviousWithLine();
			Formation5x5.ResetIndex();

			// Saved window states do not carry over between scenes.
			gameWindowStates.Clear();

			Debug.Log("Game Maneuverability: " + PlayerData.Instance.ControlSensitivity);
			Debug.Log("Game ImpactForce: " + PlayerData.Instance.ImpactForce);
			Debug.Log("Game BoostTime: " + PlayerData.Instance.BoostTime);

			// A quest is reinitialised. The very first play shows training, with the flag saved
			// first; otherwise the tap-to-start popup appears. In every case play stays paused
			// until the player taps.
			if(QuestController.Instance.IsQuest())
			{
				QuestController.Instance.ReinitQuest();
				SimpleMenu<PopupTapToStart>.Show();
			}	
			else if (!PlayerData.Instance.GetTrainingShown())
			{
				PlayerData.Instance.SetTrainingShown(true);
				SimpleMenu<PopupTraining>.Show();
			}
			else
			{
				SimpleMenu<PopupTapToStart>.Show();
			}
			Paused = true;

			lastLoadedLvl = SceneManager.GetActiveScene().name;


			// The rating popup is considered at most once per session.
			if (PlayerData.Instance.ShowRatingFor120Stars && !PlayerData.Instance.RatingInSessionDone) 
			{
				PlayerData.Instance.RatingInSessionDone = true;
				if (PlayerData.Instance.GetCanShowRating() && Menu<PopupRatingMenu>.Instance == null)
					SimpleMenu<PopupRatingMenu>.Show ();
			}

			SetMainLightColor ();
		}
		else
		{
			GameMode = false;
			TryLevelMode = false;
			PlayerData.Instance.LevelTryIndex = PlayerData.IntNotSet;
			PlayerData.Instance.SnakeTryIndex = PlayerData.IntNotSet;
			// The field is written directly, bypassing the persisting setter.
			resultStarsMaxSession = PlayerData.Instance.GetStarsMax();
			if (Menu<StatusBarMenu>.Instance != null) 
			{
				Menu<StatusBarMenu>.Instance.HideSettings();
				Menu<StatusBarMenu>.Instance.HideScoreValue();

				Menu<StatusBarMenu>.Instance.SetStarsMaxText(ResultStarsMaxSession);
			}
			ResultHighScore = PlayerData.Instance.GetHighScore();
			
			if (Menu<StartMenu2>.Instance != null) 
			{
				Menu<StartMenu2>.Instance.SetHighScore(ResultHighScore);
				Menu<StartMenu2>.Instance.ResetOnPlay();
			}
			gameWindowStates.Clear();

			StartUIManager startUI = FindObjectOfType<StartUIManager>();
			_currentScore.Clear();
			// When isFirstLaunch is false, the main scene is expected to contain a StartUIManager.
			if (!isFirstLaunch)
			{
				startUI.PlayNonStart();
			}

			if (LevelsPreviews.Instance != null)
			{
				int level = PlayerData.Instance.GetLevelIndex();
				level = Mathf.Clamp (level, 0, levelNames.Length - 1);
				LevelsPreviews.Instance.ShowMainPreview (level);				
			}
			// Only the cached component is dropped. A destroyed camera object compares equal to
			// null in Unity, so SetSceneBlurObject looks it up again.
			ResetBlurSceneObject();
			bool backFromQuest = QuestController.Instance.BackFromQuest;

			PlayerData.Instance.LevelTryThemeIndex = PlayerData.IntNotSet;
			PlayerData.Instance.SnakeTryThemeIndex = PlayerData.IntNotSet;
			QuestController.Instance.ClearQuest();

			if (PlayerData.Instance.IsSkyColorsReady ()) 
			{
				int theme = PlayerData.Instance.GetLevelThemeIndex ();
				Camera.main.backgroundColor = PlayerData.Instance.GetSkyColor (theme);
				RenderSettings.fogColor = PlayerData.Instance.GetFogColor (theme);
			}

			// After a play, or with the stars rating flag set, the rating popup is considered;
			// otherwise the daily reward is. Each happens once per session.
			if(PlayerData.Instance.PlayWas || PlayerData.Instance.ShowRatingFor120Stars)
			{
				if(!PlayerData.Instance.RatingInSessionDone)
				{
					PlayerData.Instance.RatingInSessionDone = true;
					if(PlayerData.Instance.GetCanShowRating() && Menu<PopupRatingMenu>.Instance == null)
						SimpleMenu<PopupRatingMenu>.Show();
				}
			}
			else
			{
				if(!PlayerData.Instance.DailyRewardInSessionDone)
				{
					PlayerData.Instance.DailyRewardInSessionDone = true;
					if(!PlayerData.Instance.IsDailyRewardTodayGetDone() && Menu<PopupDailyRewardMenu>.Instance == null)
						StartCoroutine(ShowDailyRewardOnStart());
				}
			}

			// The daily notification is rescheduled once per session.
			if(!NotificationController.Instance.RewardNotificationDone)
			{
				NotificationController.Instance.RewardNotificationDone = true;
				StartCoroutine(ScheduleDailyRewardNotification());
			}

			SetMainLightColor ();
		}

		bool sound = PlayerData.Instance.GetSound();
		// Only sources present at load time are touched. With sound on they get the saved volume;
		// with sound off they are muted.
		AudioSource[] sources = FindObjectsOfType<AudioSource>();
		foreach (var source in sources)
		{
			if (sound)
			{
				source.volume = PlayerData.Instance.soundVolume;
			}
			else
			{
				source.mute = true;
			}
		}
		StartCoroutine(LateStart(0.1f));
	}

	public IEnumerator ShowDailyRewardOnStart()
	{
		yield return new WaitForSeconds (0.1f);
		// This rechecks after the delay in case the popup opened meanwhile. The reward day is
		// recorded before the index is read.
		if (Menu<PopupDailyRewardMenu>.Instance == null)
		{
			SimpleMenu<PopupDailyRewardMenu>.Show ();
			PlayerData.Instance.SetDailyRewardDay ();
			Menu<PopupDailyRewardMenu>.Instance.SetDayRewardIndex (PlayerData.Instance.GetDailyRewardIndex ());
		}
	}

	public IEnumerator ScheduleDailyRewardNotification()
	{
		yield return new WaitForSeconds (1.0f);
		// The pending notification is cancelled, then a new one is scheduled two seconds later.
		NotificationController.Instance.CancelDailyRewardNotification ();
		yield return new WaitForSeconds (2.0f);
		NotificationController.Instance.DailyRewardNotification ();
	}

	public void ReloadLevel(Menu menu)
	{
        PlayerData.Instance.PrepareStages();
		// Reloading the active scene runs OnLevelFinishedLoading again, which adds a fresh score
		// slot and snake.
		if (SnakeDestroyed)
		{
			RestoreFromFallMode();
		}

		if (menu != null)
		{
			MenuManager.Instance.CloseMenu(menu);
		}
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public bool CanShowPauseInGameMode()
	{
		// Pause is refused while any of these popups is open, or while the snake is missing or
		// falling.
		if(Menu<PopupTimerMenu>.Instance != null 
			|| Menu<PopupGameOverMenu>.Instance != null
			|| Menu<PopupDonateMenu>.Instance != null
			|| Menu<PopupTraining>.Instance != null
			|| Menu<PopupRatingMenu>.Instance != null
		    || Menu<PopupGainDurationMenu>.Instance != null
		    || Menu<PopupImpactForceMenu>.Instance != null
		    || Menu<PopupManeuverabilityMenu>.Instance != null
		    || Menu<PopupBoostDurationMenu>.Instance != null
		  )
			return false;

		Snake snake = Instance.snakeInGame;
		if(snake == null || snake.FallMode)
		{
			return false;
		}

		return true;
	}

	public bool IsTabsPopupsShown()
	{
		if(Menu<PopupBlockerPaletteMenu>.Instance != null 
			|| Menu<PopupBoostDurationMenu>.Instance != null
			|| Menu<PopupGainDurationMenu>.Instance != null
			|| Menu<PopupImpactForceMenu>.Instance != null
			|| Menu<PopupLevelMenu>.Instance != null
			|| Menu<PopupManeuverabilityMenu>.Instance != null
			|| Menu<PopupPaletteMenu>.Instance != null
			|| Menu<PopupSnakeMenu>.Instance != null
			|| Menu<PopupSnakePaletteMenu>.Instance != null
		)
			return true;

		return false;
	}

	public GameWindowState GameWindowState 
	{
		get
		{
			// Reading this property pops, so every read consumes one state, and an empty stack
			// gives null.
			if(gameWindowStates.Count > 0)
				return gameWindowStates.Pop();
			return null;
		}
		set
		{
			gameWindowStates.Push(value);
		}
	}

	public void RestoreInGameFromPauseOrDonate()
	{
		// Outside game mode the saved states are dropped. In game mode one state is popped and its
		// pause restored through the setter, so unpausing also resets the collision.
		if(!GameMode)
		{
			gameWindowStates.Clear();
			return;
		}

		GameWindowState windowState = GameWindowState;
		if(windowState == null)
			return;
		
		Instance.Paused = windowState.Pause;
	}

    public void UpdateCirclesCounter()
	{
		GameController gameController = Instance;
		gameController.ResultScore = gameController.GetClampedCurrentScore();
		gameController.CountTotalScore ();

		// Quests do not show the total in the status bar.
		if(!QuestController.Instance.IsQuest())
			if (Menu<StatusBarMenu>.Instance != null)
				Menu<StatusBarMenu>.Instance.SetScoreValue (gameController.ResultTotalScore);		
	}

	public void SwitchLevelTheme(int paletteIndex)
	{
		Debug.Log("Level Palette Index: " + paletteIndex);
		PlayerData.Instance.SetLevelThemeIndex(paletteIndex);
		if (LevelsPreviews.Instance != null) 
		{
			// The theme is saved, the preview retinted, then sky, fog, light and UI tint are
			// applied.
			LevelsPreviews.Instance.ChangeTheme (paletteIndex);
		}

		SetSkyFogColors (paletteIndex);
	}

	public void SetSkyFogColors()
	{
		int theme = PlayerData.Instance.GetLevelThemeIndex ();
		SetSkyFogColors (theme);
	}

	public void SetSkyFogColors(int themeIndex)
	{
		Camera.main.backgroundColor  = PlayerData.Instance.GetSkyColor (themeIndex);
		RenderSettings.fogColor      = PlayerData.Instance.GetFogColor (themeIndex);

		// Example: with uiDarkThemeNumber 2, theme index 1 uses the dark UI and every other theme
		// uses white.
		SetMainLightColor ();

		//UI Color
		if(themeIndex + 1 == uiDarkThemeNumber)
			SetUIDarkColor();
		else
			SetUIWhiteColor();
	}	

	public void SwitchLevel(int levelIndex)
	{
		PlayerData.Instance.SetLevelIndex(levelIndex);
		if (LevelsPreviews.Instance != null) 
		{
			LevelsPreviews.Instance.ShowMainPreview (levelIndex);
		}
		LevelsVerticalScroll levelsScroll = LevelsVerticalScroll.Instance;
		if (levelsScroll != null)
		{
			levelsScroll.SetUnlockPreviews(PlayerData.Instance.GetUnlockLevels());
			levelsScroll.ShowPreview(levelIndex);
		}
		// The high score is reread after the level index changes and shown on the start menu.
		ResultHighScore = PlayerData.Instance.GetHighScore();
		if (Menu<StartMenu2>.Instance != null)
		{
			Menu<StartMenu2>.Instance.SetHighScore(ResultHighScore);
		}
		Debug.Log("Level Index: " + levelIndex);
	}

	public  void SwitchBlockerTheme(int paletteIndex)
	{
		PlayerData.Instance.SetBlockerThemeIndex(paletteIndex);
		Debug.Log("Blocker Palette Index: " + paletteIndex);
	}

	public void SwitchSnakeTheme(int paletteIndex)
	{
		PlayerData.Instance.SetSnakeThemeIndex(paletteIndex);
		if (SnakesPreviews.Instance != null) 
		{
			SnakesPreviews.Instance.ClearSnakesPreviews (PlayerData.Instance.GetSnakeIndexCached());
		}		

		Debug.Log("Snake Palette Index: " + paletteIndex);
	}

	public void SwitchSnake(int snakeIndex)
	{
		PlayerData.Instance.SetSnakeIndex (snakeIndex);
		if (SnakesPreviews.Instance != null) 
		{
			SnakesPreviews.Instance.ShowMainPreview (snakeIndex);
		}
		SnakesVerticalScroll snakesScroll = SnakesVerticalScroll.Instance;
		if (snakesScroll != null)
		{
			snakesScroll.SetUnlockPreviews(PlayerData.Instance.GetUnlockSnakes());
			snakesScroll.ShowPreview(snakeIndex);
		}
		Debug.Log("Snake Index: " + snakeIndex);
	}

	public void BlurIn()
	{
		// Nested calls are counted. Example: two BlurIn calls then one BlurOut leave a count of 1
		// and the blur stays; the second BlurOut removes it. Game mode blurs the track and ignores
		// the custom parameters.
		blurInCount++;
		if (GameMode) 
		{
			TrackBase.Instance.BlurIn ();
		} 
		else 
		{
			Instance.BlurSceneIn ();
		}
	}

	public void BlurIn(int blitIterations, int textureIterations, int DownRes, float darkness, float yBlur)
	{
		blurInCount ++;
		
		if (GameMode) 
		{
			TrackBase.Instance.BlurIn ();
		} 
		else 
		{
			Instance.BlurSceneIn (blitIterations, textureIterations, DownRes, darkness, yBlur);
		}
	}

	public void BlurOut()
	{
		blurInCount--;
		if (blurInCount > 0)
			return;
		
		if (GameMode) 
		{
			TrackBase.Instance.BlurOut ();
		} 
		else 
		{
			Instance.BlurSceneOut ();
		}
	}

	public void ResetBlurCount()
	{
		// This is called on every scene load, so leftover counts from a previous scene cannot keep
		// the blur on.
		blurInCount = 0;
	}

	void SetSceneBlurObject()
	{
		// The camera is found by tag, and its blur component is cached until ResetBlurSceneObject.
		if(sceneCamera == null)
			sceneCamera = GameObject.FindGameObjectWithTag(SceneCameraTag);
		
		if(sceneCamera == null)
			return;
		
		if(sceneBlur == null)
			sceneBlur = sceneCamera.GetComponent<CameraMyGausianBlur>();
	}
	
	void BlurSceneIn()
	{
		// This expects the tagged camera to carry a CameraMyGausianBlur component.
		SetSceneBlurObject();
		sceneBlur.CustomParams = false;
		sceneBlur.enabled = true;
	}

	void BlurSceneIn(int blitIterations, int textureIterations, int DownRes, float darkness, float yBlur)
	{
		SetSceneBlurObject ();
		sceneBlur.CustomParams = true;

		sceneBlur.blitIterationsCustom 	  = blitIterations;
		sceneBlur.textureIterationsCustom = textureIterations;
		sceneBlur.DownResCustom 		  = DownRes;
		sceneBlur.darknessCustom 		  = darkness;
		sceneBlur.yBlurCustom 			  = yBlur;
		sceneBlur.enabled 				  = true;
	}
	
	void BlurSceneOut()
	{
		SetSceneBlurObject();
		if(sceneBlur == null)
			return;
		sceneBlur.enabled = false;
		sceneBlur.CustomParams = false;
	}

	void ResetBlurSceneObject()
	{
		sceneBlur = null;
	}

	public int GetSnakeOwnThemeNumber(int snakeIndex)
	{
		// snakeIndex must be inside the range of snakePref.
		return snakesOwnThemeNumber[snakeIndex];
	}

	int uiDarkColorCount = 0;
	public int uiDarkThemeNumber = 2;
	/// <summary>
	/// The dark colour is on or off: a repeated dark call does not stack, so one white call
	/// undoes it, and white calls after that do nothing.
	/// </summary>
	public void SetUIWhiteColor()
	{
		if (uiDarkColorCount <= 0)
			return;
		SetUIColor (Color.white);
		if (uiDarkColorCount > 0)
			uiDarkColorCount--;
	}

	public void SetUIDarkColor()
	{
		uiDarkColorCount = 1;
		SetUIColor (uiDarkColor);
	}

	public void SetUIColor()
	{
		// This reapplies the dark tint, for example to UI that appeared later, only while the dark
		// mode is on.
		if (uiDarkColorCount > 0)
			SetUIColor (uiDarkColor);
	}

	private void SetUIColor(Color uiColor)
	{
		// FindObjectsOfTypeAll includes inactive objects. Alpha is kept: an image at alpha 0.5
		// tinted gray becomes 0.5, 0.5, 0.5, 0.5.
		Object[] uiImages = Resources.FindObjectsOfTypeAll(typeof(Image));
		if (uiImages != null && uiImages.Length > 0)
		{
			for (int i = 0; i < uiImages.Length; i++)
			{
			    Image img = uiImages[i] as Image;
				if (img != null)
				{
					Color clrImg = img.color;
					img.color = new Color(uiColor.r, uiColor.g, uiColor.b, clrImg.a);
				}
			}
		}

		Object[] uiTexts = Resources.FindObjectsOfTypeAll(typeof(Text));
		if (uiTexts != null && uiTexts.Length > 0)
		{
			for (int i = 0; i < uiTexts.Length; i++)
			{
				Text text = uiTexts[i] as Text;
				if (text != null)
				{
					Color clrText = text.color;
					text.color = new Color(uiColor.r, uiColor.g, uiColor.b, clrText.a);
				}
			}
		}
	}

	public float GetStageStartZ(int stageIndex)
	{
		// Indices from the last entry on wrap modulo the last index, so the final start never
		// serves as a spawn. With 8 entries, index 7 maps to 0 and index 9 to 2. The delta is
		// added and negatives become 0.
		int last = gameParameters.stagesStartZCoordinate.Length - 1;
		if(stageIndex >= last)
			stageIndex = stageIndex % last;
		float zPos = gameParameters.stagesStartZCoordinate[stageIndex] + gameParameters.stageStartDelta;
		if(zPos < 0.0f)
			zPos = 0.0f;
		return zPos;
	}

	public void SetMainLightColor()
	{
		// Nothing happens until the sky colours are ready. The light is found by its object name
		// each call.
		if(!PlayerData.Instance.IsSkyColorsReady())
			return;
		
		var lightObject = GameObject.Find("Directional Light");
		if (lightObject != null) 
		{
			var mainLight = lightObject.GetComponent<Light>();
			if (mainLight != null)
			{
				int theme = PlayerData.Instance.GetLevelThemeIndex();
				Color clr = PlayerData.Instance.GetMainLightColor(theme);
				mainLight.color = clr;
				Debug.Log("SetMainLightColor : " + clr);
			}
		}
	}

	public void ExitTheGame()
	{
		Application.Quit();
	}

	IEnumerator LateStart(float waitTime)
    {		
		// The language update runs 0.1 s after each scene load.
		yield return new WaitForSeconds(waitTime);
		LocaliseManager.Instance.UpdateLanguage();
	}

	public float GetMatchWidthOrHeight()
	{
		// The value is 0 or 1, as set from the aspect ratio in Start.
		return matchWidthOrHeight;	
	}
}
