// Part of the console host standing in for Unity's scene and prefab data: a level scene (all six levels share it).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class LevelScene
{
	const float RoadWidth = 2.5f;
	const float RoadLength = 3f;
	const float SceneWidth = 12f;
	const float SceneLength = 6f;
	// Long enough for the last stage line and a run past it.
	const float LevelLength = 2400f;
	// The bonuses' lane: the leftmost of the formations' five (cells 0.41 apart around the centre).
	const float BonusLane = -0.82f;

	public static void Build()
	{
		GameController gc = GameController.Instance;
		float finishZ = gc != null ? Last(gc.gameParameters.stagesStartZCoordinate) : GameAssets.StageLength * 8;

		var start = B.Obj("StartPosition");
		start.transform.position = new Vector3(0f, 0.1f, 0f);
		var finish = B.Obj("FinishPosition");
		finish.transform.position = new Vector3(0f, 0.1f, finishZ);

		var camera = StartScene.Camera("Main Camera");
		camera.transform.position = new Vector3(0f, 3f, -3.5f);
		camera.transform.rotation = Quaternion.Euler(35f, 0f, 0f);
		var background = Background(finishZ);
		var mapCamera = B.Add<Camera>(null, "MapCamera");
		mapCamera.transform.position = new Vector3(0f, 60f, finishZ / 2f);
		mapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		mapCamera.gameObject.AddComponent<MapCamera>().trackBackground = background;
		mapCamera.gameObject.AddComponent<CameraMyGausianBlur>().enabled = false;

		var light = B.Add<Light>(null, "Directional Light");
		light.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		var fog = camera.gameObject.AddComponent<StandardFog>();
		fog.fog = true;
		fog.fogMode = StandardFog.FogModes.Exponential;
		fog.fogDensity = 0.03f;

		var track = B.Add<Road2Track>(null, "Road2Track");
		track.gameDifficultySwitchingParameters = gc != null ? gc.gameParameters : null;
		track.gameCamera = camera;
		track.gameCameraTop = mapCamera;
		track.startPosition = start.transform;
		track.finishPosition = finish.transform;
		track.trackData = TrackData(track.gameObject, gc != null ? gc.gameSceneParameters : null);

		Trigger<RoadLeftBorder>("RoadLeftBorder", new Vector3(-RoadWidth / 2f, 0.1f, LevelLength / 2f), new Vector3(0.2f, 0.6f, LevelLength));
		Trigger<RoadRightBorder>("RoadRightBorder", new Vector3(RoadWidth / 2f, 0.1f, LevelLength / 2f), new Vector3(0.2f, 0.6f, LevelLength));
		// A snake whose head leaves the road falls; with no gravity here, planes beside the road catch it.
		Trigger<GameOverPlane>("GameOverPlane", new Vector3(0f, -1f, LevelLength / 2f), new Vector3(40f, 0.2f, LevelLength));
		for (int side = -1; side <= 1; side += 2)
			Trigger<GameOverPlane>("GameOverPlane", new Vector3(side * (RoadWidth / 2f + 5.2f), 0f, LevelLength / 2f), new Vector3(10f, 1f, LevelLength));

		if (gc != null)
			Bonuses(gc);

		var canvas = B.Obj("Canvas");
		var menus = B.Once("Menus", MenuPrefabs.All);
		B.Add<MenuManager>(canvas.transform, "MenuManager").menuPrefabs = menus;
		// The ends of the map strip that the run's marker moves along (the prefab's blank children stand at its centre).
		var map = menus.OfType<ForegroundPopupMenu>().First();
		map.mapStartPoint.localPosition = new Vector3(-400f, 0f, 0f);
		map.mapFinishPoint.localPosition = new Vector3(400f, 0f, 0f);
		// Its own canvas at the root, as in the "Start" scene; a bar kept from an earlier scene makes this one destroy itself.
		StartScene.StatusBar(null);
		Extras.Level();
	}

	/// <summary>
	/// The bonuses a level designer puts on the road (no formation places them): a few metres past each
	/// stage's start, where a run begins, a ring, a carrot, a second ring (worth double after the carrot)
	/// and a mine, in the left lane, for a player who steers there.
	/// </summary>
	static void Bonuses(GameController gc)
	{
		var ring = B.Once("Ring", () => Bonus<Ring>("Ring"));
		var carrot = B.Once("Carrot", () => Bonus<BonuceCarrot>("Carrot"));
		var mine = B.Once("Mine", () => Bonus<BonuceMine>("Mine"));
		for (int stage = 0; stage < gc.gameParameters.stagesStartZCoordinate.Length - 1; stage++)
		{
			float z = gc.GetStageStartZ(stage);
			foreach (var (bonus, dz) in new[] { (ring, 3f), (carrot, 5f), (ring, 7f), (mine, 9f) })
				Object.Instantiate(bonus, new Vector3(BonusLane, 0.041f, z + dz), Quaternion.identity);
		}
	}

	static GameObject Bonus<T>(string name) where T : Bonuce
	{
		var bonus = B.Prefab<T>(name).gameObject;
		Collider(bonus, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		GameAssets.Model(B.Obj("Model", bonus.transform), Vector3.zero);
		return bonus;
	}

	static float Last(float[] values)
	{
		return values.Length > 0 ? values[values.Length - 1] : 0f;
	}

	static Road2TrackData TrackData(GameObject go, GameSceneParameters sceneParameters)
	{
		var data = go.AddComponent<Road2TrackData>();
		data.TrackNumber = 5;
		data.BackgroundNumber = 5;
		data.BackgroundInterchange = true;
		data.roadMain = B.Once("RoadMain", () => Piece<RoadMain>(B.Prefab("RoadMain"), RoadWidth, RoadLength).gameObject);
		data.scene1Prefab = B.Once("Scene1", () => Piece<Scene1>(B.Prefab("Scene1"), SceneWidth, SceneLength).gameObject);
		data.scene2Prefab = B.Once("Scene2", () => Piece<Scene2>(B.Prefab("Scene2"), SceneWidth, SceneLength).gameObject);
		data.scene3Prefab = B.Once("Scene3", () => Piece<Scene3>(B.Prefab("Scene3"), SceneWidth, SceneLength).gameObject);
		data.tracks = new List<Track> { Piece<RoadMain>(B.Obj("RoadMain"), RoadWidth, RoadLength) };
		data.backgrounds = new List<Track> { Piece<Scene1>(B.Obj("Scene1"), SceneWidth, SceneLength) };
		data.emptyForamtion = B.Once("EmptyFormation", () => B.Prefab<Formation>("EmptyFormation"));
		data.randomFormation = B.Once("Formation5x5", () => FormationPrefab(sceneParameters));
		return data;
	}

	/// <summary>A road or scenery piece, sized through blockSizeDeltas (the art has no renderer on the root).</summary>
	static T Piece<T>(GameObject go, float width, float length) where T : Track
	{
		var piece = go.AddComponent<T>();
		piece.blockSizeDeltas = new Vector2(width, length);
		if (typeof(T) == typeof(RoadMain))
			GameAssets.Model(B.Obj("Road", go.transform), Vector3.zero);
		else
			for (int side = -1; side <= 1; side += 2)
				GameAssets.Model(B.Obj(side < 0 ? "HillLeft" : "HillRight", go.transform), new Vector3(side * (RoadWidth + 2f), 0f, 0f));
		return piece;
	}

	/// <summary>Scenery along the level that TrackBackgroundActivating splits into sectors.</summary>
	static TrackBackgroundActivating Background(float length)
	{
		var background = B.Add<TrackBackgroundActivating>(null, "TrackBackground");
		for (float z = 0f; z <= length; z += 20f)
			GameAssets.Model(B.Obj("Tree", background.transform), new Vector3((z % 40f == 0f ? -1 : 1) * (RoadWidth + 1f), 0f, z));
		return background;
	}

	static Formation5x5 FormationPrefab(GameSceneParameters sceneParameters)
	{
		var formation = B.Prefab<Formation5x5>("Formation5x5");
		var pool = formation.gameObject.AddComponent<FormationElementsPool>();
		formation.elementsPool = pool;
		pool.gameSceneParameters = sceneParameters;
		var particle = B.Prefab("BlockDestroyParticle");
		particle.AddComponent<AudioSource>();
		pool.block2dPrefab = Block<Blocker>("Block", particle, new Color(0.55f, 0.85f, 0.35f), new Color(0.85f, 0.2f, 0.25f));
		pool.block2dBoostPrefab = Block<BoostBlocker>("BoostBlock", particle, new Color(1f, 0.9f, 0.4f), new Color(1f, 0.6f, 0.1f));
		pool.fencePrefab = Wall<Fence>("Fence", 0.41f).gameObject;
		pool.fenceSmallPrefab = Wall<FenceSmall>("FenceSmall", 0.2f).gameObject;
		pool.numbersPrefabs = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			var number = B.Prefab<BonuceNumber>("Number" + i);
			number.bonusToScore = i;
			Collider(number.gameObject, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
			GameAssets.Model(B.Obj("Circle", number.transform), Vector3.zero);
			pool.numbersPrefabs[i] = number.gameObject;
		}
		var stage = B.Prefab<StageCanvas>("StageCanvas");
		stage.stageText = B.Add<Text>(stage.transform, "stageText");
		pool.stageCanvasPrefab = stage.gameObject;
		pool.borderPrefab = GameAssets.Model(B.Prefab("Border"), Vector3.zero);
		pool.borderPrefab.AddComponent<Border>();
		pool.levelFinishLine = GameAssets.Model(B.Prefab("LevelFinishLine"), Vector3.zero);
		return formation;
	}

	/// <summary>
	/// A block as Blocker reads it: child 0 holds the numbered mesh (two quads for each of four faces),
	/// its child 0 the second mesh. The collider is in local units; the pool scales blocks by 0.2.
	/// </summary>
	static GameObject Block<T>(string name, GameObject particle, Color low, Color high) where T : Blocker
	{
		var block = B.Prefab<T>(name);
		Collider(block.gameObject, Vector3.zero, new Vector3(2f, 2f, 2f));
		var cube = GameAssets.Model(B.Obj("Cube", block.transform), Vector3.zero, 8);
		GameAssets.Model(B.Obj("Top", cube.transform), Vector3.zero);
		block.particleOnDestroy = particle;
		block.gradients = new Gradient[PlayerData.ThemesCount];
		for (int i = 0; i < block.gradients.Length; i++)
		{
			// Each blocker theme tints the same light-to-dark range a little differently.
			float tint = i / (float)block.gradients.Length;
			var gradient = new Gradient();
			gradient.SetKeys(
				new[] { new GradientColorKey(Color.Lerp(low, Color.white, tint * 0.5f), 0f), new GradientColorKey(Color.Lerp(high, Color.black, tint * 0.5f), 1f) },
				new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
			block.gradients[i] = gradient;
		}
		return block.gameObject;
	}

	/// <summary>A wall along the road with its renderer and the front trigger that pushes the snake aside.</summary>
	static T Wall<T>(string name, float length) where T : Component
	{
		var wall = B.Prefab<T>(name);
		var body = GameAssets.Model(B.Obj("Wall", wall.transform), Vector3.zero);
		body.transform.localScale = new Vector3(0.06f, 0.3f, length);
		var forefront = B.Obj("Forefront", wall.transform);
		Collider(forefront, Vector3.zero, new Vector3(0.1f, 0.4f, length));
		var trigger = forefront.AddComponent<WallForefront>();
		if (wall is Fence fence)
		{
			fence.forefront = trigger;
			fence.mainRenderer = body.GetComponent<MeshRenderer>();
		}
		else if (wall is FenceSmall small)
		{
			small.forefront = trigger;
			small.mainRenderer = body.GetComponent<MeshRenderer>();
		}
		return wall;
	}

	static void Trigger<T>(string name, Vector3 position, Vector3 size) where T : Component
	{
		var go = B.Add<T>(null, name).gameObject;
		go.transform.position = position;
		Collider(go, Vector3.zero, size);
	}

	static BoxCollider Collider(GameObject go, Vector3 center, Vector3 size)
	{
		var collider = go.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.center = center;
		collider.size = size;
		return collider;
	}
}
