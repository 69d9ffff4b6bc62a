using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a fresh launch of the app, through the example's host.</summary>
public static class Play
{
	/// <param name="saved">what the device has saved before the launch (PlayerPrefs)</param>
	public static void Launch(Action saved = null, int frames = 30)
	{
		EngineHost.Reset();
		// A player who has seen the training offer of the first level load, unless a test says otherwise.
		PlayerPrefs.SetInt("trainingShown", 0);
		saved?.Invoke();
		// The app's process-wide singletons start again, as in a new process.
		Renew(PlayerData.Instance);
		Renew(QuestController.Instance);
		Renew(NotificationController.Instance);
		typeof(GameController).GetField("sceneLoadedDelegateCounter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Host.Start();
		Host.Frames(frames);
	}

	/// <summary>Saved state of a player who took today's daily reward: the start menu opens alone.</summary>
	public static void RewardTakenToday()
	{
		PlayerPrefs.SetString("rewardGetDay", DateTime.Now.ToString(PlayerData.DateFormat));
	}

	static void Renew(object singleton)
	{
		// Fields without an initializer (auto-properties such as PlayWas) keep their value through a
		// second constructor call, so every field starts from its default first.
		foreach (var field in singleton.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			field.SetValue(singleton, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		singleton.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(singleton, null);
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Host.Run(command, output =>
			{
				// A tap that finds no active handler is a mistake of the test, not a tap that did nothing.
				if (output.StartsWith("no ") || output.StartsWith("unknown command"))
					throw new InvalidOperationException(command + ": " + output);
			});
	}

	public static string Screen()
	{
		return Host.Screen();
	}
}
