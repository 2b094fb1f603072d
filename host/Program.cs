// The start: `dotnet run --project host [-- cutscenes] [--script FILE]`.
using System;
using System.IO;

static class Program
{
	static int Main(string[] args)
	{
		string build = "game";
		TextReader input = Console.In;
		// cutscenes may come anywhere; --script needs a file name after it, and any other
		// argument, or --script given last, prints the usage and exits with 2.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "cutscenes") build = "cutscenes";
			else if (args[i] == "--script" && i + 1 < args.Length) input = File.OpenText(args[++i]);
			else
			{
				Console.Error.WriteLine("usage: Host [cutscenes] [--script FILE]");
				return 2;
			}
		}
		HostPlayer player = new HostPlayer(Console.Out);
		player.Start(build);
		player.Run(input);
		// Prefs are saved once, after the input ends or the game quits.
		UnityEngine.PlayerPrefs.Save();
		return 0;
	}
}
