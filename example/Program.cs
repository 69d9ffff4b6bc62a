// The start: a console host that does Unity's part. Reads commands from standard input (see README.md).
using System;

public static class Program
{
	public static void Main()
	{
		UnityEngine.PlayerPrefs.Load();
		Host.Start();
		Host.Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Host.Run(line.Trim(), Console.WriteLine))
				break;
		}
		if (UnityEngine.EngineHost.QuitRequested)
			Console.WriteLine("application quit");
	}
}
