namespace main {
using System;
using System.IO;
using System.Reflection;

// The start: builds the game state and the forms, then runs the console host's frame loop.
public static class Program
{
	const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	public static void Main(string[] args)
	{
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		form.FormManager formMan = form.FormManager.GetInstance();
		formMan.RemoveAllForms();
		AppData apdat = new AppData();
		apdat.frmTitle_ = new form.TitleForm();
		apdat.frmGame_ = new form.GameForm();
		formMan.ChangeCurrentForm(apdat.frmTitle_, false);
		bririlin.unity.host.ConsoleHost.Run(input, output, (bririlin.unity.ui.Graphics g) => {
			formMan.Update();
			formMan.Draw(g);
			// The app ends when its last form is gone.
			if (formMan.GetFormsNum() == 0) {
				bririlin.unity.host.ConsoleHost.quit_ = true;
			}
		}, (string[] cmd) => GameCommand(cmd, output), DescribeForms);
	}

	// `open TYPE [field=value ...]` and `tap X Y`; false = not a game command.
	static bool GameCommand(string[] cmd, TextWriter output)
	{
		try {
			if (cmd[0] == "tap" && cmd.Length == 3) {
				if (!AppData.GetInstance().frmGame_.Tap(int.Parse(cmd[1]), int.Parse(cmd[2]))) {
					output.WriteLine("tap: not taken (the town map is not on top, or the cell is off the map)");
				}
				return true;
			}
			if (cmd[0] == "open" && cmd.Length >= 2) {
				form.SubForm sub = new form.SubForm(ParseType(cmd[1]));
				for (int i = 2; i < cmd.Length; i++) {
					int eq = cmd[i].IndexOf('=');
					FieldInfo f = eq > 0 ? FindField(typeof(form.SubForm), cmd[i].Substring(0, eq) + "_") : null;
					if (f == null) {
						output.WriteLine("open: unknown field " + cmd[i]);
						continue;
					}
					f.SetValue(sub, ParseValue(f.FieldType, cmd[i].Substring(eq + 1)));
				}
				// The rank-up result ends the challenge of its staff member, as the simulation would.
				AppData apdat = AppData.GetInstance();
				if (sub.type_ == form.SubForm.TYPE_JOB_RANKUP && apdat.rankup_ != null && apdat.rankup_.human_ == sub.human_) {
					apdat.rankup_ = null;
				}
				form.FormManager.GetInstance().Push(sub);
				return true;
			}
		} catch (Exception e) {
			output.WriteLine(cmd[0] + ": " + e.Message);
			return true;
		}
		return false;
	}

	static FieldInfo FindField(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, ALL);
			if (f != null) {
				return f;
			}
		}
		return null;
	}

	// A number or the name of a SubForm constant (TYPE_SHOP_MENU ...).
	static int ParseType(string text)
	{
		int type;
		if (int.TryParse(text, out type)) {
			return type;
		}
		FieldInfo f = FindField(typeof(form.SubForm), text);
		if (f == null || !f.IsStatic) {
			throw new ArgumentException("unknown type " + text);
		}
		return Convert.ToInt32(f.GetValue(null));
	}

	// Converts a command value to a SubForm field's type: numbers, lists, a map cell, a human, or a row of an AppData table.
	static object ParseValue(Type type, string text)
	{
		AppData apdat = AppData.GetInstance();
		if (type == typeof(int)) {
			return int.Parse(text);
		}
		if (type == typeof(string)) {
			return text.Replace('_', ' ');
		}
		if (type == typeof(int[])) {
			return Array.ConvertAll(text.Split(','), int.Parse);
		}
		if (type == typeof(string[])) {
			return text.Replace('_', ' ').Split(',');
		}
		if (type == typeof(bririlin.unity.ui.TextLayout)) {
			bririlin.unity.ui.TextLayout lay = new bririlin.unity.ui.TextLayout();
			lay.SetSize(158, 120);
			lay.SetText(text.Replace('_', ' '));
			lay.Flush();
			return lay;
		}
		if (type == typeof(game.MapChip)) {
			string[] xy = text.Split(',');
			return apdat.scene_.GetTownMap().GetMapChip(int.Parse(xy[0]), int.Parse(xy[1]));
		}
		if (type == typeof(game.Human)) {
			return apdat.GetHuman(int.Parse(text));
		}
		if (type == typeof(game.ItemKouka)) {
			// item[,human,param,value ...]: the item used and one record per human it acted on.
			int[] v = Array.ConvertAll(text.Split(','), int.Parse);
			game.ItemKouka kouka = new game.ItemKouka(apdat.itemData_[v[0]]);
			for (int i = 1; i + 2 < v.Length; i += 3) {
				kouka.AddRecord(v[i], v[i + 1], v[i + 2]);
			}
			return kouka;
		}
		foreach (FieldInfo table in typeof(AppData).GetFields(ALL)) {
			if (table.FieldType.IsArray && table.FieldType.GetElementType() == type) {
				return ((Array)table.GetValue(apdat)).GetValue(int.Parse(text));
			}
		}
		throw new ArgumentException("cannot set a " + type.Name);
	}

	// The form stack, bottom to top: class name, and the type of each SubForm.
	static string DescribeForms()
	{
		form.FormManager formMan = form.FormManager.GetInstance();
		string text = "forms:";
		for (int i = 0; i < formMan.GetFormsNum(); i++) {
			bririlin.unity.form.FormBase f = formMan.GetForm(i);
			text += " " + f.GetType().Name;
			if (f is form.SubForm sub) {
				text += "(" + sub.type_ + ")";
			}
		}
		return text;
	}
}
}
