// Part of the console host standing in for Unity's asset and prefab data: GameController's assets, snakes and prefabs.
using UnityEngine;
using UnityEngine.UI;

public static class GameAssets
{
	public static readonly string[] LevelNames = { "Forest", "Frost", "Maya", "Mushrooms", "China", "WildWest" };
	public const int SnakesCount = 6;
	public const float StageLength = 120f;

	public static void Setup(GameController gc)
	{
		gc.gameParameters = Parameters();
		gc.gameSceneParameters = Build.Asset<GameSceneParameters>();
		gc.backFacesBasic = Material(new Texture2D(2048, 2048));
		gc.mirrorPrefab = Model(Build.Prefab("Mirror"), new Vector3(0f, -0.02f, 0f));
		gc.gameFps = Fps();
		gc.levelNames = new LevelEmenets[LevelNames.Length];
		for (int i = 0; i < LevelNames.Length; i++)
			gc.levelNames[i] = new LevelEmenets { name = LevelNames[i] };
		gc.snakePref = new GameObject[SnakesCount];
		for (int i = 0; i < SnakesCount; i++)
			gc.snakePref[i] = SnakePrefab(i);
	}

	static GameDifficultySwitchingParameters Parameters()
	{
		var parameters = Build.Asset<GameDifficultySwitchingParameters>();
		// Eight stages (a run plays one, about a minute); speed steps up each stage, formations get harder past the 4th and 8th line.
		parameters.stagesStartZCoordinate = new float[9];
		for (int i = 0; i < parameters.stagesStartZCoordinate.Length; i++)
			parameters.stagesStartZCoordinate[i] = i * StageLength;
		// The speeds and fall borders keep the asset's defaults.
		parameters.speedSwitchingDeltaZ = StageLength;
		return parameters;
	}

	static GameObject Fps()
	{
		var fps = Build.Prefab("GameFps");
		fps.AddComponent<Text>();
		fps.AddComponent<FPSScript>();
		return fps;
	}

	static GameObject SnakePrefab(int index)
	{
		var root = Build.Prefab("Snake" + (index + 1));
		root.tag = Snake.Tag;
		root.AddComponent<Rigidbody>();
		var collider = root.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.size = new Vector3(0.3f, 0.3f, 0.3f);
		root.AddComponent<ChangeUVThemesSnakeSkinnedMesh>().snakeTheme = index + 1;
		var snake = root.AddComponent<SnakeSkinnedMeshMover>();
		snake.zeroTail = Build.Obj("zeroTail", root.transform).transform;
		Model(Build.Obj("Head", root.transform), Vector3.zero);
		snake.armature = Build.Obj("Armature", root.transform);
		// Snakes differ in length: 8 to 13 bones, 0.14 apart.
		for (int i = 0; i < 8 + index; i++)
			Model(Build.Obj(i == 0 ? "Bone" : "Bone." + i.ToString("000"), snake.armature.transform), new Vector3(0f, 0f, -0.14f * (i + 1)));
		var canvas = Build.Obj("HeadCanvas", root.transform);
		canvas.transform.localPosition = new Vector3(0f, 0.4f, 0f);
		snake.canvasAnim = canvas.AddComponent<Animator>();
		snake.headCounter = Build.Add<Text>(canvas.transform, "headCounter");
		snake.bonus_Lbl = Build.Add<Text>(canvas.transform, "bonus_Lbl");
		return root;
	}

	public static Material Material(Texture texture = null)
	{
		var material = new Material(Shader.Find("Standard"));
		material.mainTexture = texture;
		return material;
	}

	/// <summary>A blank mesh of quads (4 vertices each, UVs over 0..1) with its renderer.</summary>
	public static GameObject Model(GameObject go, Vector3 localPosition, int quads = 6)
	{
		go.transform.localPosition = localPosition;
		go.AddComponent<MeshFilter>().sharedMesh = Quads(quads);
		go.AddComponent<MeshRenderer>().sharedMaterial = Material();
		return go;
	}

	public static Mesh Quads(int count)
	{
		var vertices = new Vector3[count * 4];
		var uv = new Vector2[count * 4];
		var corners = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) };
		for (int i = 0; i < vertices.Length; i++)
		{
			uv[i] = corners[i % 4];
			vertices[i] = new Vector3(uv[i].x - 0.5f, uv[i].y - 0.5f, 0.5f);
		}
		var mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		return mesh;
	}
}
