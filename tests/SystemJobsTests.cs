using System.Linq;
using Xunit;

// Base menu, title flow, clear points and carry-over, and the save/load rules.
public class SystemJobsTests
{
	// Builds a shop (money 3000 -> 2200) through the shop menu, then saves from the base menu.
	static readonly string[] BUILD_AND_SAVE = { "open 17", "ok", "touch 100 120", "ok", "ok", "ok", "touch 50 370", "tap 1 2", "soft 3", "open 2", "ok" };

	static string[] NewGame(params string[] commands)
	{
		return Play.NEW_GAME.Concat(commands).ToArray();
	}

	[Fact]
	public void QuitFromTheBaseMenuEndsTheProgram()
	{
		// ゲーム終了: いいえ keeps playing; はい closes all forms and the program ends before the next command.
		string output = Play.Game("open 2", "touch 100 220", "touch 160 200", "touch 100 220", "touch 50 200", "open 2");
		Assert.Contains("ゲームを終了します", output);
		Assert.Equal(0, form.FormManager.GetInstance().GetFormsNum());
		Assert.StartsWith("> touch 50 200\nforms:\n", Play.Last(output));
		Assert.EndsWith("\nend: the program ended\n", output);
	}

	[Fact]
	public void AnExceptionInAFrameIsPrintedAndPlayGoesOn()
	{
		// 育てるモノ一覧 (53): ok before a row is touched reads row -1; the next touch opens the row.
		string[] cmds = { "open TYPE_INFO_MENU", "touch 50 170", "ok", "touch 100 77" };
		string output = Play.Output(Play.NewFolder(), new System.IO.StringReader(string.Join("\n", Play.NEW_GAME.Concat(cmds))));
		Assert.Contains("forms: GameForm SubForm(53)\n", output.Split("\n> ")[^2]);
		Assert.Contains("\nexception: ArgumentOutOfRangeException: ", output.Split("\n> ")[^2]);
		Assert.Contains("forms: GameForm SubForm(53) SubForm(35)\n", Play.Last(output));
	}

	[Fact]
	public void SettingsChangeIsSavedOnClose()
	{
		string folder = Play.NewFolder();
		// 設定 -> BGM row (two rows down) -> one step up -> close.
		Play.RunIn(folder, NewGame("open 2", "touch 100 150", "down", "down", "right", "soft 3"));
		int bgm = form.MyFormBase.TOUCH_VALUE_BASE + 3;
		Assert.Equal(1 + 2, Play.Data().sysSave_.ints[bgm]);
		Play.RunIn(folder, "quit");
		Assert.Equal(1 + 2, Play.Data().sysSave_.ints[bgm]);
	}

	[Fact]
	public void ManualShowsPagesAndTheAboutPageLast()
	{
		string output = Play.Game("open 2", "touch 100 185", "left");
		Assert.Contains("SubForm(5)", output);
		Assert.Contains(Play.Data().manualTexts_[0].Split('\n')[0], output);
		Assert.Contains("このゲームについて", Play.Last(output));
	}

	[Fact]
	public void SiteOpensTheBrowserFromTheBaseMenu()
	{
		string site = "asked: browser " + GameDefines.URL_SITE;
		Assert.Contains(site, Play.Last(Play.Game("open 2", "soft 11")));
	}

	[Fact]
	public void HighScoreBoxSavesAndShowsTheRanking()
	{
		string folder = Play.NewFolder();
		Play.RunIn(folder, NewGame());
		Play.Data().SetHighScore(42);
		Play.Data().SaveSystem();
		string output = Play.RunIn(folder, NewGame("open 50", "touch 120 270"));
		Assert.Contains("ハイスコア", output);
		Assert.Contains("asked: ranking id 1 mode 1", Play.Last(output));
		Assert.True(Play.Data().ExistSaveData());
	}

	// What the simulation and the screens leave running: a grown field, an entered contest, a rank-up challenge,
	// a second staff member's development, a town item and a held corner (the new game has the applicants).
	static void Running(main.AppData d)
	{
		game.Map map = d.scene_.GetTownMap();
		game.Hatake field = map.PutBuilding(19, 6, 5).hatake_;
		field.SetHatakeData(d.hatakeData_[0], true);
		field.state_ = 5;
		field.SetBonusParam(0, 7);
		d.contest_ = new game.Contest(d.contestData_[1], 6, 5);
		d.GetFirstResident().ToRankup();
		game.Human second = new game.Human(0, 3) { map_ = map };
		map.PutBuilding(78, 7, 3).SetResident(second);
		d.humans_.AddElement(second);
		second.ToSoubiKaihtasu(0, new[] { new[] { 0, 1 } });
		map.uniqueItem_[1] = d.itemData_[8];
		map.uniqueItemFrame_[1] = 900;
		map.cornerList_[2] = d.cornerData_[1];
	}

	[Fact]
	public void SaveThenContinueRestoresTheGame()
	{
		Play.Game(Running, BUILD_AND_SAVE);
		main.AppData saved = Play.Data();
		int buildings = saved.scene_.GetTownMap().buildings_.Size();
		int votes = saved.contest_.point_;
		Assert.Equal(2200, saved.GetMoney());
		// A restart, then つづきから on the save choice.
		string output = Play.RunIn(main.AppData.saveFolder_, "ok", "ok");
		Assert.Contains("GameForm", Play.Last(output));
		main.AppData d = Play.Data();
		Assert.NotSame(saved, d);
		Assert.Equal(2200, d.GetMoney());
		game.Map map = d.scene_.GetTownMap();
		Assert.Equal(buildings, map.buildings_.Size());
		game.Human first = d.GetFirstResident();
		Assert.Equal("Hanako", first.name_);
		game.Hatake field = map.GetMapChip(6, 5).GetBuilding().hatake_;
		Assert.Equal((5, 10 + 7), (field.state_, field.GetParam(0, true)));
		Assert.Same(d.contestData_[1], d.contest_.data_);
		Assert.Equal((6, 5, votes), (d.contest_.xi_, d.contest_.yi_, d.contest_.point_));
		Assert.Same(first, d.rankup_.human_);
		game.Human second = d.GetResidentList().ElementAt(1);
		Assert.Same(second, map.GetMapChip(7, 3).GetBuilding().resident_);
		Assert.Equal(0, second.soubi_kaihtasu_id_);
		Assert.Equal(new[] { 0, 1 }, second.soubi_zairyou_.Single());
		Assert.Same(d.itemData_[8], map.uniqueItem_[1]);
		Assert.Equal(900, map.uniqueItemFrame_[1]);
		Assert.Same(d.cornerData_[1], map.cornerList_[2]);
		Assert.Equal((2, "スタッフ5"), (d.employHuman_.Size(), ((game.Human)d.employHuman_.ElementAt(1)).name_));
	}

	[Fact]
	public void NewGameOverASaveDeletesItOrGoesBack()
	{
		string folder = Play.NewFolder();
		Play.RunIn(folder, NewGame(BUILD_AND_SAVE));
		// はじめから -> いいえ -> back: the title, no new game.
		Assert.StartsWith("> soft 3\nforms: TitleForm\n", Play.Last(Play.RunIn(folder, "ok", "touch 300 340", "touch 150 220", "soft 3")));
		// データを消してはじめから -> yes -> 85 with new names and 仕事3; the save is gone.
		Play.RunIn(folder, "ok", "touch 300 365", "touch 50 220", "ok", "text Ranch", "touch 120 100", "text Taro", "touch 120 145", "right", "touch 120 370");
		main.AppData data = Play.Data();
		Assert.Equal("Ranch", data.save_.strs[0]);
		Assert.Equal("Taro", data.GetFirstResident().name_);
		Assert.Equal(3000, data.GetMoney());
		Assert.Equal(80, data.GetFirstResident().home_.GetModelId());	// 仕事3's house
		Assert.Equal(2, data.employHuman_.Size());	// the applicants of the new-game settings
		Assert.False(data.ExistSaveData());
	}

	[Fact]
	public void ClearPointsWriteCarryOverAndMoneyCarriesToTheNextGame()
	{
		string folder = Play.NewFolder();
		Play.RunIn(folder, NewGame(BUILD_AND_SAVE));
		// One cleared achievement (3 points), saved into the game.
		Play.Data().zissekiData_[0].state_ = 2;
		Play.Data().SaveGame(false);
		// Continue, clear: the points screen, then yes to the high-score prompt and the closing talk.
		string output = Play.RunIn(folder, "ok", "ok", "open 87", "wait 400", "ok", "ok", "ok", "ok");
		Assert.Contains("asked: ranking id 1 mode 1", Play.Last(output));
		long score = Play.Data().GetHighScore();
		Assert.True(score >= 3);
		Assert.Contains("合計 " + score + "pt", output);
		Assert.Equal(2200, Play.Data().sysSave_.lngs[4]);
		Assert.NotEmpty(Play.Data().sysSave_.bins[4]);
		game.Human carried = Play.Data().GetFirstResident();
		// Enough clear points for the staff (300) and money (150) rows.
		Play.Data().SetHighScore(450);
		Play.Data().SaveSystem();
		// New game over the save: carry-over screen, take スタッフの能力 (row 1) and お金 (row 6), 決定, then 85.
		Play.RunIn(folder, "ok", "touch 300 340", "touch 50 220", "ok", "touch 100 95", "touch 100 215", "touch 100 365",
			"ok", "text Farm", "touch 120 100", "text Taro", "touch 120 370");
		Assert.Equal(3000 + 2200, Play.Data().GetMoney());
		game.Human first = Play.Data().GetFirstResident();
		Assert.Equal("Taro", first.name_);
		Assert.Equal((carried.param0_, carried.param1_, carried.param2_, carried.param3_), (first.param0_, first.param1_, first.param2_, first.param3_));
	}

	[Fact]
	public void HighScoreOfAClearIsKeptWhenTheCarryOverIsNotUpdated()
	{
		// Carry-over data from an earlier clear; いいえ to updating it, はい to the high score (it saves).
		Play.Game(d => d.sysSave_.bins[4] = new sbyte[] { 0 }, "open 87", "wait 400", "ok", "touch 150 200", "ok");
		long score = Play.Data().GetHighScore();
		Assert.True(score >= 3);
		Play.RunIn(main.AppData.saveFolder_, "quit");
		Assert.Equal(score, Play.Data().GetHighScore());
	}
}
