using System.Linq;
using Xunit;

public class StaffJobsTests
{
	// Shop menu -> 建築する -> その他 tab -> スタッフの家 -> 建てる, placed at cell 7,3 next to the road.
	static readonly string[] BUILD_HOUSE = { "open TYPE_SHOP_MENU", "ok", "ok", "ok", "ok", "touch 200 15", "touch 160 130", "ok", "touch 60 370", "tap 7 3", "soft 3" };
	// Info menu -> スタッフ一覧 -> the first staff's card (12).
	static readonly string[] CARD = { "open TYPE_INFO_MENU", "touch 50 120", "ok" };

	static string Run(params string[][] parts)
	{
		return Play.Game(parts.SelectMany(p => p).ToArray());
	}

	static game.Human First()
	{
		return Play.Data().GetFirstResident();
	}

	// The map tap on the new house -> BUILD_INFO -> 14 (its first-time talk closed) -> 雇う (sel 100): the new game's first applicant.
	static readonly string[] HIRE = { "tap 7 3", "ok", "ok", "touch 60 370" };

	// A new game, the setup on its AppData (standing in for what the player or the simulation did), the house, the commands.
	static string Run(System.Action<main.AppData> setup, params string[] commands)
	{
		return Play.Game(setup, BUILD_HOUSE.Concat(commands).ToArray());
	}

	[Fact]
	public void HiringAtANewHouseThenDismissingTheNewStaff()
	{
		// 閉じる on the empty house's details closes them; with no applicant left 14 says so.
		Assert.StartsWith("> touch 120 370\nforms: GameForm\n", Play.Last(Run(BUILD_HOUSE, new[] { "tap 7 3", "touch 120 370" })));
		Assert.Contains("応募がありませんでした。", Play.Last(Run(d => d.employHuman_.RemoveAllElements(), "tap 7 3", "ok")));
		// The fee (680 and up) is more than the 500 left.
		Assert.Contains("お金が足りません。", Play.Last(Run(d => d.SubMoney(2000, 0), HIRE)));
		Assert.Equal(1, Play.Data().humans_.Size());
		// Hired: the first hire's talk, then the new staff's; the two talks closed, the map shows the history line, the staff list two rows.
		string[] steps = Run(BUILD_HOUSE, HIRE, new[] { "ok", "ok", "open TYPE_INFO_MENU", "touch 50 120" }).Split("\n> ");
		Assert.Contains("スタッフを雇いました。", steps[^5]);
		Assert.Contains("よろしくお願いします！", steps[^4]);
		Assert.Contains("drawn: スタッフ4さんを雇用しました!\n", steps[^1]);
		Assert.Contains("drawn: ▶Hanako 仕事2 ランク1\ndrawn: スタッフ4 仕事1 ランク1\n", steps[^1]);
		Assert.NotNull(Play.Data().scene_.GetTownMap().GetMapChip(7, 3).GetBuilding().resident_);
		Assert.Equal(1, Play.Data().employHuman_.Size());
		Assert.Equal(2500, Play.Data().GetMoney());	// 14 only checks the fee
		// The new staff's card -> メニュー -> お別れ -> talk -> はい.
		string output = Run(BUILD_HOUSE, HIRE, new[] { "ok", "ok", "open TYPE_INFO_MENU", "touch 50 120", "touch 50 70", "touch 170 330", "touch 100 200", "ok", "touch 70 200" });
		Assert.Contains("お別れするのですか…？", output.Split("\n> ")[^3]);
		Assert.Contains("今までありがとうございました。", Play.Last(output));
		Assert.Equal(1, Play.Data().humans_.Size());
		Assert.Null(Play.Data().scene_.GetTownMap().GetMapChip(7, 3).GetBuilding().resident_);
	}

	[Fact]
	public void StaffListOpensTheCardAndShowsTheStaffOnTheMap()
	{
		string output = Run(CARD);
		Assert.Contains("スタッフ詳細", Play.Last(output));
		Assert.Contains("Hanako", Play.Last(output));
		// The list's second view shows each staff's 体力.
		output = Play.Game("open TYPE_INFO_MENU", "touch 50 120", "soft 22");
		Assert.Contains("drawn: ▶Hanako 体力 " + First().GetParam(0, true) + "\n", Play.Last(output));
		output = Run(CARD, new[] { "soft 25" });
		Assert.StartsWith("> soft 25\nforms: GameForm\n", Play.Last(output));
	}

	[Fact]
	public void RenameAndLooksAndHatChangeTheStaff()
	{
		string output = Run(CARD, new[] { "touch 60 330", "ok", "text Taro" });
		Assert.Equal("Taro", First().name_);
		Assert.Contains("Taro", Play.Last(output));
		// 見た目を変更する -> スタッフ -> the third look -> 決定; 帽子を変更する -> the second hat -> 決定.
		output = Run(CARD, new[] { "touch 60 330", "touch 100 180", "ok", "touch 100 90", "touch 120 370", "touch 60 330", "touch 100 230", "touch 100 65", "touch 120 370" });
		Assert.Equal(2, First().characterIndex_);
		Assert.Equal(1, First().accessory_);
		Assert.Contains("drawn: 見た目 スタッフ3\ndrawn: 帽子 帽子2\n", Play.Last(output));
	}

	[Theory]
	[InlineData("text 　", "空白以外で入力してください")]
	[InlineData("text Ta\tro", "利用できない文字があります")]
	[InlineData("text mybanword", "不可使用禁用词")]
	public void RenameRefusesBadNames(string input, string message)
	{
		string output = Run(CARD, new[] { "touch 60 330", "ok", input });
		Assert.Contains(message, Play.Last(output));
		Assert.Equal("Hanako", First().name_);
	}

	[Fact]
	public void MovingHouseAndTheFirstStaffCannotBeDismissed()
	{
		// メニュー -> 引っ越し -> tap the new house -> 引っ越す.
		Run(BUILD_HOUSE, CARD, new[] { "touch 170 330", "touch 100 150", "tap 7 3", "touch 60 370" });
		Assert.Equal(7, First().home_.xi_);
		Assert.Same(First(), Play.Data().scene_.GetTownMap().GetMapChip(7, 3).GetBuilding().resident_);
		Assert.Null(Play.Data().scene_.GetTownMap().GetMapChip(5, 3).GetBuilding().resident_);
		// メニュー -> お別れ: refused, and closing the notice keeps the staff.
		string output = Run(CARD, new[] { "touch 170 330", "touch 100 200", "ok" });
		Assert.Contains("最初のスタッフとは\\nお別れできません。", output.Split("\n> ").First(b => b.StartsWith("touch 100 200")));
		Assert.Equal(1, Play.Data().humans_.Size());
		Assert.NotNull(First().home_);
	}

	[Fact]
	public void JobRankUpChallengeThenRankUp()
	{
		// 挑戦する pays 1500 (rank 1) and starts the challenge; the result's two pages end it: 装備 opens, and so
		// does the next challenge (3000 for rank 2).
		string[] challenge = { "touch 170 370", "touch 60 370", "ok", "ok" };
		string[] rankup = { "open TYPE_JOB_RANKUP human=0", "ok", "ok", "ok", "touch 60 370", "soft 3" };
		string output = Play.Game(d => d.AddMoney(3000, 0), CARD.Concat(challenge).Concat(rankup).Concat(challenge).ToArray());
		Assert.Contains("装備変更", output);
		game.Human h = First();
		Assert.Equal(2, h.jobRank_);
		Assert.Equal(new[] { 3, 3, 3 }, new[] { h.paramSub0_, h.paramSub1_, h.paramSub2_ });
		Assert.Same(h, Play.Data().rankup_.human_);
		Assert.Equal(6000 - 1500 - 3000, Play.Data().GetMoney());
	}

	[Fact]
	public void EquipmentDevelopmentThenTheFinishedPiece()
	{
		// 装備 -> slot 1 -> 道具1 -> extra slot: 写真0 x1 -> 開発する.
		string[] develop = { "touch 60 370", "touch 100 50", "ok", "touch 120 125", "ok", "ok", "touch 60 370", "ok", "soft 3" };
		Run(CARD, develop);
		game.Human h = First();
		Assert.Equal(0, h.soubi_kaihtasu_id_);
		Assert.Equal(1, Play.Data().GetZaikoNum(0, false));
		Assert.Equal(new[] { 0, 1 }, h.soubi_zairyou_.Single());
		string[] finish = { "open TYPE_SOUBI_KAIHATSU human=" + h.id_ + " value1=0", "ok", "wait 200", "ok", "ok", "ok", "ok" };
		Run(CARD, develop, finish);
		h = First();
		Assert.Equal(-1, h.soubi_kaihtasu_id_);
		Assert.Equal("道具1", h.equip_[0].equipData_.name_);
		Assert.Equal(1, Play.Data().equipData_[0].num_);
		// A second piece for the full slot: 42 -> 入れ替える.
		string output = Run(finish, finish);
		Assert.Contains("入れ替える", Play.Last(output));
		Assert.Equal(2, Play.Data().equipData_[0].num_);
		output = Run(finish, finish, new[] { "touch 60 370" });
		Assert.StartsWith("> touch 60 370\nforms: GameForm\n", Play.Last(output));
		Assert.Equal("道具1", First().equip_[0].equipData_.name_);
	}
}
