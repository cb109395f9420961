// Stands in for the phone (keypad, touch panel, screen): reads typed commands, runs frames, prints what was shown.
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.ui;
using bririlin.unity.surface;
using system.panel;

namespace bririlin.unity.host
{
	public static class ConsoleHost
	{
		public static int framesPerCommand_ = 30;
		public static bool quit_;

		private static List<string> asked_ = new List<string>();
		private static List<string> exceptions_ = new List<string>();

		// Records what a stand-in was asked to do (browser, ranking, SDK quit).
		public static void Ask(string what)
		{
			asked_.Add(what);
		}

		public static void Run(TextReader input, TextWriter output, Action<Graphics> frame, Func<string[], bool> gameCommand, Func<string> describeForms)
		{
			Canvas canvas = Canvas.GetInstance();
			GameView view = GameView.GetInstance();
			Graphics g = new Graphics();
			canvas.Reset();
			view.Reset();
			InputPanel.ClearPending();
			asked_.Clear();
			exceptions_.Clear();
			quit_ = false;
			RunFrames(g, frame, framesPerCommand_, 0, -1, null);
			Print(output, "(start)", g, describeForms, null);
			string line;
			while (!quit_ && (line = input.ReadLine()) != null)
			{
				line = line.Trim(' ', '\t', '\r');
				if (line.Length == 0)
				{
					continue;
				}
				string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				string cmd = words[0];
				int keys = 0;
				int soft = -1;
				int frames = framesPerCommand_;
				string text = null;
				string note = null;
				if (cmd == "quit")
				{
					break;
				}
				else if (cmd == "ok" || cmd == "left" || cmd == "right" || cmd == "up" || cmd == "down")
				{
					keys = cmd == "ok" ? 1048576 : cmd == "left" ? 65536 : cmd == "up" ? 131072 : cmd == "right" ? 262144 : 524288;
				}
				else if (cmd == "soft" && words.Length == 2 && int.TryParse(words[1], out soft))
				{
					if (!canvas.IsShownSoftLabel(soft))
					{
						note = "soft " + soft + " is not shown";
						soft = -1;
					}
				}
				else if (cmd == "touch" && words.Length == 3 && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y))
				{
					if (!view.Press(x, y))
					{
						note = "no touch area at " + x + " " + y;
					}
				}
				else if (cmd == "text")
				{
					// Only the console's own blanks are cut: a full-width space is typed text.
					text = line.Length > 4 ? line.Substring(5).Trim(' ', '\t', '\r') : "";
					if (InputPanel.GetPending() == null)
					{
						note = "no text input is open";
						text = null;
					}
				}
				else if (cmd == "wait" && words.Length == 2 && int.TryParse(words[1], out frames))
				{
				}
				else if (!gameCommand(words))
				{
					output.WriteLine("> " + line);
					output.WriteLine("unknown command: " + cmd);
					continue;
				}
				RunFrames(g, frame, frames, keys, soft, text);
				Print(output, line, g, describeForms, note);
			}
			if (quit_)
			{
				output.WriteLine("end: the program ended");
			}
		}

		// The first frame carries the command's key, soft label and text; later frames have no input.
		private static void RunFrames(Graphics g, Action<Graphics> frame, int frames, int keys, int soft, string text)
		{
			for (int i = 0; i < frames && !quit_; i++)
			{
				if (i == 0 && text != null)
				{
					InputPanel.GetPending().Finish(text.Length > 0 ? text : null);
				}
				int touchKeys = GameView.GetInstance().Latch();
				Canvas.GetInstance().Latch((i == 0 ? keys : 0) | touchKeys, i == 0 ? soft : -1);
				g.Clear();
				// Like the engine, an exception thrown in a frame is logged and the next frame runs.
				try
				{
					frame(g);
				}
				catch (Exception e)
				{
					string[] stack = (e.StackTrace ?? "").Split('\n');
					exceptions_.Add(e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
				}
			}
		}

		private static void Print(TextWriter output, string command, Graphics g, Func<string> describeForms, string note)
		{
			Canvas canvas = Canvas.GetInstance();
			output.WriteLine("> " + command);
			output.WriteLine(describeForms());
			output.WriteLine("soft: " + canvas.GetSoftLabel(0) + " " + canvas.GetSoftLabel(1));
			foreach (string s in g.GetDrawn())
			{
				output.WriteLine("drawn: " + s.Replace("\n", "\\n"));
			}
			foreach (GameView.Area a in GameView.GetInstance().GetAreas())
			{
				output.WriteLine("touch: " + a.x_ + " " + a.y_ + " " + a.w_ + " " + a.h_ + " " + (a.value_ == GameView.NO_VALUE ? "any" : a.value_.ToString()));
			}
			if (InputPanel.GetPending() != null)
			{
				output.WriteLine("input: " + InputPanel.GetPending().GetTitle());
			}
			foreach (string s in asked_)
			{
				output.WriteLine("asked: " + s);
			}
			asked_.Clear();
			foreach (string s in exceptions_)
			{
				output.WriteLine("exception: " + s);
			}
			exceptions_.Clear();
			if (note != null)
			{
				output.WriteLine("note: " + note);
			}
			output.WriteLine();
		}
	}
}
