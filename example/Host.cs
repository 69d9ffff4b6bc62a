// The console host: does Unity's part (scenes, frame loop, taps, touches) and reads the command
// language of README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public static class Host
{
	public const string FirstScene = "Start";

	/// <summary>Registers the scene builders and loads the "Start" scene.</summary>
	public static void Start()
	{
		Build.Built.Clear();
		EngineHost.RegisterScene(FirstScene, StartScene.Build);
		EngineHost.LoadFirstScene(FirstScene);
		foreach (var level in UnityEngine.Object.FindObjectOfType<GameController>().levelNames)
			EngineHost.RegisterScene(level.name, LevelScene.Build);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
			EngineHost.Frame();
	}

	/// <summary>Runs one command line; returns false on quit.</summary>
	public static bool Run(string line, Action<string> print)
	{
		var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		var args = words.Skip(1).ToArray();
		switch (words[0])
		{
			case "tap":
				print(Tap(args[0], args.Skip(1).ToArray()));
				Frames(1);
				break;
			case "frames":
				Frames(int.Parse(args[0]));
				break;
			case "seconds":
				Frames((int)Math.Round(Number(args[0]) * 30));
				break;
			case "touch":
				// x y [dx dy [x2 y2 dx2 dy2]]: a position and a delta for each finger.
				var v = args.Skip(1).Select(Number).Concat(new float[2]).ToArray();
				Touch(Enum.Parse<TouchPhase>(args[0], true), Enumerable.Range(0, v.Length / 4 * 2).Select(i => new Vector2(v[2 * i], v[2 * i + 1])).ToArray());
				break;
			case "swipe":
				Swipe(new Vector2(Number(args[0]), Number(args[1])), new Vector2(Number(args[2]), Number(args[3])));
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				Frames(1);
				break;
			case "screen":
				print(Screen());
				break;
			case "quit":
				return false;
			default:
				print("unknown command: " + words[0]);
				break;
		}
		return !EngineHost.QuitRequested;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>A tap on a button wired to Type.Method of the active component of that type.</summary>
	public static string Tap(string handler, params string[] args)
	{
		int dot = handler.LastIndexOf('.');
		string typeName = handler.Substring(0, dot), methodName = handler.Substring(dot + 1);
		var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
			.LastOrDefault(c => c.GetType().Name == typeName && c.isActiveAndEnabled);
		if (target == null)
			return "no active " + typeName;
		var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == methodName && m.GetParameters().Length == args.Length)
			.OrderBy(m => m.GetParameters().Count(p => !typeof(IConvertible).IsAssignableFrom(p.ParameterType))).FirstOrDefault();
		if (method == null)
			return "no " + handler + " with " + args.Length + " arguments";
		var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		try
		{
			method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException);
		}
		return "tapped " + handler;
	}

	/// <summary>
	/// One finger, or two, for one frame (a position and a delta each); fingers that began or moved stay down,
	/// stationary, until they end.
	/// </summary>
	public static void Touch(TouchPhase phase, params Vector2[] fingers)
	{
		var touches = new UnityEngine.Touch[fingers.Length / 2];
		for (int i = 0; i < touches.Length; i++)
			touches[i] = new UnityEngine.Touch { fingerId = i, phase = phase, position = fingers[2 * i], deltaPosition = fingers[2 * i + 1] };
		Input.SetTouches(touches);
		Frames(1);
		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
			Input.SetTouches();
		else
			Input.SetTouches(touches.Select(t => new UnityEngine.Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position }).ToArray());
	}

	public static void Swipe(Vector2 from, Vector2 to, int steps = 6)
	{
		Touch(TouchPhase.Began, from, Vector2.zero);
		var step = (to - from) / steps;
		for (int i = 1; i <= steps; i++)
			Touch(TouchPhase.Moved, from + step * i, step);
		Touch(TouchPhase.Ended, to, Vector2.zero);
	}

	/// <summary>The scene, the open menus and every visible text.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
		var menus = UnityEngine.Object.FindObjectsOfType<Menu>().Select(m => m.GetType().Name);
		sb.AppendLine("menus: " + string.Join(", ", menus));
		foreach (var root in EngineHost.SceneObjects)
			Texts(root.transform, sb);
		return sb.ToString();
	}

	static void Texts(Transform t, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		var text = t.GetComponent<Text>();
		var tmp = t.GetComponent<TMP_Text>();
		string value = text != null ? text.text : tmp != null ? tmp.text : null;
		if (!string.IsNullOrEmpty(value))
			sb.AppendLine("  " + Path(t) + ": " + value);
		for (int i = 0; i < t.childCount; i++)
			Texts(t.GetChild(i), sb);
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
