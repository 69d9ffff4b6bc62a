/*
 * Drives the player's snake through its Rigidbody velocity each frame. It reads horizontal input
 * from touch or gyro, moves forward unless a blocker holds it, and lets wall triggers push it
 * sideways. It also stops outward steering past the fall borders. It also runs boost and fall
 * modes and a timed circle multiplier, and it recounts meters, speed and stage progress at frame
 * intervals. Blocker and WallForefront set its collision flags from their triggers. Update then
 * reads these flags and clears some of them, so the triggers must set them again on each frame
 * they stay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Snake : MonoBehaviour
{
	/// <summary>
	/// Tag that Blocker and WallForefront compare against to recognize the snake's collider.
	/// </summary>
	public const string Tag = "SnakeMain";

    public Text headCounter;

	private Rigidbody body3d;

	private Gyroscope m_Gyro;
	
    [Range(100,1000)]
    public int DurationSlideMaxShowValue = 200;

	public Animator canvasAnim;
   	
    public Text bonus_Lbl;

	[Range(0,1)]
	public float blockTick = 0.1f;

	public float targetSpeed {get; set;}

	/// <summary>
	/// Border position to the end of road "X"
	/// </summary>
	public float leftFallBorder = -1.16f;
	public float rightFallBorder = 1.16f; 

	private Vector3 startPosition; 
    
	#region BOOST MODE
	private bool boostMode;
	private float boostTime;
	private float speedBeforeBoost;
	[Range(1,20)]
	public float BoostMaxTime = 7f;
	//индекс пуска буста, нужен при больших насадках, чтобы не сбрасывался буст
	private int boostIndex;
	#endregion 

	#region COLLISIONS
	private bool isForwardCollision;
    /// <summary>
    /// Write-only; while true, Update sends no forward velocity.
    /// </summary>
    public bool ForwardCollision
    {
        set{
            isForwardCollision = value;
        }
    }

	[HideInInspector]
	public bool WallForefront, WallToLeft, WallToRight;
	private Transform forwardPoint;

	[HideInInspector]
	public bool RoadLeftBorder, RoadRightBorder;
	#endregion 


	//Fall
	private bool fallMode;
	/// <summary>
	/// Setting the mode resets the frame counter, so the first-frame game-over logic in Update runs
	/// again on each new fall.
	/// </summary>
	public bool FallMode{
		get{
			return fallMode;
		}
		set{
			fallMode = value;
			fallModeFrame = 0;
		}
	}

    private int fallModeFrame;

	public float fallXMinSpeed = 1.7f;
	private Vector3 fallVector;
    private Vector3 continuePosition;
    public Vector3 ContinuePosition
    {
        get
        {
            return continuePosition;
        }
        set
        {
            continuePosition = value;
        }
    }
	//moving
	public float moveDirXMax = 10f;

    private float lastShot, circleBonusShot;

    /// <summary>
    /// Both counters start at their thresholds, so the first Update already computes meters and
    /// speed.
    /// </summary>
    private int recountMeters = 30;
	private int recountSpeed = 60; 

    const int recountMetersFrame = 30;
	const int recountSpeedFrame = 60; 

    private bool previewMode;
    public bool PreviewMode
    {
        get{
            return previewMode;
        }
        set{
            previewMode = value;

			if (previewMode) {
				if (headCounter != null) {
					headCounter.text = string.Empty;
				}
			}
        }
    }

	void Start()
	{
		targetSpeed = 0;
		body3d = GetComponent<Rigidbody>();
		m_Gyro = Input.gyro;
		// The gyro is enabled before its state is saved, so the player data records whether the
		// device allowed it.
		m_Gyro.enabled = true;

		PlayerData.Instance.SetHasGyro(m_Gyro.enabled);

		UpdateCounterInHead();

		if (GameController.Instance != null && GameController.Instance.gameParameters != null) {
			leftFallBorder = GameController.Instance.gameParameters.leftFallBorder;
			rightFallBorder = GameController.Instance.gameParameters.rightFallBorder;
		}

		OnStart();
        forwardPoint = GetForwardPoint();
	}
		
	void Update()
	{
        if (PreviewMode)
        {
            return;
        }

        // The multiplier timer counts down before the pause check; when it reaches zero, the
        // circle multiplier falls back to 1.
        circleBonusShot -= Time.deltaTime;

        if (circleBonusShot <= 0)
        {
			GameController.Instance.multiplierCircles = 1;
        }

		if (GameController.Instance.Paused) {
			Move(0, 0, 0);
			return;
		}

		if (fallMode) {
			// Game-over for a fall fires only on the fall's first frame; later frames just keep
			// moving along fallVector.
			if (fallModeFrame == 0) {
				GameController.Instance.SetSnakeFallMode ();
                SetContinuePosition();
			}				
            
			fallModeFrame++;
			Move (fallVector.x, fallVector.y, fallVector.z);
            OnUpdate();
			return;
		}

		if(boostMode){		
			// The boost timer is frozen during a quest's boost mode; otherwise boost ends after
			// PlayerData.Instance.BoostTime seconds, not BoostMaxTime.
			if (!(QuestController.Instance.IsQuest() && QuestController.Instance.IsBoostMode())) {
				boostTime += Time.deltaTime;
				if (boostTime > PlayerData.Instance.BoostTime) {
					UnsetBoostMode ();
				}
			}
		}

		Vector3 targetMoveDir = Vector3.zero;

		// Touch steering is used when chosen, or as a fallback when no gyro is present.
		if (PlayerData.Instance.GetControlCached () == ControlType.Touch || !PlayerData.Instance.HasGyro ()) {
			if (Input.touches.Length > 0) {
				Touch tch = Input.GetTouch (0);	
				if (tch.phase == TouchPhase.Moved) {
					// Only a moving touch steers, at one tenth of its pixel delta; e.g. a 20-pixel
					// swipe gives 2.
					targetMoveDir.x += tch.deltaPosition.x / 10f;
				}
			}
		} else if (PlayerData.Instance.GetControlCached () == ControlType.Gyro) {
				
			// Rotation rates of 0.01 or less are treated as no input.
			if(Mathf.Abs(m_Gyro.rotationRate.y) > 0.01f){
				targetMoveDir.x = m_Gyro.rotationRate.y * 1.7f;

			}else{
				targetMoveDir.x = 0;
			}
		}
		
        // Forward speed is withheld while a blocker keeps ForwardCollision set, so the snake
        // stops.
        if (!isForwardCollision)
        {
            targetMoveDir.z = speed;
        }
			
		// A wall on the front side overrides player input and pushes the snake sideways at speed
		// 1.
		if(WallToRight){
			targetMoveDir.x = 1f;
		}else if(WallToLeft){
			targetMoveDir.x = -1f;
		}

		// The flags are cleared every frame, so a wall keeps pushing only while its trigger sets
		// them again.
		WallToRight = false;
		WallToLeft = false;

		// Input is scaled by sensitivity * 2 + 0.3, then clamped to plus or minus moveDirXMax;
		// e.g. sensitivity 0.5 turns 2 into 2.6.
		float mov_x = CountMoveDirX (targetMoveDir.x);
        if(mov_x >= 0)
        {
			mov_x = Mathf.Min(mov_x, moveDirXMax);
        }else
        {
			mov_x = Mathf.Max(mov_x, -moveDirXMax);
        }

        // GetForwardPoint must be overridden to return a transform, since the position is read
        // here every frame.
        float currentXPosition = forwardPoint.position.x;

		// Past a fall border, only movement back toward the track is kept.
		if (currentXPosition < leftFallBorder) {
			if(mov_x < 0)
			{
				mov_x = 0;
			}
		} else if(currentXPosition > rightFallBorder) {
			if(mov_x > 0)
			{
				mov_x = 0;
			}
		}
			
		Move(mov_x, 0, targetMoveDir.z);

		OnUpdate();

		Vector3 finishPosition = forwardPoint.position;

        recountMeters++;

        // Meters and stage progress are recomputed every 31 frames and speed every 61 frames.
        if (recountMeters > recountMetersFrame)
        {
            GameController.Instance.ResultMeters = CountMeters(finishPosition);
            recountMeters = 0;
        }

        

        recountSpeed++;
        if(recountSpeed > recountSpeedFrame)
        {
            recountSpeed = 0;
            GameController.Instance.RecountSpeed();
        }

		if (QuestController.Instance.IsQuest ()) {
			QuestController.Instance.QuestActionCountMeters (Time.deltaTime);
		}

		if (Menu<ForegroundPopupMenu>.Instance != null) {
			// The snake's normalized track position drives the map marker when the popup menu is
			// present.
			float relative_position = TrackBase.Instance.GetNormalizedMapPosition(finishPosition);

			Menu<ForegroundPopupMenu>.Instance.SetMapPoint(relative_position);
		}
	}

	public float speed = 1.5f;

    private float CountMoveDirX(float x)
	{
		return x * (PlayerData.Instance.ControlSensitivity * 2 + 0.3f);
	}

    public void ResetForwardCollision()
    {
        isForwardCollision = false;
        WallForefront = false;
        WallToRight = false;
        WallToLeft = false;
        RoadLeftBorder = false;
        RoadRightBorder = false;
    }

    public void SetContinuePosition()
    {
        // The x coordinate returns to the starting x, while height and distance stay where the
        // snake is now.
        continuePosition = startPosition;
        continuePosition.z = transform.position.z;
        continuePosition.y = transform.position.y;
    }

    public void RestorePosition()
    {
        transform.position = continuePosition;
    }

	public void Initialize()
	{
		// Must run before meters or the continue position are computed, since both use
		// startPosition.
		startPosition = transform.position;
		SetSpeed(speed);
	}

    public void Move(float x, float y, float z)
    {	
		Vector3 velocity = Vector3.zero;
		velocity.x = x;
		velocity.y = y;
		velocity.z = z;
		// Velocity is set directly each frame, overriding whatever the physics engine had.
		body3d.velocity = velocity;
    }

    public void UpdateCounterInHead()
    {
        int rounded = Mathf.RoundToInt(GameController.Instance.currentCircles);
        // The count is rounded and floored at zero for display.
        rounded = rounded > 0 ? rounded : 0;

        if (headCounter != null)
        {
            headCounter.text = previewMode ? string.Empty : rounded.ToString();
        }

		if (Menu<ForegroundPopupMenu>.Instance != null) {
			
			// The slider fills in proportion to DurationSlideMaxShowValue: 100 of 200 gives 0.5.
			// Lerp clamps its t, so 300 still gives 1.
			Menu<ForegroundPopupMenu>.Instance.SetPlayer1Slider(Mathf.Lerp(0, 1, rounded / (float)DurationSlideMaxShowValue), rounded);
		}
        
        if (QuestController.Instance.IsQuest())
        {
            QuestController.Instance.QuestActionInSnake();
        }
    }

    public void TakeBonus(Bonuce bon)
    {
        // OnTake runs before GetDescription is read, which BonuceMine relies on for its damage
        // text.
        bon.OnTake();
		bon.Hide ();
        UpdateCounterInHead();
        canvasAnim.Play("take_bonus");
        bonus_Lbl.text = LocaliseManager.Instance.GetTextForKey(bon.GetDescription());
    }

    public void CirclesUpdate()
    {
        // Game over happens only below zero; exactly zero circles continues.
        if (GameController.Instance.currentCircles < 0)
        {
            SetContinuePosition();
            GameController.Instance.GameOver ();
        }
    }

    private float CountMeters(Vector3 finishPosition)
	{
		GameController gameController = GameController.Instance; 
		if (gameController == null) {
			return 0;	
		}

		// Distance along z from startPosition, scaled by MetersCoefficient.
		float meters = Mathf.Abs((startPosition - finishPosition).z) * gameController.MetersCoefficient;

		if (IsStageCompleted (finishPosition)) {
			gameController.OnLevelCompleted ();
			return meters; 
		}

        // The circle counter is refreshed only when the level has not just been completed.
        gameController.UpdateCirclesCounter();
        
        return meters;
    }

	/// <summary>
	/// Walks the stages in order until the first one whose start z is still ahead. Each newly
	/// reached stage is marked as walked. The first newly reached stage at or past
	/// StageIndexClamped updates the level stage (outside quests) and ends the walk. It reports
	/// completion when that index equals StageCount or StageIndexClamped + 1. E.g. with
	/// StageIndexClamped 2 and stages 0 to 2 walked, reaching stage 3 reports completion.
	/// </summary>
	private bool IsStageCompleted(Vector3 finishPosition)
	{
		PlayerData pl = PlayerData.Instance;
		TrackBase tb = TrackBase.Instance;
		GameController gc = GameController.Instance;

		bool is_stage_completed = false;

		if (pl != null && tb != null && gc != null) {
			float distanced = Mathf.Abs (finishPosition.z - gc.InitialStartPosition.z);

			// The array needs at least StageLineCount entries.
			float[] lengths = gc.gameParameters.stagesStartZCoordinate;

			for (int i = 0; i < pl.StageLineCount; i++) {

				if (distanced < lengths [i]) {
					break;
				}

				if (!pl.IsStageSnakeWalked (i)) {

					pl.SetStageSnakeWalked (i, true);

					if (pl.StageIndexClamped <= i) {


						if (!QuestController.Instance.IsQuest ()) {
							int currentLevelStageIndex = pl.LevelStartStageIndex + i;
							pl.SetLevelStageIndex (currentLevelStageIndex);
						}

						if (i == pl.StageCount) {
							is_stage_completed = true;
							break;
						} else if (i != pl.StageIndexClamped + 1) {
							break;
						}

						is_stage_completed = true;
						break;
					}
				}
			}
		}

		return is_stage_completed;
	}


    public void SetDestroyerMultiplier()
    {
        // Destroying a BoostBlocker sets the destroyer multiplier to 200.
        GameController.Instance.multiplierDestroer = 200;

    }

    public void StartCirclesMultiplier(float difficulty)
    {
        // Circle pickups count double for 5 seconds; Update resets the multiplier once the timer
        // runs out.
        circleBonusShot = 5f;
        GameController.Instance.multiplierCircles = 2;
    }

	public virtual void SetSpeed(float speed)
	{
		this.speed = speed;
	}

	public void SetBoostMode(){
		// Calls during an active boost are ignored, so they neither restart the timer nor
		// overwrite the saved speed.
		if (!boostMode) {

			float nextBoostSpeed = GameController.Instance.gameParameters.snakeBoostSpeed;

			// The pre-boost speed is saved only when it is slower than the boost speed.
			if (speed < nextBoostSpeed) {
				speedBeforeBoost = speed;
			}

			SetSpeed (nextBoostSpeed);

			// Grows by one with each boost start, so callers can tell separate boosts apart.
			boostIndex++;
			boostMode = true;

			boostTime = 0;

            ResetForwardCollision();
		}
	}

	public void UnsetBoostMode(){
		boostMode = false;

		float nextMaxSpeed = GameController.Instance.gameParameters.snakeMaxSpeed;

		// The restored speed is capped at the current maximum snake speed.
		if (speedBeforeBoost > nextMaxSpeed) {
			speedBeforeBoost = nextMaxSpeed;
		}
		SetSpeed (speedBeforeBoost);
	
		boostTime = 0;
        ResetForwardCollision();

		GameController.Instance.CountTotalScore();
	}

	public bool BoostMode{
		get{
			return boostMode;
		}
	}

	public int BoostIndex{
		get{
			return boostIndex;
		}
	}

	public virtual void OnStart()
	{
	}

	public virtual void OnUpdate()
	{
	}

	public virtual Transform GetForwardPoint()
	{
		// Subclasses supply the transform Update uses for border checks and distance.
		return null;
	}

	public void setTargetSpeedInPercent(float percent){
		// Interpolates from start speed to max speed; with a start of 1.5 and a max of 3.5, 0.5
		// gives 2.5.
		targetSpeed = (GameController.Instance.gameParameters.snakeMaxSpeed - GameController.Instance.gameParameters.snakeStartSpeed) * percent + GameController.Instance.gameParameters.snakeStartSpeed;
	}
}
