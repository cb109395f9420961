using System.Linq;
using Xunit;

public class EventJobsTests
{
	// 50 -> コンテスト (event 50's two-line talk) -> CONTEST_LIST -> CONTEST_CONFIRM.
	static readonly string[] TO_CONTEST = { "open 50", "down", "ok", "ok", "ok", "ok" };
	// Second contest (located, judged on facilities): select mode, the staff-house area, 67 参加する.
	static readonly string[] ENTER_LOCATED = { "right", "touch 50 340", "tap 6 5", "touch 50 340", "ok" };

	static string[] Cmds(params object[] parts)
	{
		return parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();
	}

	// What command i (0 = the first after the new game) printed.
	static string At(string output, int i)
	{
		return ("\n" + output).Split("\n> ")[8 + i];
	}

	[Fact]
	public void ContestRefusesAnEmptyTownThenEntersALocatedContest()
	{
		string output = Play.Game(Cmds(TO_CONTEST, "touch 50 340", "ok", ENTER_LOCATED, "open 50"));
		Assert.Contains("育ちきった畑や動物がありません。", output);
		Assert.Contains("コンテストに参加しました！", output);
		Assert.Equal("展示会2", Play.Data().contest_.data_.name_);
		Assert.Contains("参加中", Play.Last(output));
	}

	[Fact]
	public void ContestResultShowsTheLossAndEndsTheContest()
	{
		string output = Play.Game(Cmds(TO_CONTEST, ENTER_LOCATED, "open TYPE_CONTEST_RESULT", "ok", "ok", "ok", "ok", "ok", "wait 200", "ok", "ok"));
		string shown = At(output, TO_CONTEST.Length + ENTER_LOCATED.Length + 7);
		Assert.Contains("残念ながら優勝を逃しました", shown);
		Assert.Contains("また挑戦しましょう。", shown);
		Assert.Null(Play.Data().contest_);
		Assert.Equal(4, Play.Data().contestData_[1].best_);	// the first house's (仕事2: chip 79) 景観 2, from each of the 2 judges
		Assert.Equal(1, Play.Data().contestData_[1].state_);
	}

	[Fact]
	public void ContestResultShowsTheWinAndGivesTheBonus()
	{
		// Two vegetable fields (6,5 and 8,5) of 野菜1 grown to Lv5 (味 18, 量 14 each): 64 votes against at most 40.
		string[] fields = { "open TYPE_SHOP_MENU", "ok", "ok", "ok", "ok", "touch 120 15", "ok", "touch 60 370", "tap 6 5", "tap 8 5", "soft 3",
			"tap 6 5", "ok", "touch 120 330", "ok", "touch 120 75", "touch 120 370", "ok", "touch 60 370", "ok",
			"tap 8 5", "touch 120 330", "touch 120 75", "touch 120 370", "touch 60 370" };
		string[] result = { "open TYPE_CONTEST_RESULT", "ok", "ok", "ok", "ok", "ok", "wait 200", "ok" };
		// The first contest (whole town): 参加する on the details and on 67.
		string output = Play.Game(d => d.hatakeData_[0].level_ = 5, Cmds(fields, TO_CONTEST, "touch 50 340", "touch 50 340", "ok", result, "ok", "ok"));
		Assert.Contains("優勝おめでとうございます！！", At(output, fields.Length + TO_CONTEST.Length + 3 + result.Length - 1));
		// The win script: the prize money, then the talk with the judging name, the bonus param and its value.
		Assert.Contains("野菜のコンテストで優勝しました！", At(output, fields.Length + TO_CONTEST.Length + 3 + result.Length));
		Assert.Contains("勝利ボーナス：野菜の味が2上がりました。", Play.Last(output));
		Assert.Equal(2600 + 1000, Play.Data().GetMoney());
		Assert.Null(Play.Data().contest_);
		data.ContestData contest = Play.Data().contestData_[0];
		Assert.Equal(64, contest.best_);
		Assert.Equal(2, contest.state_);
		Assert.Equal(10 + 2, Play.Data().hatakeData_[0].param_[0]);
	}

	[Fact]
	public void TournamentListOpensTheDetailAndEntersWithAnimals()
	{
		// 50 -> 大会に出場する (its talk closed) -> TAIKAI_LIST -> 大会1 -> 76 参加する.
		string[] enter = { "open 50", "down", "down", "ok", "ok", "touch 60 50", "touch 60 370" };
		string output = Play.Game(Cmds(enter, "ok"));
		Assert.Contains("forms: GameForm SubForm(75)\n", At(output, 4));
		Assert.Contains("forms: GameForm SubForm(75) SubForm(76)\n", At(output, 5));
		Assert.Contains("drawn: 大会1\ndrawn: 1/3\n", At(output, 5));
		Assert.Contains("動物がいないので参加できません。", output);
		Assert.Contains("forms: GameForm SubForm(75) SubForm(76)\n", Play.Last(output));
		// A 動物小屋 at 6,5 with 動物1 (BUILD_INFO -> 32 -> 34 -> 33) brings an animal; the entry talk, then the tug of war.
		string[] animals = { "open TYPE_SHOP_MENU", "ok", "ok", "ok", "ok", "touch 120 15", "touch 60 130", "touch 60 130", "touch 60 370",
			"tap 6 5", "soft 3", "tap 6 5", "ok", "touch 120 330", "touch 120 75", "touch 120 370", "touch 60 370", "ok" };
		// soft 3 leaves it unplayed (still listed); ok plays it out as won: off the list, counted in 51 and the clear points.
		string[] again = { "open 50", "down", "down", "ok", "touch 60 50", "touch 60 370", "ok", "ok" };
		output = Play.Game(Cmds(animals, enter, "ok", "soft 3", again, "open 50", "down", "down", "ok", "open 51", "right", "right", "open TYPE_CLEARPOINT"));
		int n = animals.Length + enter.Length;
		Assert.Equal(1, Play.Data().GetAnimalNum());
		Assert.Contains("forms: GameForm TaikaiTsunahikiForm\n", At(output, n));
		Assert.Contains("drawn: 大会1\n", At(output, n));
		Assert.StartsWith("soft 3\nforms: GameForm\n", At(output, n + 1));
		Assert.Contains("drawn: 大会1\n", At(output, n + 5));
		Assert.StartsWith("ok\nforms: GameForm\n", At(output, n + 9));
		Assert.DoesNotContain("drawn: 大会1\n", At(output, n + 13));
		Assert.Contains("drawn: 大会優勝\ndrawn: 1回\n", At(output, n + 16));
		Assert.Contains("drawn: 大会 1/3 7pt\n", Play.Last(output));
	}

	[Fact]
	public void NoticesAddTheirMoneyOnCloseAndNameTheMilestoneVisitor()
	{
		string output = Play.Game("open 66 value1=500", "wait 100", "ok", "open TYPE_NENMATSU_RANKING", "wait 200", "ok", "wait 200", "ok",
			"ok", "open TYPE_TUUSAN_RAIJYOUSYASUU chara=10 value1=100 value2=1", "wait 100", "ok");
		Assert.Equal(3000 + 500 + 5000 + 5000 + 3000 + 3000, Play.Data().GetMoney());
		Assert.Contains("ランキングの賞金を受け取りました。", At(output, 7));
		Assert.Contains("100人目になった\\nキャラ10\\n記念にレベルアップ!!", Play.Last(output));
	}

	[Fact]
	public void RecitalShowsItsTextsAndRaisesSatisfaction()
	{
		string output = Play.Game("open 80", "touch 60 75", "ok", "ok", "ok", "ok", "ok", "ok", "ok", "ok", "ok", "ok");
		// Each line waits for an OK once it is out (▼): one a step of Update2.
		Assert.Contains("合唱発表会を開いたところ", At(output, 1));
		Assert.Contains("が来場されました!!", At(output, 3));
		Assert.Contains("ご満足いただけたようです!!\ndrawn: ▼\n", At(output, 8));
		data.CharaCategoryData c = Play.Data().charaCategoryData_[1];
		Assert.True(c.exp_ > 0 || c.level_ > 1);
	}

	[Fact]
	public void EventWindowsPageAndClose()
	{
		string output = Play.Game("open 8 value1=10", "open TYPE_EVENT_ZENGAMEN eventIds=1", "wait 80", "ok", "open 3 eventIds=1,2", "wait 80", "ok", "wait 80", "ok", "open 59", "soft 3");
		Assert.Contains("forms: GameForm\n", At(output, 0));
		Assert.Contains("forms: GameForm\n", Play.Last(output));
	}

	[Fact]
	public void MessageDialogAnswersItsParentByKeysAndTouch()
	{
		string output = Play.Game("open 2", "touch 100 215", "ok", "touch 100 215", "touch 160 200", "touch 100 215", "left", "ok");
		Assert.Contains("forms: GameForm SubForm(2)\n", At(output, 2));
		Assert.Contains("forms: GameForm SubForm(2)\n", At(output, 4));
		Assert.Contains("forms:\n", Play.Last(output));
	}

	[Fact]
	public void TalkFollowsItsNextIndexAndAnEventRunsOnce()
	{
		string output = Play.Game("open TYPE_CONTEST_LIST", "ok", "ok", "soft 3", "open TYPE_CONTEST_LIST");
		Assert.Contains("コンテストに参加できるようになりました！", At(output, 0));
		Assert.Contains("優勝すると勝利ボーナスがもらえます。", At(output, 1));
		Assert.True(Play.Data().CheckAlreadyEvent(50));
		Assert.DoesNotContain("SubForm(0)", Play.Last(output));
	}
}
