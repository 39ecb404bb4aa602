// The example host: builds the scene and runs an input script on it.
//   dotnet run --project example -- <script file>      (the script is read from standard input when no file is given)
// The save game goes to the file named by PLAYERPREFS_FILE (default PlayerPrefs.prefs in the working directory).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		GameScene.Build();
		using (TextReader script = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
			ScriptRunner.Run(script);
		return 0;
	}
}
