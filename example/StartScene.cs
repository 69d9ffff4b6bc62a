// Part of the console host standing in for Unity's scene data: the "Start" scene (main menu).
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using TMPro;
using B = Build;

/// <summary>
/// Builds the Start scene's objects in code, in the order the later steps need: the GameController
/// and its assets first, then localisation, camera, light and audio, then the canvas with its menus
/// and the status bar, and last the two preview lists with their scrolls.
/// </summary>
public static class StartScene
{
	/// <summary>
	/// The count of level previews and of snake previews alike; it also sets the length of each
	/// previews timeline.
	/// </summary>
	public const int Previews = 6;

	public static void Build()
	{
		var controller = B.Obj("GameController");
		var gc = controller.AddComponent<GameController>();
		// GameAssets.Setup gets the controller before Themes reads the texture of
		// gc.backFacesBasic.
		GameAssets.Setup(gc);
		Themes((Texture2D)gc.backFacesBasic.mainTexture);
		controller.AddComponent<UnityAdsPlacement>();

		var localise = B.Add<LocaliseManager>(null, "LocaliseManager");
		localise.locales = new System.Collections.Generic.List<LocaliseTable>();
		localise.questsParameters = Quests();

		B.Add<StartUIManager>(null, "StartUIManager");
		// One parameters asset serves both scrolls and gives the camera its starting x.
		var parameters = B.Asset<VerticalScrollParameters>();
		// The scene camera stands at the levels list; a sideways swipe slides it to the snakes list.
		var camera = Camera("Main Camera");
		camera.transform.position = new Vector3(parameters.levelsPreviewsX, 1f, -4f);
		var fog = camera.gameObject.AddComponent<StandardFog>();
		fog.fog = true;
		fog.fogMode = StandardFog.FogModes.Linear;
		B.Add<Light>(null, "Directional Light");
		Audio();

		var canvas = B.Obj("Canvas");
		var manager = B.Add<MenuManager>(canvas.transform, "MenuManager");
		manager.menuPrefabs = B.Once("Menus", MenuPrefabs.All);
		StartMenu(manager.transform);
		// The status bar outlives the scene (DontDestroyOnLoad keeps a root object), so it is a canvas of its own.
		StatusBar(null);

		// The level previews go straight to the levels scroll; the snakes scroll gets an empty
		// ChangeUVThemesForChild array and receives its ChangeUVThemesSnakeSkinnedMesh previews
		// through snakePreviews, since the two types differ.
		var levels = LevelsPreviews();
		var snakes = SnakesPreviews();
		var levelsScroll = Scroll<LevelsVerticalScroll>(canvas.transform, parameters, levels);
		// Only the levels list gets a level name label.
		Name(levelsScroll, canvas.transform);
		var snakesScroll = Scroll<SnakesVerticalScroll>(canvas.transform, parameters, new ChangeUVThemesForChild[0]);
		snakesScroll.snakePreviews = snakes;
	}

	/// <summary>
	/// Tagged as the scene camera; its blur component starts disabled, so the image stays unblurred
	/// until something enables it.
	/// </summary>
	public static Camera Camera(string name)
	{
		var camera = B.Add<Camera>(null, name);
		camera.tag = GameController.SceneCameraTag;
		camera.gameObject.AddComponent<CameraMyGausianBlur>().enabled = false;
		return camera;
	}

	/// <summary>
	/// The theme texture's sky, fog and light cells, where PlayerData.InitSkyFogColors reads them: theme i
	/// gets red = i / 12 in each, so every theme's colours differ.
	/// </summary>
	static void Themes(Texture2D texture)
	{
		for (int i = 0; i < PlayerData.ThemesCount; i++)
		{
			// Cells are 400 px wide and 198 px tall, 5 to a row from the top of a 2048 px texture;
			// e.g. theme 6 is column 1 of row 1: x = 618, top = 1850, pixels at y 1666, 1712 and
			// 1758, red 0.5.
			int x = 218 + 400 * (i % 5), top = 2048 - 198 * (i / 5);
			texture.SetPixel(x, top - 184, new Color(i / 12f, 0.6f, 0.9f));
			texture.SetPixel(x, top - 138, new Color(i / 12f, 0.8f, 0.8f));
			texture.SetPixel(x, top - 92, new Color(i / 12f, 1f, 1f));
		}
	}

	static QuestsParameters Quests()
	{
		var quests = B.Asset<QuestsParameters>();
		// An identity order sized by ThemesCount, so position i holds quest type i; B.Set writes
		// it by field name.
		var order = new QuestTypes[PlayerData.ThemesCount];
		for (int i = 0; i < order.Length; i++)
			order[i] = (QuestTypes)i;
		B.Set(quests, "questOrder", order);
		return quests;
	}

	/// <summary>Music (AudioManager plays its clips in turn) and an effects source.</summary>
	static void Audio()
	{
		var music = B.Add<AudioSource>(null, "Audio");
		var manager = music.gameObject.AddComponent<AudioManager>();
		// Each clip is 44100 × 90 samples at 44100 Hz, mono, so 90 s long.
		manager.sounds = new[] { AudioClip.Create("music1", 44100 * 90, 1, 44100, false), AudioClip.Create("music2", 44100 * 90, 1, 44100, false) };
		// playOnAwake is off, so the effects source stays silent until something plays it.
		B.Add<AudioSource>(music.transform, "Effects").playOnAwake = false;
	}

	static void StartMenu(Transform parent)
	{
		var menu = B.Add<StartMenu2>(parent);
		// Kept alive when closed: MenuManager.CloseTopMenu then deactivates and hides it instead
		// of destroying it, so it can be opened again.
		menu.DestroyWhenClosed = false;
		B.Fill(menu, "thickBorders", PlayerData.ThemesInUse, "thinBorders", PlayerData.ThemesInUse);
		menu.paletteButtons = new Button[PlayerData.ThemesInUse];
		for (int i = 0; i < menu.paletteButtons.Length; i++)
		{
			// Each palette button sits under its own "palette" + i object and gets an Image; there
			// is one per theme in use.
			var button = B.Add<Button>(B.Obj("palette" + i, menu.transform).transform, "paletteButton" + i);
			button.gameObject.AddComponent<Image>();
			menu.paletteButtons[i] = button;
		}
		Label(menu.highScoreText, "$high_score_up");
		Label(B.Add<Text>(menu.centerButton.transform, "label"), "Играть");
		Label(B.Add<Text>(B.Obj("levelsShop", menu.transform).transform, "label"), "$levels_up");
		Label(B.Add<Text>(B.Obj("snakesShop", menu.transform).transform, "label"), "$snakes_up");
	}

	/// <summary>A UI label whose text is its localisation key.</summary>
	public static void Label(Text text, string key)
	{
		text.text = key;
		text.gameObject.AddComponent<LocalisedText>();
	}

	public static StatusBarMenu StatusBar(Transform parent)
	{
		var bar = B.Fill(B.Add<StatusBarMenu>(parent));
		// With this off, MenuManager.OpenMenu leaves the menus beneath visible when this bar
		// opens.
		bar.DisableMenusUnderneath = false;
		Label(B.Add<Text>(bar.langImage.transform, "label"), "Рус");
		return bar;
	}

	/// <summary>Level previews, each recoloured by theme, and their cameras (the "Main" ones only give poses).</summary>
	static ChangeUVThemesForChild[] LevelsPreviews()
	{
		var previews = B.Add<LevelsPreviews>(null, "LevelsPreviews");
		previews.SceneWithVerticalScroll = true;
		previews.levelsPreview = new ChangeUVThemesForChild[Previews];
		for (int i = 0; i < Previews; i++)
		{
			var level = B.Add<ChangeUVThemesForChild>(previews.transform, "LevelPreview" + i);
			// Themes count from 1, so preview 0 gets theme 1, whose UVs start in cell 0.
			level.levelTheme = i + 1;
			// Previews stack 3 units apart downward at x = −200; preview 5 sits at y = −15.
			level.transform.position = new Vector3(-200f, -3f * i, 0f);
			GameAssets.Model(B.Obj("Ground", level.transform), Vector3.zero);
			GameAssets.Model(B.Obj("Trees", level.transform), Vector3.up);
			previews.levelsPreview[i] = level;
			// One camera per preview, and the main one after the loop, 7 in all.
			B.Add<Camera>(previews.transform, "Level Camera " + i);
		}
		B.Add<Camera>(previews.transform, "Main Level Camera");
		return previews.levelsPreview;
	}

	static ChangeUVThemesSnakeSkinnedMesh[] SnakesPreviews()
	{
		var previews = B.Add<SnakesPreviews>(null, "SnakesPreviews");
		previews.mainPreviewPosition = new Vector3[Previews];
		previews.mainPreviewRotation = new Vector3[Previews];
		previews.snakesPositions = new Vector3[Previews];
		previews.snakesRotations = new Vector3[Previews];
		var snakes = new ChangeUVThemesSnakeSkinnedMesh[Previews];
		for (int i = 0; i < Previews; i++)
		{
			// All snakes share one main preview position; rotations stay zero and snake positions
			// step by 1 in x, so preview 5 is at (65, 0, 1).
			previews.mainPreviewPosition[i] = new Vector3(50f, 0f, 1f);
			previews.snakesPositions[i] = new Vector3(60f + i, 0f, 1f);
			snakes[i] = B.Add<ChangeUVThemesSnakeSkinnedMesh>(previews.transform, "SnakePreview" + i);
			snakes[i].snakeTheme = i + 1;
			snakes[i].transform.position = new Vector3(-20f, -3f * i, 0f);
			GameAssets.Model(B.Obj("Body", snakes[i].transform), Vector3.zero);
		}
		B.Add<Camera>(previews.transform, "Main Snake Camera");
		B.Add<Camera>(previews.transform, "Snake Camera");
		return snakes;
	}

	/// <summary>
	/// A preview list: its timeline (one point per preview), lock image and side elements' clips.
	/// </summary>
	static T Scroll<T>(Transform canvas, VerticalScrollParameters parameters, ChangeUVThemesForChild[] previews) where T : VerticalScroll
	{
		var scroll = B.Add<T>(null, typeof(T).Name);
		// With 6 previews the timeline lasts 0.5 × (6 − 1) = 2.5 s.
		scroll.gameObject.AddComponent<PlayableDirector>().playableAsset = Clip("Previews", 0.5 * (Previews - 1));
		scroll.parameters = parameters;
		scroll.previews = previews;
		// The lock image is a canvas child named after the scroll type, e.g.
		// "LevelsVerticalScrollLock".
		scroll.lockImage = B.Add<Image>(canvas, typeof(T).Name + "Lock").gameObject;
		var elements = B.Add<ElementsVerticalScroll>(scroll.transform, "Elements");
		// The elements get a director of their own and four clips of 0.5 s each, for stepping up
		// or down, with separate clips for the last step.
		elements.gameObject.AddComponent<PlayableDirector>();
		elements.scrollUp = Clip("ScrollUp", 0.5);
		elements.scrollUpLast = Clip("ScrollUpLast", 0.5);
		elements.scrollDown = Clip("ScrollDown", 0.5);
		elements.scrollDownLast = Clip("ScrollDownLast", 0.5);
		scroll.elementsVS = elements;
		return scroll;
	}

	/// <summary>
	/// A named PlayableAsset with only its duration set.
	/// </summary>
	static PlayableAsset Clip(string name, double duration)
	{
		var clip = B.Asset<PlayableAsset>(name);
		clip.duration = duration;
		return clip;
	}

	/// <summary>The localised name of the level the scroll is on.</summary>
	static void Name(VerticalScroll scroll, Transform canvas)
	{
		var text = B.Add<TextMeshProUGUI>(canvas, "LevelName");
		var name = text.gameObject.AddComponent<LevelName>();
		name.levelNameText = text;
		name.localisedTMPText = text.gameObject.AddComponent<LocalisedTMPText>();
		// The link runs both ways: the LevelName holds the scroll, and the scroll holds the
		// LevelName.
		name.verticalScroll = scroll;
		scroll.levelName = name;
	}
}
