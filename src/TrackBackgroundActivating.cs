/*
 * Sorts every child mesh object by z into sectors of equal length and keeps the sectors around the
 * snake switched on. Start sets this up outside a game, hiding nothing and adding marker cubes.
 * Init sets it up during a game and hides all objects first. FixedUpdate acts only after setup and
 * while a snake exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// split background objects to Sectors
/// activate current sector and the next
/// </summary>
public class TrackBackgroundActivating : MonoBehaviour
{
	[Range(1, 100)]
	public int SectorsCount = 12;
	[Range(1, 50)]
	public int ActiveSectorsCount = 3;

	List<GameObject> backgroundObjects;
	Dictionary<int, List<GameObject>> sectorsGameObject;
	float backgroundZStart;
	float backgroundZFinish;
	float backgroundSectorZLength;
	bool init;

	void Start()
	{
		if (!IsInGame())
		{
			InitSectors(false);
		}
	}

	public void Init()
	{
		if (IsInGame())
		{
			InitSectors(true);
		}
	}

	void InitSectors(bool deactivate)
	{
		// create basic structures
		if (SectorsCount <= 0)
		{
			SectorsCount = 1;
		}
		backgroundObjects = new List<GameObject>();
		sectorsGameObject = new Dictionary<int, List<GameObject>>();
		for (int i = 0; i < SectorsCount; i++)
		{
			sectorsGameObject[i] = new List<GameObject>();
		}

		// all background objects
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		if (meshRenderers != null)
		{
			for (int i = 0; i < meshRenderers.Length; i++)
			{
				backgroundObjects.Add(meshRenderers[i].gameObject);
			}
		}
		// Sorting puts the smallest and largest z at the ends. At least one child mesh is
		// required, since index 0 is read next.
		backgroundObjects.Sort(CompareGameObjectsZ);

		// find coordinates
		float delta = 0.1f;
		// The 0.1 margin keeps the farthest object's index below SectorsCount. Example: z from 0
		// to 99.8 with 12 sectors gives −0.1 to 99.9, a length of 8.33, and an object at 50 lands
		// in sector 6.
		backgroundZStart = backgroundObjects[0].transform.position.z - delta;
		backgroundZFinish = backgroundObjects[backgroundObjects.Count - 1].transform.position.z + delta;
		backgroundSectorZLength = Mathf.Abs(backgroundZFinish - backgroundZStart) / SectorsCount;

		// initialize Sectors
		foreach (var go in backgroundObjects)
		{
			int index = (int)(Mathf.Abs(go.transform.position.z - backgroundZStart) / backgroundSectorZLength);
			sectorsGameObject[index].Add(go);
			if (deactivate)
			{
				go.SetActive(false);
			}
		}

		// activate first sectors
		for (int i = 0; i < ActiveSectorsCount; i++)
		{
			ActivateSector(i);
		}

		init = true;

		// test
		if (!deactivate)
		{
			// Marker cubes below the scene at each sector start, created only in the setup outside
			// a game.
			GameObject sectorsRoot = new GameObject("Sectors");
			for (int i = 0; i < SectorsCount; i++)
			{
				GameObject marker = GameObject.CreatePrimitive(PrimitiveType.Cube);
				marker.name = "Start of Sector " + i;
				marker.transform.position = new Vector3(0, -5.5f, backgroundZStart + i * backgroundSectorZLength);
				marker.transform.localScale = new Vector3(5, 5, 5);
				marker.transform.SetParent(sectorsRoot.transform);
			}
		}
	}

	void FixedUpdate()
	{
		if (!init)
		{
			return;
		}
		if (!IsInGame())
		{
			return;
		}

		// Sector under the snake. Once the snake is outside the range, nothing changes.
		int index = (int)(Mathf.Abs(GameController.Instance.snakeInGame.transform.position.z - backgroundZStart) / backgroundSectorZLength);
		if (!IsInSectorIndex(index))
		{
			return;
		}

		// The sector just behind the snake stays on. Example: in sector 5 with 3 active, sectors 2
		// and 3 go off and 5, 6 and 7 come on.
		DeactivateSector(index - 2);
		DeactivateSector(index - 3);

		for (int i = 0; i < ActiveSectorsCount; i++)
		{
			ActivateSector(index + i);
		}
	}

	void ActivateSector(int index)
	{
		if (!IsInSectorIndex(index))
		{
			return;
		}
		var goList = sectorsGameObject[index];
		if (goList.Count <= 0)
		{
			return;
		}
		// The first object's state stands for the whole sector, so the list is toggled only when
		// that object differs.
		if (!goList[0].activeSelf)
		{
			foreach (var go in goList)
			{
				go.SetActive(true);
			}
		}
	}

	void DeactivateSector(int index)
	{
		if (!IsInSectorIndex(index))
		{
			return;
		}
		var goList = sectorsGameObject[index];
		if (goList.Count <= 0)
		{
			return;
		}
		if (goList[0].activeSelf)
		{
			foreach (var go in goList)
			{
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// In game means a controller exists and it has a snake.
	/// </summary>
	bool IsInGame()
	{
		if (GameController.Instance == null)
		{
			return false;
		}
		if (GameController.Instance.snakeInGame == null)
		{
			return false;
		}
		return true;
	}

	bool IsInSectorIndex(int index)
	{
		if (index < 0 || index >= SectorsCount)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Orders by ascending z.
	/// </summary>
	int CompareGameObjectsZ(GameObject go1, GameObject go2)
	{
		Vector3 position1 = go1.transform.position;
		Vector3 position2 = go2.transform.position;

		if (position1.z < position2.z)
		{
			return -1;
		}
		else if (position1.z > position2.z)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
}
