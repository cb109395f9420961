using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Every screen type opened on a new game with the fields its opener sets: no exception, and it draws.
public class ScreensTests
{
	// A field at 6,5 (shop -> build list -> 畑 -> 建てる); a finished equipment piece; an entered contest's judging.
	const string F = "open 17;ok;ok;ok;ok;touch 120 15;ok;touch 60 370;tap 6 5;soft 3;";
	const string K = "open 41 human=0 value1=0;ok;wait 200;ok;ok;ok;ok;";
	const string C = "open 50;down;ok;ok;ok;ok;right;touch 50 340;tap 6 5;touch 50 340;ok;open 57";
	// Index = type: the fields `open` sets, or (with ';') the commands that reach it through its opener. 29 is no screen.
	static readonly string[] T = {
		"textLay=Hi", "text=Hi selectButtons=OK", "", "eventIds=1", "", "", "", "text=Hi textLay=Hi pagesNum=2", "value1=60", "text=Hi selectButtons=OK",
		"", "chipModel=9 value1=1", "human=0", "chipModel=20", "", "", "value1=0", "", "", "value1=8 value2=5",
		"value1=0", "", "", "value1=0", "value1=0", "chipModel=20", "", "value1=0", "value2=0", null,
		"", "value0=0 value1=10", F + "open 32 mapchip=6,5", F + "open 33 mapchip=6,5 value1=0", "hatakedata=0", "hatakedata=0",
		F + "open 33 mapchip=6,5 value1=0;touch 60 370;ok;open 36 mapchip=6,5", "value0=0", "human=0", "human=0",
		"human=0", "human=0 value1=0", K + K, "human=0", "hatakedata=0", "eventIds=1", "hatakedata=0", "chara=0", "chara=0 value1=100 value2=1", "",
		"", "", "human=0", "", "", "", "open 50;down;ok;ok;ok;ok", C, "chara=0", "",
		"", "chipModel=20", "", "", "", "chipModel=20", "value1=500", "contestData=0", "human=0", "human=0 mapchip=5,3",
		"itemKouka=0,0,1,3", "", "", "value0=0", "value0=0", "", "open 50;down;down;ok;ok;touch 60 50", "chara=0", "chipModel=19", "chipModel=78",
		"", "", "human=0", "", "", "", C + ";ok;ok;ok;ok;ok;wait 200;ok", "", "", "value1=1 value2=0",
	};

	static string[] Drawn(string block)
	{
		return block.Split('\n').Where(l => l.StartsWith("drawn: ")).ToArray();
	}

	[Fact]
	public void EveryScreenOpensAndDraws()
	{
		string[] map = Drawn(Play.Last(Play.Game()));
		List<string> bad = new List<string>();
		for (int type = 0; type < T.Length; type++) {
			if (T[type] == null) {
				continue;
			}
			string[] cmds = T[type].Contains(';') ? T[type].Split(';') : new[] { "open " + type + " " + T[type] };
			try {
				string output = Play.Game(cmds.Where(c => c.Length > 0).ToArray());
				// 8 is an invisible fade, 59 a bare panel, 89 pops at once to the ranking service.
				bool draws = type == 8 || type == 59 || type == 89 || Drawn(Play.Last(output)).Except(map).Any();
				if (output.Contains("\nopen: ") || !draws) {
					bad.Add(type + ": " + Play.Last(output));
				}
			} catch (Exception e) {
				bad.Add(type + ": " + e.Message);
			}
		}
		Assert.Empty(bad);
	}
}
