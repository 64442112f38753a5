// The start: a console example that does the engine's part, as no engine runs here. It loads the scene
// of ExampleScene, then carries out the commands of Commands, read from standard input until it ends.
using System;
using System.Globalization;

public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		ExampleScene.Load();
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}
