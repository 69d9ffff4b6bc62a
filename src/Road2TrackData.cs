/*
 * Lays out the starting road and scenery for Road2Track and owns the object pools that pieces are
 * taken from and returned to. Build creates the pools, then chains pieces from the first element
 * of tracks and backgrounds. It places them end to end and gives each track a formation from the
 * track's pool. Both lists must already hold their first element.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road2TrackData : MonoBehaviour
{
	/// <summary>
	/// Total road pieces after FormRoad, counting the first element already in tracks.
	/// </summary>
	[Range(3, 20)]
	public int TrackNumber = 5;
	public List<Track> tracks;
	public Formation emptyForamtion;
	public RandomFormation randomFormation;
	public GameObject roadMain;

	public bool BackgroundInterchange = true;
	[Range(3, 20)]
	public int BackgroundNumber = 5;
	public List<Track> backgrounds;
	public GameObject scene1Prefab;
	public GameObject scene2Prefab;
	public GameObject scene3Prefab;

	/// <summary>
	/// Built in Build. The scene pools exist only when BackgroundInterchange is set, so GetScene
	/// calls need that flag.
	/// </summary>
	ElementsPool<RoadMain> roadMainPool;
	ElementsPool<Scene1> scene1Pool;
	ElementsPool<Scene2> scene2Pool;
	ElementsPool<Scene3> scene3Pool;

	void Awake()
	{
	}

	public void Build(Road2Track track)
	{
        // The pools must exist before FormRoad, because GetNextTrack takes its pieces from them.
        roadMainPool = new ElementsPool<RoadMain>(roadMain);
        if (BackgroundInterchange)
        {
            scene1Pool = new ElementsPool<Scene1>(scene1Prefab);
            scene2Pool = new ElementsPool<Scene2>(scene2Prefab);
            scene3Pool = new ElementsPool<Scene3>(scene3Prefab);
        }

        FormRoad(track);
        if (BackgroundInterchange)
        {
            FormBackground(track);
        }
    }

	// road
	void FormRoad(Road2Track track)
	{
		// The empty formation goes in first, at index 0, followed by TrackNumber + 2 random ones.
		// Once each of TrackNumber tracks takes one, three stay spare for ContinueTrack.
		Formation emptyFormation = Instantiate(emptyForamtion);
		track.FormationPool.Add(emptyFormation);
		for (int i = 0; i < TrackNumber + 2; i++)
		{
			RandomFormation randomFormation = Instantiate(this.randomFormation);
			track.FormationPool.Add(randomFormation);
		}

		// formation tracks
		RoadElementVariants lastVariant = tracks[0].GetRoadElementVariant();
		// Each new piece is chosen from the variant of the one before it, starting from the first
		// element's variant.
		for (int i = 1; i < TrackNumber; i++)
		{
			Track nextTrack = track.GetNextTrack(lastVariant);
			tracks.Add(nextTrack);
			lastVariant = nextTrack.GetRoadElementVariant();
		}

		bool first = true;

		Vector3 position = tracks[0].transform.position;
		// Outside quests the road, and the scenery with it, starts at the saved stage's start z so
		// a later stage resumes in place.
		if (!QuestController.Instance.IsQuest())
		{
			GameController gameController = GameController.Instance;
			if (gameController != null)
			{
				int stageCurr = PlayerData.Instance.GetLevelStageIndex();
				if (stageCurr > 0)
				{
					// Backgrounds shift by the same offset as the first track, so the scenery
					// keeps its place relative to the road.
					position.z = gameController.GetStageStartZ(stageCurr);
					if (BackgroundInterchange)
						backgrounds[0].transform.position += Vector3.forward * (position.z - tracks[0].transform.position.z);
					tracks[0].transform.position = position;
				}
			}
		}

		// reorder
		position.z -= tracks[0].BlockHeight / 2;
		// Places each piece's center half its height after the previous piece's end. Example:
		// first center 0 with height 20, then height 10: start at −10, giving centers 0 and 15.
		float prevBlockHeight = 0f;
		foreach (var tr in tracks)
		{
			position.z += prevBlockHeight + tr.BlockHeight / 2;
			tr.transform.position = position;
			prevBlockHeight = tr.BlockHeight / 2;
			// Only the first track takes the empty formation; every later one takes a random one.
			tr.Formation = track.GetRandomPoolFormation(first);
			first = false;
		}
	}

	// background
	void FormBackground(Road2Track track)
	{
		// formation backgrounds
		RoadElementVariants lastVariant = backgrounds[0].GetRoadElementVariant();
		for (int i = 1; i < BackgroundNumber; i++)
		{
			Track nextTrack = track.GetNextTrack(lastVariant);
			backgrounds.Add(nextTrack);
			lastVariant = nextTrack.GetRoadElementVariant();
		}

		// reorder
		Vector3 position = backgrounds[0].transform.position;
		// Same end-to-end layout as the road, starting from the first background's current
		// position.
		position.z -= backgrounds[0].BlockHeight / 2;
		float prevBlockHeight = 0f;
		foreach (var bkg in backgrounds)
		{
			position.z += prevBlockHeight + bkg.BlockHeight / 2;
			bkg.transform.position = position;
			prevBlockHeight = bkg.BlockHeight / 2;
		}
	}

	// pool
	public RoadMain GetRoadMain()
	{
		return roadMainPool.GetElement();
	}

	public void ReturnRoadMain(RoadMain element)
	{
		roadMainPool.ReturnElement(element);
	}

	// scene1
	public Scene1 GetScene1()
	{
		// Valid only after Build has run with BackgroundInterchange set.
		return scene1Pool.GetElement();
	}

	public void ReturnScene1(Scene1 element)
	{
		scene1Pool.ReturnElement(element);
	}

	// scene2
	public Scene2 GetScene2()
	{
		return scene2Pool.GetElement();
	}

	public void ReturnScene2(Scene2 element)
	{
		scene2Pool.ReturnElement(element);
	}

	// scene3
	public Scene3 GetScene3()
	{
		return scene3Pool.GetElement();
	}

	public void ReturnScene3(Scene3 element)
	{
		scene3Pool.ReturnElement(element);
	}
}
