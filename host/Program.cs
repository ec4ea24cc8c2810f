using System;

namespace Host
{
	/// <summary>dotnet run --project host [--scene NAME] [--seed N] [--prefs DIR], then commands on
	/// standard input, one a line, until input ends.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "Splash", prefs = null;
			int seed = 1;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--scene") scene = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
				else if (args[i] == "--prefs") prefs = args[i + 1];
				else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
			}
			var session = new Session(scene, seed, prefs);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string output = session.Run(line);
				if (output.Length > 0) Console.Write(output);
			}
			return 0;
		}
	}
}
