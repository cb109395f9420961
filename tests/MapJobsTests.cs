using System.Linq;
using Xunit;

// Build, demolish / rearrange, facility details and products, facility list jump, event corner, and the
// build rules.
public class MapJobsTests
{
	// Shop menu -> 建築する -> build list (施設 tab), the two tutorial talks closed.
	static readonly string[] BUILD_LIST = { "open TYPE_SHOP_MENU", "ok", "ok", "ok", "ok" };
	// Entry positions in the 施設 tab: 売店, 食堂, イベントコーナー, 配置換え, 撤去.
	const string SHOP = "touch 60 60", DINER = "touch 170 60", CORNER = "touch 60 130", MOVE = "touch 170 130", REMOVE = "touch 60 200";
	// The build confirm's 建てる button.
	const string BUILD = "touch 60 370";

	static string Game(params string[][] parts)
	{
		return Play.Game(parts.SelectMany(p => p).ToArray());
	}

	static game.Building At(int xi, int yi)
	{
		return Play.Data().scene_.GetTownMap().GetMapChip(xi, yi).GetBuilding();
	}

	[Fact]
	public void BuildPlacesTheFacilityAndPaysItsPrice()
	{
		string output = Game(BUILD_LIST, new[] { "ok", BUILD, "tap 3 5", "tap 3 5" });
		Assert.Contains("ここには建てられません。", Play.Last(output));
		Assert.Equal(3000 - 800, Play.Data().GetMoney());
		Assert.Equal(20, At(3, 5).GetModelId());
		// With no mode a tap on the building opens its details; built by then, they have the 商品 / 組み合わせ pages.
		output = Game(BUILD_LIST, new[] { "ok", BUILD, "tap 3 5", "soft 3", "tap 3 5" });
		Assert.Contains("SubForm(13)", Play.Last(output));
		Assert.Contains("drawn: 商品\ndrawn: 組み合わせ\n", Play.Last(output));
	}

	[Fact]
	public void BuildIsRefusedWithoutTheMoney()
	{
		// Two diners (1200 each) leave 600; the confirm then refuses a third, and so does build mode.
		string output = Game(BUILD_LIST, new[] { DINER, DINER, BUILD, "tap 3 5", "tap 3 6", "soft 3",
			"open TYPE_SHOP_MENU", "ok", DINER, DINER, BUILD });
		Assert.Contains("資金が足りません", Play.Last(output));
		Assert.Equal(600, Play.Data().GetMoney());
		output = Game(BUILD_LIST, new[] { DINER, DINER, BUILD, "tap 3 5", "tap 3 6", "tap 3 7" });
		Assert.Contains("資金が足りません", Play.Last(output));
		Assert.Null(At(3, 7));
	}

	[Fact]
	public void DemolishAndRearrangeChangeTheMap()
	{
		Game(BUILD_LIST, new[] { "ok", BUILD, "tap 3 5", "tap 10 5", "soft 3",
			"open TYPE_SHOP_MENU", "ok", MOVE, MOVE, "tap 3 5", "tap 8 6", "soft 3",
			"open TYPE_SHOP_MENU", "ok", REMOVE, REMOVE, "tap 10 5", "tap 0 4" });
		Assert.NotNull(At(0, 4));	// the entrance stays
		Assert.Null(At(3, 5));
		Assert.Null(At(10, 5));
		Assert.Equal(20, At(8, 6).GetModelId());
	}

	[Fact]
	public void FacilityDetailsAndProductListShowTheProducts()
	{
		string output = Game(BUILD_LIST, new[] { "soft 12", "touch 60 330" });
		Assert.Contains("SubForm(13) SubForm(61)", Play.Last(output));
		Assert.Contains("商品2", Play.Last(output));
		output = Play.Game("open TYPE_INFO_MENU", "touch 170 230", "touch 60 60");
		Assert.Contains("SubForm(62) SubForm(61)", Play.Last(output));
		Assert.Contains("商品2", Play.Last(output));
	}

	[Fact]
	public void FacilityListJumpsToTheBuildingDetails()
	{
		string output = Game(BUILD_LIST, new[] { "ok", BUILD, "tap 3 5", "soft 3",
			"open TYPE_INFO_MENU", "touch 170 180", "touch 60 60", "touch 60 60", "soft 22", "touch 60 60", "ok" });
		Assert.Contains("forms: GameForm SubForm(13)\n", Play.Last(output));
		// Its two views: the place, the combinations there.
		string[] steps = output.Split("\n> ");
		Assert.Contains("drawn: ▶売店 (3,5)\n", steps[^4]);
		Assert.Contains("drawn: ▶売店 組み合わせ 0\n", steps[^3]);
		// The details carry the chip: the building's own products are listed.
		Assert.Contains("drawn: 商品\n", Play.Last(output));
	}

	[Fact]
	public void EventCornerIsHeldAtTheTappedCornerAndPaid()
	{
		// Then the corner's details list the slot with the event held there.
		string output = Game(BUILD_LIST, new[] { CORNER, CORNER, BUILD, "tap 3 5", "soft 3",
			"tap 3 5", "ok", "ok", "ok", "ok", "tap 3 5", "tap 3 5" });
		Assert.Contains("コーナー1 コーナー1\ndrawn: コーナー2 空き\n", Play.Last(output));
		Assert.Equal(3000 - 500 - 1000, Play.Data().GetMoney());
		Assert.Same(Play.Data().cornerData_[0], Play.Data().scene_.GetTownMap().cornerList_[0]);
	}
}
