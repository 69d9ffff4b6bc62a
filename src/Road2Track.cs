/*
 * Keeps an endless road in front of the snake. Start has Road2TrackData lay out the tracks, the
 * optional scenery and the formation pool. Each Update moves the rearmost track, and the rearmost
 * background, to the front once the snake has passed it. It then activates the formations that are
 * near the snake, nearest first, and in quests it changes their numbers now and then. The rest of
 * the class switches between two cameras and their blur components and maps positions onto the
 * start–finish span.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road2Track : TrackBase
{
    /// <summary>
    /// Added to the first track's block height to get how far the snake must pass that track's
    /// center before the track is moved ahead; with height 20 the default −0.8 moves it once the
    /// snake is 19.2 past.
    /// </summary>
    public float alternationDelta = -0.8f;
    public Road2TrackData trackData;
    /// <summary>
    /// A formation is activated only while the snake is closer than this along z to its track's
    /// center.
    /// </summary>
    public float formationActivateDistance = 14f;
    public float alternationBackgroundDelta = -0.8f;
    public Camera gameCamera;
    public Camera gameCameraTop;

    public Transform startPosition;
    public Transform finishPosition;

    /// <summary>
    /// Both are fetched lazily by InitBlurObject and stay null until BlurIn or BlurOut first runs.
    /// </summary>
    CameraMyGausianBlur blurGameCamera;
    CameraMyGausianBlur blurGameCameraTop;

    /// <summary>
    /// Formations not attached to any track: filled by Road2TrackData.FormRoad, taken by
    /// GetRandomPoolFormation and given back by ContinueTrack.
    /// </summary>
    List<Formation> formationPool;
    Transform snakeTransform;
    Snake snake;
    /// <summary>
    /// Time since the last quest number change.
    /// </summary>
    float changeNumbersSeconds;

    public List<Formation> FormationPool
    {
        get
        {
            return formationPool;
        }
    }

    protected override void Start()
    {
        formationPool = new List<Formation>();
        // Build fills the formation pool through FormationPool, so the list must exist before this
        // call.
        trackData.Build(this);
    }

    protected override void Update()
    {
        GameController gameController = GameController.Instance;
        if (gameController == null)
        {
            return;
        }
        // While the snake is falling, the road freezes: no recycling, no activation, no number
        // changes.
        if (gameController.SnakeFallMode)
        {
            return;
        }

        List<Track> tracks = trackData.tracks;
        List<Track> backgrounds = trackData.backgrounds;

        // The snake is looked up and cached on the first frame it exists; until then Update does
        // nothing further.
        if (snakeTransform == null)
        {
            snake = gameController.snakeInGame;
            if (snake == null)
            {
                return;
            }
            snakeTransform = snake.transform;
        }

        // Example: the first track has its center at 100 and height 20, so it is moved once the
        // snake's z passes 119.2. At most one track is moved per frame.
        Track track = tracks[0];
        if (snakeTransform.position.z - track.transform.position.z > track.BlockHeight + alternationDelta)
        {
            ContinueTrack();
        }

        // The backgrounds list is filled and recycled only when BackgroundInterchange is set.
        if (trackData.BackgroundInterchange && snakeTransform.position.z - backgrounds[0].transform.position.z > backgrounds[0].BlockHeight + alternationBackgroundDelta)
        {
            ContinueBackground();
        }

        // Tracks are checked from the rear, and the loop stops at the first one out of range, so
        // tracks after it are not checked this frame.
        for (int i = 0; i < tracks.Count; i++)
        {
            Track tr = tracks[i];
            // The first track gets ToRandom. Each later track gets a type worked out from the
            // formation types of the one or two tracks before it.
            FormationTypesTo type = FormationTypesTo.ToRandom;
            if (i >= 2)
            {
                FormationTypes prevFormationType = tracks[i - 2].Formation.FormationType;
                FormationTypes currFormationType = tracks[i - 1].Formation.FormationType;
                type = Formation.ChooseNextFormationTypeTo(prevFormationType, currFormationType);
            }
            else if (i >= 1)
            {
                type = Formation.ChooseNextFormationTypeTo(tracks[i - 1].Formation.FormationType);
            }

            if (Mathf.Abs(snakeTransform.position.z - tr.transform.position.z) < formationActivateDistance)
            {
                // Formations flagged by ClearFormationsNearSnake stay inactive until ContinueTrack
                // recycles them and clears the flag.
                if (!tr.Formation.IsActivated() && !tr.Formation.DontActivateBeforeReturning)
                {
                    tr.Formation.FormationTypeTo = type;
                    tr.Formation.Activate();
                }
            }
            else
            {
                break;
            }
        }

        // In quests with changing numbers, every track's formation changes its numbers once per
        // period; the timer resets to zero, so any overshoot is dropped.
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsChangingNumbers())
        {
            changeNumbersSeconds += Time.deltaTime;
            if (changeNumbersSeconds > QuestController.Instance.QuestChangingNumbersPeriod())
            {
                changeNumbersSeconds = 0f;
                for (int i = 0; i < tracks.Count; i++)
                {
                    Track tr = tracks[i];
                    tr.Formation.ChangeNumbers();
                }
            }
        }
    }

    /// <summary>
    /// Moves the rearmost track to the front: the new piece starts where the last one ends.
    /// Example: last center 200 with height 20 and next height 10 gives a new center of 210 + 5 =
    /// 215. The rearmost track then goes back to its pool.
    /// </summary>
    void ContinueTrack()
    {
        List<Track> tracks = trackData.tracks;

        int lastI = tracks.Count - 1;
        Track lastTrack = tracks[lastI];
        Vector3 lastPosition = lastTrack.transform.position;
        lastPosition.z += lastTrack.BlockHeight / 2;

        RoadElementVariants lastVariant = lastTrack.GetRoadElementVariant();
        Track nextTrack = GetNextTrack(lastVariant);
        lastPosition.z += nextTrack.BlockHeight / 2;      

        nextTrack.transform.position = lastPosition;
        // Taken before the outgoing formation is returned, so the pool must already hold at least
        // one formation here.
        nextTrack.Formation = GetRandomPoolFormation();

        // Empty formations do not go back into the pool. Returned formations have their skip flag
        // cleared so they can activate on their next track.
        Formation formation = tracks[0].Formation;
        if (formation != null)
        {
            if (!formation.IsEmpty())
            {
                formation.DontActivateBeforeReturning = false;
                formationPool.Add(formation);
            }
            formation.Deactivate();
        }
        ReturnTrackToPool(tracks[0]);
        tracks.RemoveAt(0);
        tracks.Add(nextTrack);
    }

    /// <summary>
    /// Same end-to-end placement as ContinueTrack, with no formations involved.
    /// </summary>
    void ContinueBackground()
    {
        List<Track> backgrounds = trackData.backgrounds;

        int lastI = backgrounds.Count - 1;
        Track lastTrack = backgrounds[lastI];
        Vector3 lastPosition = lastTrack.transform.position;
        lastPosition.z += lastTrack.BlockHeight / 2;

        RoadElementVariants lastVariant = lastTrack.GetRoadElementVariant();
        Track nextTrack = GetNextTrack(lastVariant);
        lastPosition.z += nextTrack.BlockHeight / 2;

        nextTrack.transform.position = lastPosition;

        ReturnTrackToPool(backgrounds[0]);
        backgrounds.RemoveAt(0);
        backgrounds.Add(nextTrack);
    }

    /// <summary>
    /// Looks for tracks whose center lies within half the block height plus 20% of the position;
    /// with height 20 that is 12. On such a track, and on the next two, any active formation is
    /// cleared: fully on the track and the one after it, half on the second one after. Each cleared
    /// formation is flagged to stay off until it is recycled.
    /// </summary>
    public override void ClearFormationsNearSnake(Vector3 position)
    {
        List<Track> tracks = trackData.tracks;
        for (int i = 0; i < tracks.Count; i++)
        {
            Track track = tracks[i];

            float distance = Mathf.Abs(position.z - track.transform.position.z);
            float threshold = track.BlockHeight / 2;
            threshold += threshold * 0.2f;
            if (distance <= threshold)
            {
                if (track.Formation.IsActivated())
                {
                    track.Formation.DeactivateBlocks();
                    track.Formation.DontActivateBeforeReturning = true;
                }
                for (int j = 1; j <= 2; j++)
                {
                    int nextTrackI = i + j;
                    if (nextTrackI < tracks.Count)
                    {
                        Track nextTrack = tracks[nextTrackI];
                        if (nextTrack.Formation.IsActivated())
                        {
                            if (j == 1)
                            {
                                nextTrack.Formation.DeactivateBlocks();
                            }
                            else
                            {
                                nextTrack.Formation.DeactivateHalfBlocks();
                            }
                            nextTrack.Formation.DontActivateBeforeReturning = true;
                        }
                    }
                }
            }
        }
    }

    public Formation GetRandomPoolFormation()
    {
        return GetRandomPoolFormation(false);
    }

    /// <summary>
    /// Index 0 is the empty formation only while FormRoad first fills the pool, because it is added
    /// first. That is why only the first track gets it. The chosen formation is removed from the
    /// pool.
    /// </summary>
    public Formation GetRandomPoolFormation(bool emptyFormation)
    {
        int formationI = 0;
        if (!emptyFormation)
        {
            formationI = Random.Range(0, formationPool.Count);
        }
        Formation formation = formationPool[formationI];
        formationPool.RemoveAt(formationI);
        return formation;
    }

    /// <summary>
    /// A road piece is always followed by another road piece. A scene is followed by one of the
    /// other two scenes, each with even odds. Any other variant throws.
    /// </summary>
    public Track GetNextTrack(RoadElementVariants previous)
    {
        Track track = null;
        switch (previous)
        {
            case RoadElementVariants.RoadMain:
                {
                    track = trackData.GetRoadMain();
                    break;
                }
            case RoadElementVariants.Scene1:
            case RoadElementVariants.Scene2:
            case RoadElementVariants.Scene3:
                {
                    track = GetNextScene(previous);
                    break;
                }
            default:
                throw new System.NotSupportedException("Investigate case in GetNextTrack");
        }
        return track;
    }

    /// <summary>
    /// The cast relies on each subclass reporting its own variant. A mismatch would hand null to
    /// the pool.
    /// </summary>
    void ReturnTrackToPool(Track track)
    {
        switch (track.GetRoadElementVariant())
        {
            case RoadElementVariants.RoadMain:
                {
                    trackData.ReturnRoadMain(track as RoadMain);
                    break;
                }
            case RoadElementVariants.Scene1:
                {
                    trackData.ReturnScene1(track as Scene1);
                    break;
                }
            case RoadElementVariants.Scene2:
                {
                    trackData.ReturnScene2(track as Scene2);
                    break;
                }
            case RoadElementVariants.Scene3:
                {
                    trackData.ReturnScene3(track as Scene3);
                    break;
                }
            default:
                throw new System.NotSupportedException("Investigate case in ReturnTrackToPool");
        }
    }

    Track GetNextScene(RoadElementVariants previous)
    {
        Track track = null;
        // Random.Range with ints excludes the maximum, so rnd is 1 to 100 and rnd <= 50 is a 50%
        // split.
        int rnd = Random.Range(1, 101);
        switch (previous)
        {
            case RoadElementVariants.Scene1:
                {
                    if (rnd <= 50)
                    {
                        track = trackData.GetScene2();
                    }
                    else
                    {
                        track = trackData.GetScene3();
                    }
                    break;
                }
            case RoadElementVariants.Scene2:
                {
                    if (rnd <= 50)
                    {
                        track = trackData.GetScene1();
                    }
                    else
                    {
                        track = trackData.GetScene3();
                    }
                    break;
                }
            case RoadElementVariants.Scene3:
                {
                    if (rnd <= 50)
                    {
                        track = trackData.GetScene1();
                    }
                    else
                    {
                        track = trackData.GetScene2();
                    }
                    break;
                }
            default:
                throw new System.NotSupportedException("Investigate case in GetNextScene");
        }
        return track;
    }

    /// <summary>
    /// Switches to the other camera and copies the blur enabled state from the camera being left.
    /// If the blur components have not been fetched yet, only the cameras switch.
    /// </summary>
    public override void SwitchCamera()
    {
        if (gameCamera.gameObject.activeSelf)
        {
            gameCamera.gameObject.SetActive(false);
            gameCameraTop.gameObject.SetActive(true);

            if (blurGameCamera == null || blurGameCameraTop == null)
            {
                return;
            }
            blurGameCameraTop.enabled = blurGameCamera.enabled;
        }
        else
        {
            gameCamera.gameObject.SetActive(true);
            gameCameraTop.gameObject.SetActive(false);

            if (blurGameCamera == null || blurGameCameraTop == null)
            {
                return;
            }
            blurGameCamera.enabled = blurGameCameraTop.enabled;
        }
    }

    /// <summary>
    /// Uses absolute distances, so start 0, finish 1000 and point 250 give 0.25. A point behind the
    /// start also gives a positive value, and a point past the finish gives more than 1.
    /// </summary>
    public override float GetNormalizedMapPosition(Vector3 point)
    {
        float startZ = startPosition.position.z;
        float finishZ = finishPosition.position.z;
        return Mathf.Abs(point.z - startZ) / Mathf.Abs(finishZ - startZ);
    }


    /// <summary>
    /// Fetches each blur component once. It stops early when a camera is unassigned, which leaves
    /// the later one null.
    /// </summary>
    void InitBlurObject()
    {
        if (gameCamera == null)
        {
            return;
        }
        if (blurGameCamera == null)
        {
            blurGameCamera = gameCamera.GetComponent<CameraMyGausianBlur>();
        }

        if (gameCameraTop == null)
        {
            return;
        }
        if (blurGameCameraTop == null)
        {
            blurGameCameraTop = gameCameraTop.GetComponent<CameraMyGausianBlur>();
        }
    }

    /// <summary>
    /// Turns on blur with default parameters for whichever game camera is active. Nothing happens
    /// unless both components were found.
    /// </summary>
    public override void BlurIn()
    {
        InitBlurObject();

        if (blurGameCamera == null || blurGameCameraTop == null)
        {
            return;
        }

        if (gameCamera.gameObject.activeSelf)
        {
            blurGameCamera.CustomParams = false;
            blurGameCamera.enabled = true;
        }
        else
        {
            blurGameCameraTop.CustomParams = false;
            blurGameCameraTop.enabled = true;
        }
    }

    /// <summary>
    /// Turns off blur on the active camera only. The inactive camera keeps its state until
    /// SwitchCamera copies it over.
    /// </summary>
    public override void BlurOut()
    {
        InitBlurObject();

        if (blurGameCamera == null || blurGameCameraTop == null)
        {
            return;
        }
        if (gameCamera.gameObject.activeSelf)
        {
            blurGameCamera.enabled = false;
            blurGameCamera.CustomParams = false;
        }
        else
        {
            blurGameCameraTop.enabled = false;
            blurGameCameraTop.CustomParams = false;
        }
    }

    /// <summary>
    /// Deactivates and then reactivates every track's formation. This skips the distance and
    /// skip-flag checks that Update uses.
    /// </summary>
    public override void ReinitializeFormations()
    {
        List<Track> tracks = trackData.tracks;
        for (int i = 0; i < tracks.Count; i++)
        {
            Track tr = tracks[i];
            tr.Formation.Deactivate();
            tr.Formation.Activate();
        }
    }

    /// <summary>
    /// When a controller exists, the last stage's start z from the game parameters is used; the
    /// finishPosition marker is used only without a controller.
    /// </summary>
    public override float GetFinishPosition()
    {
        GameController gameController = GameController.Instance;
        if (gameController != null)
        {
            float[] startPositions = gameController.gameParameters.stagesStartZCoordinate;
            return startPositions[startPositions.Length - 1];
        }
        return finishPosition.position.z;
    }
}
