using System.Collections.Generic;
using System.Linq;
using Xunit;

// Fields, things raised, growth results, customers, spot dictionary, farm rename.
public class FieldJobsTests
{
	// Shop -> 建築する -> 畑・牧場 tab -> 畑 -> 建てる, a field at 6,5; then a map tap on it -> BUILD_INFO ->
	// 育てるモノを選ぶ (32) -> 野菜1 (34) -> これにする -> 33 決定.
	static readonly string[] PLANT = { "open TYPE_SHOP_MENU", "ok", "ok", "ok", "ok", "touch 120 15", "ok", "touch 60 370",
		"tap 6 5", "soft 3", "tap 6 5", "ok", "touch 120 330", "ok", "touch 120 75", "touch 120 370", "ok", "touch 60 370", "ok" };

	// A 売店 at 7,5, next to the field.
	static readonly string[] SHOP = { "open TYPE_SHOP_MENU", "ok", "ok", "touch 60 370", "tap 7 5", "soft 3" };

	static game.Hatake Field()
	{
		return Play.Data().scene_.GetTownMap().GetMapChip(6, 5).GetBuilding().hatake_;
	}

	// `open 36` on the planted field (the map opens it when a field finishes), then OK through its steps, n times.
	static string[] Harvests(int n)
	{
		List<string> cmds = PLANT.ToList();
		for (int i = 0; i < n; i++) {
			cmds.Add("open 36 mapchip=6,5");
			cmds.AddRange(Enumerable.Repeat("ok", 12));
		}
		return cmds.ToArray();
	}

	[Fact]
	public void PlantingAFieldPaysThePriceAndSetsItsData()
	{
		// Then its details (as the map opened them before it was planted), and the facility list's fields (畑・牧場 tab, 畑) in both views.
		string[] steps = Play.Game(PLANT.Concat(new[] { "open TYPE_BUILD_INFO chipModel=19 mapchip=6,5", "soft 3", "open TYPE_INFO_MENU", "touch 170 180", "touch 120 15", "touch 60 60", "soft 22" }).ToArray()).Split("\n> ");
		Assert.Equal(3000 - 100 - 100, Play.Data().GetMoney());
		Assert.Same(Play.Data().hatakeData_[0], Field().data_);
		Assert.Contains("育てるモノ まだ何も育てていません", steps[^16]);
		Assert.Contains("育てるモノ 野菜1 Lv1", steps[^7]);
		Assert.Contains("▶野菜1 味10 量8 色6 香り4", steps[^2]);
		Assert.Contains("▶野菜1 Lv1 (6,5)", steps[^1]);
		// A map tap on the planted field -> 35 -> 作り直す -> 33 選び直す -> ページ2 -> 果物1 -> これにする -> 決定.
		Play.Game(PLANT.Concat(new[] { "tap 6 5", "touch 60 370", "touch 120 330", "touch 118 50", "touch 120 75", "touch 120 370", "touch 60 370" }).ToArray());
		Assert.Equal(3000 - 100 - 100 - 150, Play.Data().GetMoney());
		Assert.Same(Play.Data().hatakeData_[1], Field().data_);
	}

	[Fact]
	public void ThingsRaisedShowTheDetailAndCloseClearsNew()
	{
		string output = Play.Game("open TYPE_INFO_MENU", "touch 60 180", "touch 120 75", "soft 3", "soft 3");
		Assert.Contains("NEW 野菜1", output);
		Assert.Contains("野菜1 Lv1", output);
		Assert.DoesNotContain(Play.Data().hatakeData_, h => h != null && h.new_);
		// Opened on an animal house (動物小屋), the list shows the animals' page.
		output = Play.Game(d => d.scene_.GetTownMap().PutBuilding(18, 6, 5), "open 53 mapchip=6,5");
		Assert.Contains("動物1", Play.Last(output));
	}

	[Fact]
	public void GrowthResultSetsTheShownParamsAsBonusAndTheBest()
	{
		string output = Play.Game(Harvests(1));
		int taste = Field().GetParam(0, true);
		Assert.True(taste >= 12);	// 10 + 2 for the road next to the field
		Assert.Contains("味 " + taste + "\n", output);
		Assert.Equal(taste, Play.Data().save_.ints[30]);
		// A combination on a parameter past the nine field parameters adds nothing.
		output = Play.Game(d => d.combinationData_[1].hatakeParamType_ = 9, PLANT.Concat(SHOP).Concat(Harvests(1).Skip(PLANT.Length)).ToArray());
		Assert.Contains("味 " + taste + "\n", output);
	}

	[Fact]
	public void GrowthResultsLevelTheDataUpWithANotice()
	{
		string output = Play.Game(Harvests(26));
		Assert.True(Play.Data().hatakeData_[0].level_ >= 2);
		Assert.Contains("野菜1</co>のレベルが上がりました!!", output);
	}

	[Fact]
	public void CustomersListShowsTheCategoryAndClearsNew()
	{
		// The category's satisfaction, then its customers (the down key toggles).
		string[] steps = Play.Game("open TYPE_INFO_MENU", "touch 180 130", "ok", "down", "soft 3").Split("\n> ");
		Assert.Contains("満足Lv 1", steps[^3]);
		Assert.Contains("キャラ10", steps[^2]);
		Assert.False(Play.Data().characters_[10].new_);
		// The new-customer notice opens the list with the new customer marked.
		Assert.Contains("drawn: ▶キャラ10\n", Play.Last(Play.Game("open TYPE_NEW_CUSTOMER value1=10", "wait 100", "ok")));
	}

	[Fact]
	public void SpotDictionaryShowsAFoundCombinationAndClearsNew()
	{
		// A 売店 next to the vegetable field finds 組合せ2.
		string[] look = { "open TYPE_INFO_MENU", "touch 60 230", "touch 120 70", "soft 3", "soft 3" };
		string output = Play.Game(PLANT.Concat(SHOP).Concat(look).ToArray());
		Assert.Contains("組合せ2", output);
		Assert.Equal(1, Play.Data().combinationData_[1].state_);
		Assert.False(Play.Data().combinationData_[1].new_);
	}

	[Fact]
	public void OverallInfoRenamesTheFarm()
	{
		string output = Play.Game("open 50", "ok", "soft 17", "text Ranch");
		Assert.Contains("Ranch", Play.Last(output));
		Assert.Equal("Ranch", Play.Data().save_.strs[0]);
	}
}
