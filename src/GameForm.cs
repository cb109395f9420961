namespace form {
using System;

// The town map: the current form under every SubForm. A map tap does what the mode says.
public class GameForm : MyFormBase
{
	const int MODE_NONE = 0;
	const int MODE_BUILD = 1;
	const int MODE_DESTRUCT = 2;
	const int MODE_CHANGE = 3;
	const int MODE_HIKKOSHI = 4;
	const int MODE_CONTEST = 5;
	const int MODE_CORNER = 6;
	// Flag of the event-corner facility models.
	const int FLAG_CORNER = 134217728;
	// The newest map history entries drawn under the map rows.
	const int HISTORY_LINES = 3;

	public int buildRotate_;
	public int buildEffectWait_;

	main.AppData apdat_;
	int mode_;
	int buildModelId_;
	int buildItemId_;
	game.Building changeBuilding_;
	game.Human human_;
	data.ContestData contestData_;
	int cornerSeason_;
	int cornerId_;
	game.MapChip viewChip_;
	int scale_ = 1;
	string[] offscreen_;

	public GameForm()
	{
		id_ = 1;
	}

	public override bool Init()
	{
		base.Init();
		apdat_ = main.AppData.GetInstance();
		if (viewChip_ == null && apdat_.GetFirstResident() != null) {
			viewChip_ = apdat_.GetFirstResident().home_.GetMapChip();
		}
		ResetOffscreen();
		return true;
	}

	void SetMode(int mode)
	{
		mode_ = mode;
		changeBuilding_ = null;
		ResetOffscreen();
	}

	public void BuildMode(int chipModelId, int itemId)
	{
		SetMode(MODE_BUILD);
		buildModelId_ = chipModelId;
		buildItemId_ = itemId;
	}

	public void DestructMode()
	{
		SetMode(MODE_DESTRUCT);
	}

	public void ChangeChipMode()
	{
		SetMode(MODE_CHANGE);
	}

	public void HikkoshiMode(game.Human human)
	{
		SetMode(MODE_HIKKOSHI);
		human_ = human;
	}

	// Looks for a place where the contest can be held; false when there is none.
	public bool ContestSelectMode(int contestId)
	{
		data.ContestData contestData = apdat_.contestData_[contestId];
		game.Map town = apdat_.scene_.GetTownMap();
		for (int i = 0; i < town.buildings_.Size(); i++) {
			game.Building b = (game.Building)town.buildings_.ElementAt(i);
			if (IsContestPlace(contestData, town, b.xi_, b.yi_)) {
				SetMode(MODE_CONTEST);
				contestData_ = contestData;
				return true;
			}
		}
		return false;
	}

	bool IsContestPlace(data.ContestData contestData, game.Map town, int xi, int yi)
	{
		int radius = (contestData.range_ - 1) / 2;
		if (contestData.IsHatake()) {
			return apdat_.GetAroundHatakeNum(town, xi, yi, radius, contestData) > 0;
		}
		return apdat_.GetAroundBuildingNum(town, xi, yi, radius) > 0;
	}

	public void EventCornerMode(int season, int cornerId, object option)
	{
		SetMode(MODE_CORNER);
		cornerSeason_ = season;
		cornerId_ = cornerId;
	}

	// Shows a resident: the view centres on the building the resident is at.
	public void StartCatch(game.Human human, bool follow)
	{
		viewChip_ = (human.visit_ != null ? human.visit_ : human.home_).GetMapChip();
		ResetOffscreen();
	}

	// Brings the chip into view, then opens the sub form on it or shows the town item in use.
	public void StartCatch3(game.MapChip chip, int zoom, int speed, SubForm subForm, data.ItemData item)
	{
		apdat_.RemoveAllSubForms();
		viewChip_ = chip;
		ResetOffscreen();
		if (subForm != null) {
			subForm.mapchip_ = chip;
			Push(subForm);
		} else if (item != null) {
			chip.map_.AddMapHistory(LT("<0>を使いました。", item.name_), null, -1, 0);
		}
	}

	public void Enlarge()
	{
		scale_ = 2;
		ResetOffscreen();
	}

	public void ResetOffscreen()
	{
		offscreen_ = null;
	}

	// A tap on town-map cell xi, yi. False when the game form is not on top or the cell is off the map.
	public bool Tap(int xi, int yi)
	{
		if (FormManager.GetInstance().GetTopForm() != this || buildEffectWait_ > 0) {
			return false;
		}
		game.Map town = apdat_.scene_.GetTownMap();
		game.MapChip chip = town.GetMapChip(xi, yi);
		if (chip == null) {
			return false;
		}
		game.Building b = chip.GetBuilding();
		if (mode_ == MODE_BUILD) {
			TapBuild(town, xi, yi);
		} else if (mode_ == MODE_DESTRUCT) {
			if (b == null) {
				return true;
			}
			if (b.GetHomeResident() != null) {
				Push(LT("スタッフが住んでいるので\n撤去できません。"));
				return true;
			}
			if (b.GetModel().type_ == game.Map.TYPE_IRIGUCHI) {
				Push(LT("入口は撤去できません。"));
				return true;
			}
			if (b.GetModel().Check(64)) {
				apdat_.haveChipModels_[b.GetModelId()]++;
			}
			town.RemoveBuilding(b);
			ResetOffscreen();
		} else if (mode_ == MODE_CHANGE) {
			if (changeBuilding_ == null) {
				changeBuilding_ = b;
				ResetOffscreen();
			} else {
				if (!town.MoveBuilding(changeBuilding_, xi, yi)) {
					Push(LT("ここには移動できません。"));
				}
				changeBuilding_ = null;
				ResetOffscreen();
			}
		} else if (mode_ == MODE_HIKKOSHI) {
			if (b == null || b.GetModel().type_ != 16 || b == human_.home_) {
				Push(LT("引っ越し先の家を選んでください。"));
				return true;
			}
			SetMode(MODE_NONE);
			SubForm sub = new SubForm(69);
			sub.human_ = human_;
			sub.mapchip_ = chip;
			Push(sub);
		} else if (mode_ == MODE_CONTEST) {
			if (!IsContestPlace(contestData_, town, xi, yi)) {
				Push(LT("ここでは開催できません。"));
				return true;
			}
			SetMode(MODE_NONE);
			SubForm sub = new SubForm(67);
			sub.contestData_ = contestData_;
			sub.value0_ = xi;
			sub.value1_ = yi;
			Push(sub);
		} else if (mode_ == MODE_CORNER) {
			TapCorner(town, b);
		} else if (b != null && b.GetHatakeData() != null) {
			// A planted field opens its detail, as the facility list does.
			SubForm sub = new SubForm(35);
			sub.mapchip_ = chip;
			sub.hatakedata_ = b.GetHatakeData();
			Push(sub);
		} else if (b != null) {
			SubForm sub = new SubForm(SubForm.TYPE_BUILD_INFO);
			sub.chipModel_ = b.GetModel();
			sub.mapchip_ = chip;
			Push(sub);
		}
		return true;
	}

	// Places the model and pays for it (an item build uses up the item); the mode lasts while it can be paid.
	void TapBuild(game.Map town, int xi, int yi)
	{
		data.ChipModel model = apdat_.chipModels_[buildModelId_];
		data.ItemData item = buildItemId_ >= 0 ? apdat_.itemData_[buildItemId_] : null;
		if (item != null && item.GetStock() <= 0) {
			SetMode(MODE_NONE);
			Push(LT("アイテムがありません。"));
			return;
		}
		if (item == null && model.Check(64) && apdat_.haveChipModels_[model.id_] <= 0) {
			SetMode(MODE_NONE);
			Push(LT("数が足りません\n既存の設置物を撤去して下さい"));
			return;
		}
		if (item == null && model.GetPrice() > apdat_.GetMoney()) {
			SetMode(MODE_NONE);
			Push(LT("資金が足りません"));
			return;
		}
		if (town.PutBuilding(model.id_, xi, yi) == null) {
			Push(LT("ここには建てられません。"));
			return;
		}
		if (item != null) {
			item.SubStock(1, false);
		} else {
			if (model.GetPrice() > 0) {
				apdat_.SubMoney(model.GetPrice(), 0);
			}
			if (model.Check(64)) {
				apdat_.haveChipModels_[model.id_]--;
			}
		}
		buildEffectWait_ = 10;
		ResetOffscreen();
	}

	// Holds the chosen event at a tapped event-corner facility, paying its price.
	void TapCorner(game.Map town, game.Building b)
	{
		if (b == null || !b.GetModel().Check(FLAG_CORNER)) {
			Push(LT("イベントコーナーを選んでください。"));
			return;
		}
		data.CornerData corner = apdat_.cornerData_[cornerId_];
		SetMode(MODE_NONE);
		if (apdat_.GetMoney() < corner.price_) {
			Push(LT("お金が足りません。"));
			return;
		}
		apdat_.SubMoney(corner.price_, 0);
		town.cornerList_[cornerSeason_] = corner;
	}

	public override bool Update()
	{
		if (buildEffectWait_ > 0) {
			buildEffectWait_--;
		}
		// Construction goes on a frame at a time.
		game.Map town = apdat_.scene_.GetTownMap();
		for (int i = 0; i < town.buildings_.Size(); i++) {
			game.Building b = (game.Building)town.buildings_.ElementAt(i);
			if (b.buildWait_ > 0) {
				b.buildWait_--;
			}
		}
		SetSoftLabel(-1, mode_ != MODE_NONE ? 3 : -1);
		if (mode_ != MODE_NONE && apdat_.IsPushSoftLabel(3)) {
			SetMode(MODE_NONE);
		}
		return true;
	}

	public override void Draw(bririlin.unity.ui.Graphics g)
	{
		string[] modeName = { LT("マップ"), LT("建築"), LT("撤去"), LT("配置換え"), LT("引っ越し"), LT("コンテスト会場選択"), LT("イベントコーナー") };
		int anchor = bririlin.unity.ui.Graphics.LEFT;
		g.DrawString(modeName[mode_], 4f, 4f, anchor);
		g.DrawString(LT("所持金") + " " + apdat_.GetMoney(), 4f, 20f, anchor);
		if (offscreen_ == null) {
			offscreen_ = MakeOffscreen();
		}
		for (int i = 0; i < offscreen_.Length; i++) {
			g.DrawString(offscreen_[i], 4f, 40f + i * 14, anchor);
		}
		java.util.Vector history = apdat_.scene_.GetTownMap().history_;
		int first = Math.Max(0, history.Size() - HISTORY_LINES);
		for (int i = first; i < history.Size(); i++) {
			g.DrawString((string)history.ElementAt(i), 4f, 40f + (offscreen_.Length + 1 + i - first) * 14, anchor);
		}
	}

	// The map cells around the view centre, one text row each: '#' a building, '*' the picked one, '.' empty.
	string[] MakeOffscreen()
	{
		game.Map town = apdat_.scene_.GetTownMap();
		int w = 16 / scale_;
		int h = 12 / scale_;
		int cx = viewChip_ != null ? viewChip_.xi_ : town.GetWidth() / 2;
		int cy = viewChip_ != null ? viewChip_.yi_ : town.GetHeight() / 2;
		int x0 = Math.Max(0, Math.Min(cx - w / 2, town.GetWidth() - w));
		int y0 = Math.Max(0, Math.Min(cy - h / 2, town.GetHeight() - h));
		string[] rows = new string[h + 1];
		rows[0] = "x" + x0 + "-" + (x0 + w - 1);
		for (int y = 0; y < h; y++) {
			System.Text.StringBuilder row = new System.Text.StringBuilder((y0 + y).ToString().PadLeft(3) + " ");
			for (int x = x0; x < x0 + w; x++) {
				game.MapChip chip = town.GetMapChip(x, y0 + y);
				game.Building b = chip != null ? chip.GetBuilding() : null;
				row.Append(b == null ? '.' : b == changeBuilding_ ? '*' : '#');
			}
			rows[y + 1] = row.ToString();
		}
		return rows;
	}
}
}
