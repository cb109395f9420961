using System;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the game from its start through the console host, as `dotnet run --project src` does.
public static class Play
{
	// Title -> 85: farm name "Farm", first staff "Hanako", confirm -> the game form.
	public static readonly string[] NEW_GAME = { "ok", "ok", "text Farm", "touch 120 100", "text Hanako", "touch 120 370" };

	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "farmtest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the commands in a save folder of its own (or the one given) and returns what the host printed.
	public static string Run(params string[] commands)
	{
		return RunIn(NewFolder(), commands);
	}

	public static string RunIn(string folder, params string[] commands)
	{
		return NoFault(Output(folder, new StringReader(string.Join("\n", commands))));
	}

	// What the host printed for the input; a frame's exception is printed, and play goes on.
	public static string Output(string folder, TextReader input)
	{
		main.AppData.saveFolder_ = folder;
		StringWriter output = new StringWriter();
		main.Program.Run(input, output);
		return output.ToString();
	}

	// An exception in a frame fails the test.
	static string NoFault(string output)
	{
		Xunit.Assert.DoesNotContain("\nexception: ", output);
		return output;
	}

	// A new game, then the commands.
	public static string Game(params string[] commands)
	{
		return Run(NEW_GAME.Concat(commands).ToArray());
	}

	// A new game, then setup on its AppData (standing in for the simulation), then the commands.
	public static string Game(Action<main.AppData> setup, params string[] commands)
	{
		return NoFault(Output(NewFolder(), new HookReader(string.Join("\n", NEW_GAME.Concat(commands)), () => setup(Data()))));
	}

	// Runs the hook before the first line after the new game's.
	class HookReader : StringReader
	{
		int lines_;
		readonly Action hook_;

		public HookReader(string text, Action hook) : base(text) { hook_ = hook; }

		public override string ReadLine()
		{
			if (lines_++ == NEW_GAME.Length) {
				hook_();
			}
			return base.ReadLine();
		}
	}

	// What the last command's frames printed.
	public static string Last(string output)
	{
		return output.Substring(output.LastIndexOf("\n> ", StringComparison.Ordinal) + 1);
	}

	public static main.AppData Data()
	{
		return main.AppData.GetInstance();
	}
}
