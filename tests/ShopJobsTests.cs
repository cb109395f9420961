using System.Linq;
using Xunit;

public class ShopJobsTests
{
	// The map's menu bar opens the shop menu; ok closes its first-visit talk.
	static readonly string[] SHOP = { "open TYPE_SHOP_MENU", "ok" };
	// 50 -> 実績 -> 30, close its talk, OK on the cleared row at the top (reward: 10 photos of kind 3).
	static readonly string[] CLAIM = { "open 50", "right", "ok", "ok", "ok" };
	// The present banner needs a year passed and six animals (the simulation); its touch sets select2_.
	static readonly string[] BANNER = { "open TYPE_SHOP_MENU select2=1", "ok", "ok" };

	static string[] Cat(params string[][] parts)
	{
		return parts.SelectMany(p => p).ToArray();
	}

	static string Game(params string[][] parts)
	{
		return Play.Game(Cat(parts));
	}

	[Fact]
	public void ItemShopBuysForPhotosThenRefusesWithoutThem()
	{
		// アイテムショップ, 肥料 costs 5 photos of kind 0 (all there are); then buy it again.
		string output = Game(SHOP, new[] { "down", "ok", "ok", "touch 100 70", "touch 100 70", "ok" });
		Assert.Contains("1個手に入れました!!", output);
		Assert.Contains("写真が足りません。", Play.Last(output));
		Assert.Equal(0, Play.Data().GetZaikoNum(0, false));
		Assert.Equal(1, Play.Data().itemData_[0].GetStock());
	}

	[Fact]
	public void ItemShopRefusesBeyondTheCap()
	{
		// Three 肥料セット from the fureai shop fill 肥料 to its cap of 9; the item shop then refuses it.
		string output = Game(SHOP, new[] { "down", "down", "ok", "ok", "touch 100 142", "touch 100 142", "touch 100 142",
			"soft 3", "open TYPE_SHOP_MENU", "down", "ok", "ok", "touch 100 70" });
		Assert.Contains("これ以上購入できません。", Play.Last(output));
		Assert.Equal(9, Play.Data().itemData_[0].GetStock());
		Assert.Equal(5, Play.Data().GetZaikoNum(0, false));
	}

	[Fact]
	public void ItemShopPlaceableItemGoesToBuildModeOnTheEnlargedMap()
	{
		// 置物 (10 photos of kind 3, bought after an achievement reward).
		string output = Game(CLAIM, new[] { "ok", "ok", "ok" }, SHOP, new[] { "down", "ok", "ok", "touch 100 142" });
		string last = Play.Last(output);
		Assert.Contains("forms: GameForm\n", last);
		Assert.Contains("建築", last);
		Assert.Contains("x1-8", last);
		Assert.Equal(5, Play.Data().GetZaikoNum(3, false));
		Assert.Equal(1, Play.Data().itemData_[3].GetStock());
	}

	[Fact]
	public void FureaiShopSpendsMoneyUntilItRunsShort()
	{
		// 肥料セット (300), お店を広げる (1000, opens level 1), えさセット (500) x3, then 肥料セット again.
		string output = Game(SHOP, new[] { "down", "down", "ok", "ok", "touch 100 142", "touch 100 166",
			"touch 100 190", "touch 100 190", "touch 100 190", "touch 100 142" });
		Assert.Contains("お金が足りません。", Play.Last(output));
		Assert.Equal(200, Play.Data().GetMoney());
		Assert.Equal(3, Play.Data().itemData_[0].GetStock());
		Assert.Equal(9, Play.Data().itemData_[1].GetStock());
		Assert.Equal(2, Play.Data().zissekiShopData_[3].state_);
	}

	[Fact]
	public void SampleAppPresentWithoutTheAppOffersTheSite()
	{
		string output = Game(BANNER);
		Assert.Contains("asked: browser " + GameDefines.URL_SITE, Play.Last(output));
		Assert.Equal(0, Play.Data().save_.ints[51]);
		Assert.Equal(0, Play.Data().itemData_[8].GetStock());
	}

	[Fact]
	public void SampleAppPresentWithTheAppGivesItemsAndFurniture()
	{
		main.AppData.installedAppli_ = true;
		try {
			string last = Play.Last(Game(BANNER));
			Assert.Contains("SubForm(19) SubForm(11) SubForm(11)", last);
			Assert.Contains("『家具10』</co>の\\n設置できる数が", last);
		} finally {
			main.AppData.installedAppli_ = false;
		}
		main.AppData d = Play.Data();
		Assert.Equal(5, d.itemData_[8].GetStock());
		Assert.Equal(1, d.save_.ints[51]);
		foreach (int m in new[] { 9, 10 }) {
			Assert.Equal(1, d.chipModels_[m].state_);
			Assert.Equal(1, d.haveChipModels_[m]);
		}
	}

	[Fact]
	public void UsingATownWideItemTakesASlotAndOnePiece()
	{
		// Tickets come with the sample-app present; 26 lists them, OK uses the first.
		main.AppData.installedAppli_ = true;
		try {
			Game(BANNER, new[] { "open 26", "ok" });
		} finally {
			main.AppData.installedAppli_ = false;
		}
		main.AppData d = Play.Data();
		Assert.Same(d.itemData_[8], d.scene_.GetTownMap().uniqueItem_[0]);
		Assert.Null(d.scene_.GetTownMap().uniqueItem_[1]);
		Assert.Equal(4, d.itemData_[8].GetStock());
	}

	[Fact]
	public void AchievementsClaimOneRowThenAllOnThePage()
	{
		// The claim pays 10 photos of kind 3 with a popup; closing it re-checks the rest (実績3 cleared),
		// and まとめて受け取る (sel 1000) claims that one.
		string output = Game(CLAIM);
		Assert.Contains("SubForm(31)", Play.Last(output));
		Assert.Contains("写真3 x10", Play.Last(output));
		Game(CLAIM, new[] { "ok", "ok", "ok", "touch 120 370" });
		main.AppData d = Play.Data();
		Assert.Equal(3, d.zissekiData_[6].state_);
		Assert.Equal(3, d.zissekiData_[2].state_);
		Assert.Equal(15, d.GetZaikoNum(3, false));
		Assert.Equal(15, d.GetZaikoNum(2, false));
	}

	[Fact]
	public void DevelopmentMaterialsAreSetAsideThenGivenBackOnCancel()
	{
		// スタッフ一覧 -> card -> 装備 -> slot 1 -> 道具1 (3 of kind 0, 2 of kind 1) -> extra slot: the picker
		// shows the stock less what is set aside; one of kind 3 is added, then やめる.
		string output = Play.Game("open TYPE_INFO_MENU", "ok", "ok", "touch 50 360", "touch 50 45", "ok",
			"touch 50 120", "touch 50 94", "ok", "touch 170 360");
		string picker = output.Split("\n> ").First(b => b.StartsWith("touch 50 120"));
		Assert.Contains("写真0 2\n", picker);
		Assert.Contains("写真1 3\n", picker);
		Assert.Contains("写真3 x1", output);
		main.AppData d = Play.Data();
		foreach (int k in new[] { 0, 1, 3 }) {
			Assert.Equal(5, d.GetZaikoNum(k, false));
			Assert.Equal(5, d.GetZaikoNum(k, true));
		}
		Assert.Equal(-1, d.GetFirstResident().soubi_kaihtasu_id_);
	}
}
