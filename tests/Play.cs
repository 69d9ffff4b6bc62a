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
		saved?.Invoke();
		// The app's process-wide singletons start again, as in a new process.
		Renew(PlayerData.Instance);
		Renew(QuestController.Instance);
		Renew(NotificationController.Instance);
		typeof(GameController).GetField("sceneLoadedDelegateCounter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Host.Start();
		Host.Frames(frames);
	}

	static void Renew(object singleton)
	{
		singleton.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(singleton, null);
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Host.Run(command, _ => { });
	}

	public static string Screen()
	{
		return Host.Screen();
	}
}
