// The start: `dotnet run --project host -- [--width W] [--height H] [--build FreeWithAlphonso|Custom]
// [--prefs FILE]`, then commands on standard input, one a line (see README.md).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		int tWidth = 1024, tHeight = 768;
		eEXTERNAL_Build_Type tBuild = eEXTERNAL_Build_Type.FreeWithAlphonso;
		string tPrefs = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			bool tKnown = args[i] switch
			{
				"--width" => int.TryParse(args[i + 1], out tWidth),
				"--height" => int.TryParse(args[i + 1], out tHeight),
				"--build" => Enum.TryParse(args[i + 1], out tBuild),
				"--prefs" => (tPrefs = args[i + 1]) != null,
				_ => false,
			};
			if (!tKnown)
			{
				Console.Error.WriteLine("usage: host [--width W] [--height H] [--build FreeWithAlphonso|Custom] [--prefs FILE]");
				return 2;
			}
		}
		GameHost tHost = new GameHost(tWidth, tHeight, tBuild, tPrefs);
		string tLine;
		while (!tHost.HasQuit && (tLine = Console.ReadLine()) != null)
		{
			if (!tHost.Run(tLine)) Console.WriteLine("unknown command: " + tLine);
		}
		if (tHost.HasQuit) Console.WriteLine("The game quit.");
		return 0;
	}
}
