/*
 * Shared state and helpers of SubForm, one form class that plays many screens, chosen by type_ in
 * the constructor. Each frame, Update runs the base touch decoding and the tick counters, then
 * moves the cursor of the fixed-size menus, then calls the type's Update1 handler, and advances
 * frame_ only when the handler left it alone. Factories such as MakeDialog, MakeTalkForm and
 * CreateLobi build a form and then fill the fields its type reads. The drawing helpers paint boxes
 * and windows centred in the VIEW_ rectangle and return their rectangles as int arrays for the
 * caller's layout. InitBuild and UpdateZissekiShopList fill the list fields (element counts,
 * columns, view height, row pitch). ScrollList and AddScrollListTouch then read those fields, so a
 * list must be set up before it is scrolled or touched.
 */
namespace form {
using System;
using bririlin.unity.ui;

// Fields, constants, the constructor, the Update/Draw overrides and the shared helpers of the sub forms.
public partial class SubForm : MyFormBase
{
	// Type ids (0..89, one slot each; the literal ids fill the other slots). They also stand for plain numbers in the screens.
	public const int TYPE_BUILD_INFO = 13;
	public const int TYPE_RESIDENT_LIST = 15;
	public const int TYPE_SHOP_MENU = 17;
	public const int TYPE_BUILD_GROUP_LIST = 18;
	public const int TYPE_GET_ITEM = 19;
	public const int TYPE_ITEM_SHOP = 21;
	public const int TYPE_AISYOU_LIST = 22;
	public const int TYPE_AISYOU_DETAIL_LIST = 23;
	public const int TYPE_BUILD_INFO2 = 25;
	public const int TYPE_NEW_CUSTOMER = 27;
	public const int TYPE_NEW_SOUBI = 28;
	public const int TYPE_NOTES = 29;
	public const int TYPE_ZISSEKI_GET = 31;
	public const int TYPE_SOUBI_HENKOU = 38;
	public const int TYPE_SOUBI_LIST = 39;
	public const int TYPE_SOUBI_KAIHATSU_CONFIRM = 40;
	public const int TYPE_SOUBI_KAIHATSU = 41;
	public const int TYPE_JOB_RANKUP = 43;
	public const int TYPE_NEW_HATAKE = 44;
	public const int TYPE_EVENT_ZENGAMEN = 45;
	public const int TYPE_HATAKE_LEVEL_UP = 46;
	public const int TYPE_MANZOKU_LEVEL_UP = 47;
	public const int TYPE_TUUSAN_RAIJYOUSYASUU = 48;
	public const int TYPE_INFO_MENU = 49;
	public const int TYPE_NENMATSU_RANKING = 54;
	public const int TYPE_CONTEST_LIST = 55;
	public const int TYPE_CONTEST_CONFIRM = 56;
	public const int TYPE_CONTEST_RESULT = 57;
	public const int TYPE_HANBAI_SHISETSU_LIST = 62;
	public const int TYPE_BUILD_CONFIRM = 65;
	public const int TYPE_RESIDENT_MENU = 68;
	public const int TYPE_ITEM_KOUKA_KODOMO = 71;
	public const int TYPE_CORNER_LIST_SEASON = 72;
	public const int TYPE_CORNER_LIST = 73;
	public const int TYPE_TAIKAI_LIST = 75;
	public const int TYPE_BOUSHI_SENTAKU = 77;
	public const int TYPE_BUILD_GROUP_HATAKE_LIST = 78;
	public const int TYPE_BUILD_GROUP_BUILDING_LIST = 79;
	public const int TYPE_CHARA_CATEGORY_LIST = 81;
	public const int TYPE_HUKUSOU_MENU = 82;
	public const int TYPE_HUKUSOU_SENTAKU1 = 83;
	public const int TYPE_HUKUSOU_SENTAKU2 = 84;
	public const int TYPE_CLEARPOINT = 87;
	public const int TYPE_HIKITSUGI = 88;
	public const int TYPE_LOBI = 89;
	/// <summary>
	/// MakeConfigData allocates one row for each id below this value, so a type id of 90 or more
	/// has no configData_ row.
	/// </summary>
	public const int TYPES_NUM = 90;

	public const int AISYOU_DETAIL_LIST_H = 90;
	public const int DLGID_TICKET_PATROL = 300;
	public const int SOUBI_LIST3_W = 150;
	public const int SOUBI_LIST3_STEP_X = 170;
	public const int WINDOW_WIDTH = 240;
	public const int WINDOW_HEIGHT = 300;
	public const int BUILD_GROUP_HATAKE_LIST_TOP = 61;
	public const int ITEM_LIST_STEP_X = 76;
	public const int ZISSEKI_SHOP_LIST_STEP_X = 100;
	public const int CORNER_LIST_SEASON_W = 120;
	public const int CORNER_LIST_SEASON_STEP_X = 60;
	public const int TAIKAI_LIST_W = 138;
	public const int TAIKAI_LIST_STEP_X = 141;

	// DrawWindow: flag for the inner box, and the indexes of the returned rectangle values.
	public const int WNDFLAG_BOX = 1;
	/// <summary>
	/// Title bar height; DrawWindow also keeps the inner box top at least this far below the window
	/// top.
	/// </summary>
	public const int WINDOW_TITLE_H = 22;
	/// <summary>
	/// These follow the order of DrawWindow's returned array: 0 x, 1 y, 2 w, 3 h, 4 x + w, 5 y + h,
	/// then the inner box's edges and size, which are filled even without WNDFLAG_BOX.
	/// </summary>
	public const int WNDRET_LEFT = 0;
	public const int WNDRET_TOP = 1;
	public const int WNDRET_WIDTH = 2;
	public const int WNDRET_BOTTOM = 5;
	public const int WNDRET_BOX_LEFT = 6;
	public const int WNDRET_BOX_TOP = 7;
	public const int WNDRET_BOX_RIGHT = 8;
	public const int WNDRET_BOX_BOTTOM = 9;
	public const int WNDRET_BOX_WIDTH = 10;
	public const int WNDRET_BOX_HEIGHT = 11;

	// Touch commands of the sub forms (value >> 16).
	public const int TOUCH_BUILD_TAB = 5;
	public const int TOUCH_SELECT2 = 12;

	/// <summary>
	/// Indexes into the parallel CONFIG_ arrays below, each of which has one entry for each of
	/// these five settings.
	/// </summary>
	public const int CONFIG_QUALITY = 0;
	public const int CONFIG_SPEED = 1;
	public const int CONFIG_BGM = 2;
	public const int CONFIG_SE = 3;
	public const int CONFIG_ORIENTATION = 4;
	public static readonly string[] CONFIG_NAMES = { LT("画質"), LT("速度"), LT("BGM"), LT("SE"), LT("画面回転") };
	/// <summary>
	/// BGM and SE have empty name arrays, so their values have no text here; each other setting has
	/// one name per value.
	/// </summary>
	public static readonly string[][] CONFIG_VALUE_NAMES = {
		new string[] { LT("速度優先"), LT("画質優先") },
		new string[] { LT("ふつう"), LT("はやい") },
		new string[0],
		new string[0],
		new string[] { LT("しない"), LT("する") },
	};
	public static readonly int[] CONFIG_VALUES = { 1, 2, 3, 4, 5 };
	/// <summary>
	/// For the two-choice settings this equals the count of their names in CONFIG_VALUE_NAMES.
	/// </summary>
	public static readonly int[] CONFIG_VALUE_MAX = { 2, 2, 6, 6, 2 };
	public static readonly bool[] CONFIG_VALUE_REVERSE = { true, false, false, false, false };

	// Menu ids of AddMenu: 1 save, 2 config, 3 manual, 5 end, 6 title; 7..9 the start menu (type 63).
	public static readonly string[] MENU_STR = {
		string.Empty, LT("セーブ"), LT("設定"), LT("遊び方"), string.Empty, LT("ゲーム終了"),
		LT("タイトルへ戻る"), LT("つづきから"), LT("はじめから"), LT("データを消してはじめから")
	};
	public static readonly string[] BUTTONSTR_HAI_IIE = { LT("はい"), LT("いいえ") };

	// Soft labels {left, right} per type, as indexes into AppData.softLabels_. Right 3 closes.
	internal static readonly int[][] configData_ = MakeConfigData();

	/// <summary>
	/// Every type starts at {0, 3}, and single ids are then overwritten. Ids 0, 3, 8 and
	/// TYPE_EVENT_ZENGAMEN get {0, 0}, so they show no closing right label.
	/// </summary>
	private static int[][] MakeConfigData()
	{
		int[][] t = new int[TYPES_NUM][];
		for (int i = 0; i < t.Length; i++) {
			t[i] = new int[] { 0, 3 };
		}
		t[0] = new int[] { 0, 0 };
		t[3] = new int[] { 0, 0 };
		t[TYPE_EVENT_ZENGAMEN] = new int[] { 0, 0 };
		t[8] = new int[] { 0, 0 };
		t[2] = new int[] { 11, 3 };
		t[10] = new int[] { 12, 3 };
		// The left values written with TYPE_ names are plain label indexes: this row is {25, 3}
		// because TYPE_BUILD_INFO2 is 25.
		t[12] = new int[] { TYPE_BUILD_INFO2, 3 };
		t[14] = new int[] { 1, 3 };
		t[35] = new int[] { TYPE_SOUBI_KAIHATSU, 3 };
		t[TYPE_BUILD_INFO] = new int[] { TYPE_SOUBI_KAIHATSU, 3 };
		t[50] = new int[] { TYPE_NEW_HATAKE, 3 };
		t[51] = new int[] { TYPE_SHOP_MENU, 3 };
		t[TYPE_RESIDENT_LIST] = new int[] { TYPE_AISYOU_LIST, 3 };
		t[TYPE_SOUBI_LIST] = new int[] { TYPE_AISYOU_LIST, 3 };
		t[TYPE_BUILD_GROUP_HATAKE_LIST] = new int[] { TYPE_AISYOU_LIST, 3 };
		t[TYPE_BUILD_GROUP_BUILDING_LIST] = new int[] { TYPE_AISYOU_LIST, 3 };
		return t;
	}

	// Form machinery
	internal int type_;
	internal main.AppData apdat_;
	internal Canvas canvas_;
	internal FormManager formMan_;
	/// <summary>
	/// The view rectangle that windows, menus and lists are laid out in; it must be set before any
	/// drawing helper or list setup runs.
	/// </summary>
	internal int VIEW_W, VIEW_H, VIEW_X, VIEW_Y;
	internal int _oldViewW, _oldViewH;
	internal bool untilActiveHide_;
	internal int wait_;
	/// <summary>
	/// Update and Draw add one and take % int.MaxValue, so these run 0..int.MaxValue - 1 and wrap
	/// to 0 instead of going negative.
	/// </summary>
	internal int update_, loopCounter_, draw_;
	internal int jingle_ = -1;

	// Dialog protocol
	internal SubForm dialog_;
	internal int result_ = -1;
	internal int dialogId_;
	/// <summary>
	/// Stays -1 while no entry is taken; FrameMenuCursor stops moving the cursor once it holds
	/// anything else.
	/// </summary>
	internal int selectMenu_ = -1;
	internal string[] selectButtons_;
	internal int menuCommand_ = -1;
	/// <summary>
	/// Entries {menuId, flag} in the order AddMenu added them; entry i is DrawMenu's box i and
	/// select_ value i.
	/// </summary>
	internal int[][] menus_;
	internal int saveState_;

	// Counters and values
	internal int frame_, frame2_, frame3_, frame4_, frame5_, step_;
	/// <summary>
	/// pagesNum_ starts at 1, so a form that never sets pages reports one page; SetEvent and
	/// UpdateZissekiShopList overwrite it.
	/// </summary>
	internal int page_, pagesNum_ = 1;
	internal int value0_, value1_, value2_, value3_, value4_;
	internal bool skip_;
	/// <summary>
	/// Talk state from SetTalk: the next talk row, the speaking chara index and the line being
	/// shown.
	/// </summary>
	internal int nextIndex_ = -1, humanCharaIndex_, textIdx_;
	internal int buildCategory_;

	// List and scroll state
	internal int numElements_, numMaxElements_, numMaxViewW_ = 1, numMaxViewH_, listViewH_, listBoxHeight_, space_;
	/// <summary>
	/// touchScroll_ is the list offset in pixels, kept at 0 or below by ScrollList; scrollValue_ is
	/// the first visible row that ScrollList derives from it.
	/// </summary>
	internal int scrollValue_, touchScroll_;
	internal float touchScrollSpeed_, touchScrollDecimal_, touchDragDistance_;

	// Data
	internal game.Human human_;
	internal data.Character chara_;
	internal data.ChipModel chipModel_;
	internal data.HatakeData hatakedata_;
	internal game.MapChip mapchip_;
	internal data.ContestData contestData_;
	internal game.Equip equip_;
	internal game.ItemKouka itemKouka_;
	internal java.util.Vector ary1_, ary2_, ary3_, ary4_;
	internal int[] list1_, list2_;
	internal int[][] qlist1_;
	/// <summary>
	/// Rows {owned count or -2/-1, model id} per category, filled by InitBuild; DecodeTouch ignores
	/// tab touches while this is null.
	/// </summary>
	internal int[][][] buildList_;
	/// <summary>
	/// Indexed by event id, not by page; SetEvent fills an empty slot with a new ResourceManager.
	/// </summary>
	internal ResourceManager[] resEvents_;
	internal int[] eventIds_;
	internal string[] eventTexts_;
	internal int[] eventAnim_;
	internal string text_ = string.Empty, text2_;
	internal string[] textAry_;
	internal string talkArg_;
	internal TextLayout textLay_;

	/// <summary>
	/// The factories set every other field after this, so each field holds its initializer value
	/// until its type's factory or init runs.
	/// </summary>
	public SubForm(int type)
	{
		type_ = type;
		id_ = 3;
	}

	// One frame: touch decoding (base), ticks, the menu cursor, then the type's handler.
	// Handlers that keep frame_ themselves change it; for the others frame_ advances here.
	public override bool Update()
	{
		// The base decodes touches first, so a tab or row touch from this frame is visible to the
		// cursor code and to the handler.
		base.Update();
		update_ = (update_ + 1) % int.MaxValue;
		loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
		// Runs before Update1 so the handler sees this frame's cursor move.
		FrameMenuCursor();
		// Snapshot used to tell whether Update1 assigned frame_. A handler that writes back the
		// same value it had counts as no change, so frame_ still advances.
		int frame = frame_;
		bool ret = Update1();
		if (frame_ == frame) {
			frame_ = (frame_ + 1) % int.MaxValue;
		}
		return ret;
	}

	public override void Draw(Graphics g)
	{
		draw_ = (draw_ + 1) % int.MaxValue;
		_draw(g);
	}

	protected override void DecodeTouch(int value)
	{
		base.DecodeTouch(value);
		// Example: value 0x00050002 gives cmd 5 (TOUCH_BUILD_TAB) and n 2, which switches to build
		// category 2.
		int cmd = value >> 16;
		int n = value & 0xFFFF;
		// After the mask n is never negative, so only the upper bound is checked. The switch
		// resets the count to the new category's rows and scrolls back to the top with the first
		// cell selected.
		if (cmd == TOUCH_BUILD_TAB && buildList_ != null && n < buildList_.Length) {
			buildCategory_ = n;
			numElements_ = numMaxElements_ = buildList_[n].Length;
			select_ = 0;
			touchScroll_ = 0;
			scrollValue_ = 0;
		} else if (cmd == TOUCH_SELECT2) {
			select2_ = n;
		}
	}

	public bool IsMenu()
	{
		// Wider than GetMenuCount's set: type 2 counts as a menu here but gets no cursor from
		// FrameMenuCursor, because it moves through FrameMenu.
		return type_ == 2 || type_ == 63 || type_ == 50 || type_ == TYPE_SHOP_MENU || type_ == TYPE_INFO_MENU
			|| type_ == TYPE_RESIDENT_MENU || type_ == TYPE_HUKUSOU_MENU;
	}

	// Entry count of the menu types whose handler waits for SELECT on select_ (type 2 uses FrameMenu).
	private int GetMenuCount()
	{
		// Type 63's count follows the entries added with AddMenu; the other counts are fixed.
		if (type_ == 63) {
			return menus_ == null ? 0 : menus_.Length;
		}
		if (type_ == TYPE_SHOP_MENU || type_ == TYPE_HUKUSOU_MENU) {
			return 3;
		}
		if (type_ == TYPE_INFO_MENU) {
			return 6;
		}
		if (type_ == 50) {
			return 5;
		}
		// Any other type gives 0, which turns FrameMenuCursor off.
		return type_ == TYPE_RESIDENT_MENU ? 2 : 0;
	}

	/// <summary>
	/// Moves select_ on a grid of cols columns, wrapping at both ends. UP (131072) and DOWN
	/// (524288) step a whole row, LEFT (65536) and RIGHT (262144) step one entry and only act in
	/// two-column menus. The else-if chain takes at most one key per frame.
	/// </summary>
	private void FrameMenuCursor()
	{
		int n = GetMenuCount();
		if (n == 0 || selectMenu_ != -1) {
			return;
		}
		int cols = type_ == TYPE_INFO_MENU || type_ == 50 ? 2 : 1;
		int s = select_;
		if (canvas_.CheckKeyRepeat(131072)) {
			s -= cols;
		} else if (canvas_.CheckKeyRepeat(524288)) {
			s += cols;
		} else if (cols > 1 && canvas_.CheckKeyRepeat(65536)) {
			s--;
		} else if (cols > 1 && canvas_.CheckKeyRepeat(262144)) {
			s++;
		}
		// C#'s % keeps the sign of s, hence the + n. Example with n 6, cols 2, s 1: UP gives -1,
		// and (-1 % 6 + 6) % 6 = 5, so the cursor lands on the last entry.
		select_ = (s % n + n) % n;
	}

	// The message dialog (type 1): text and buttons; result_ = the chosen button index.
	public static SubForm MakeDialog(string message)
	{
		return MakeDialog(message, null, 0);
	}

	public static SubForm MakeDialog(string message, string[] buttons)
	{
		return MakeDialog(message, buttons, 0);
	}

	/// <summary>
	/// With buttons null the single OK button from InitDialog stays; select is the button
	/// highlighted first.
	/// </summary>
	public static SubForm MakeDialog(string message, string[] buttons, int select)
	{
		SubForm dlg = new SubForm(1);
		// The empty button string makes InitDialog use the OK label.
		dlg.InitDialog(message, string.Empty);
		if (buttons != null) {
			dlg.selectButtons_ = buttons;
		}
		dlg.select_ = select;
		return dlg;
	}

	// Text and the single button (empty = "OK") of a message-style dialog.
	public void InitDialog(string message, string button)
	{
		text_ = message;
		// A null button throws here, since its Length is read.
		selectButtons_ = new string[] { button.Length > 0 ? button : LT("OK") };
	}

	// The talk window (type 0) on AppData.talks_[talkIndex]; humanId -1 = none.
	public static SubForm MakeTalkForm(int talkIndex, string talkArg, int humanId)
	{
		SubForm f = new SubForm(0);
		f.talkArg_ = talkArg;
		if (humanId != -1) {
			// The Human is looked up once here and kept by the form.
			f.human_ = main.AppData.GetInstance().GetHuman(humanId);
		}
		f.textLay_ = new TextLayout();
		// SetTalk writes into textLay_, so the layout (200 by 60, 4 pixels between lines) must
		// exist before the call below.
		f.textLay_.SetSize(200, 60);
		f.textLay_.SetLineSpace(4);
		f.SetTalk(talkIndex);
		return f;
	}

	// Same row format as the chain in Update1: "chara\tnext\tline1\tline2...".
	private void SetTalk(int index)
	{
		string text = main.AppData.talks_[index];
		if (talkArg_ != null) {
			text = bririlin.unity.util.StringUtil.Replace(text, talkArg_);
		}
		string[] split = bririlin.unity.util.StringUtil.Split(text, "\t");
		int idx = java.lang.JInteger.ParseInt(split[0]);
		// A chara field of -1 means the chara stored in save_.ints[8]; with no save, or -1 stored
		// there, index 0 is used.
		if (idx == -1) {
			idx = main.AppData.GetInstance().save_ != null ? main.AppData.GetInstance().save_.ints[8] : -1;
		}
		humanCharaIndex_ = idx == -1 ? 0 : idx;
		nextIndex_ = java.lang.JInteger.ParseInt(split[1]);
		// Fields from the third on are the lines, so a row needs at least three fields or
		// textAry_[0] throws. Example: "4\t-1\tHi\tBye" gives chara 4, next -1 and the lines Hi
		// and Bye.
		textAry_ = new string[split.Length - 2];
		Array.Copy(split, 2, textAry_, 0, split.Length - 2);
		textIdx_ = 0;
		textLay_.SetText(textAry_[0]);
	}

	public static SubForm CreateLobi(int kind, int rankingNo)
	{
		SubForm f = new SubForm(TYPE_LOBI);
		f.value1_ = kind;
		f.value2_ = rankingNo;
		return f;
	}

	// Event page: the resources of eventIds_[page], its text slot and a fresh reveal.
	public void SetEvent(int page)
	{
		// page indexes eventIds_, and the id found there indexes resEvents_, so resEvents_ must be
		// longer than the largest id.
		int id = eventIds_[page];
		if (resEvents_[id] == null) {
			resEvents_[id] = new ResourceManager();
		}
		// The text slots are made once, one per page, and kept across page changes.
		if (eventTexts_ == null) {
			eventTexts_ = new string[eventIds_.Length];
		}
		eventAnim_ = new int[] { 0 };
		pagesNum_ = eventIds_.Length;
		// A handler that calls this while frame_ is nonzero keeps frame_ at 0 for this frame. If
		// frame_ was already 0, Update sees no change and moves it to 1.
		frame_ = 0;
	}

	public void AddMenu(int id, int flag)
	{
		// Copies into an array one longer on every call; entries keep the order they were added.
		int n = menus_ == null ? 0 : menus_.Length;
		int[][] menus = new int[n + 1][];
		for (int i = 0; i < n; i++) {
			menus[i] = menus_[i];
		}
		menus[n] = new int[] { id, flag };
		menus_ = menus;
	}

	// Type 2's menu: UP/DOWN move, SELECT returns the chosen {menuId, flag}.
	// A confirm that came from the extra row (select2_, the photo row) is not a menu entry.
	public int[] FrameMenu()
	{
		int n = menus_.Length;
		if (canvas_.CheckKeyRepeat(131072)) {
			select_ = (select_ - 1 + n) % n;
		} else if (canvas_.CheckKeyRepeat(524288)) {
			select_ = (select_ + 1) % n;
		} else if (canvas_.CheckKeyPulse(1048576) && select2_ != 0) {
			select2_ = 0;
		} else if (canvas_.CheckKeyPulse(1048576) && select_ >= 0 && select_ < n) {
			return menus_[select_];
		}
		return null;
	}

	public void DrawMenu(Graphics g, int cols)
	{
		// Cells share 160 pixels, centred in the view, starting 60 below its top; each box is w -
		// 4 wide and 32 high, rows 36 apart. Example: cols 2 gives w 80, so entry 3 sits in column
		// 1, row 1, at y = VIEW_Y + 96.
		int w = 160 / cols;
		int h = 32;
		for (int i = 0; i < menus_.Length; i++) {
			int x = VIEW_X + (VIEW_W - w * cols) / 2 + i % cols * w;
			int y = VIEW_Y + 60 + i / cols * (h + 4);
			int[] r = DrawMenuBox(g, x, y, w - 4, h);
			g.SetColor(i == select_ ? Graphics.GetColorOfRGB(200, 60, 0) : Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(MENU_STR[menus_[i][0]], r[0] + r[2] / 2, r[1] + r[3] / 2, Graphics.HCENTER | Graphics.VCENTER);
			// Under the value >> 16 scheme this is touch command 2 with the entry index in the low
			// bits.
			surface.GameView.AddTouch(g, 32, r[0], r[1], r[2], r[3], 131072 | i);
		}
	}

	public int[] DrawMenuBox(Graphics g, int x, int y, int w, int h)
	{
		return DrawBox(g, x, y, w, h, Graphics.GetColorOfRGB(186, 109, 8), Graphics.GetColorOfRGB(255, 236, 211));
	}

	/// <summary>
	/// A 1-pixel frame: the whole rectangle in frameColor, then the inside inset by 1 on each side
	/// in color. The returned {x, y, w, h} is the outer rectangle.
	/// </summary>
	private int[] DrawBox(Graphics g, int x, int y, int w, int h, int frameColor, int color)
	{
		g.SetColor(frameColor);
		g.FillRect(x, y, w, h);
		g.SetColor(color);
		g.FillRect(x + 1, y + 1, w - 2, h - 2);
		return new int[] { x, y, w, h };
	}

	public int[] DrawWindow(Graphics g, int w, int h, string title, int boxSide, int boxTop, int boxBottom, int flags)
	{
		return DrawWindow(g, w, h, title, boxSide, boxTop, boxBottom, flags, 0, 0);
	}

	// A window centred in the view with a title bar; WNDFLAG_BOX adds the inner box (boxSide from the
	// sides, boxTop from the window top but below the title, boxBottom from the bottom). pages > 0 shows "page/pages".
	public int[] DrawWindow(Graphics g, int w, int h, string title, int boxSide, int boxTop, int boxBottom, int flags, int page, int pages)
	{
		// Integer division centres the window; an odd leftover pixel goes to the right or bottom.
		// Example: VIEW_W 240 and w 200 put x at VIEW_X + 20.
		int x = VIEW_X + (VIEW_W - w) / 2;
		int y = VIEW_Y + (VIEW_H - h) / 2;
		DrawBox(g, x, y, w, h, Graphics.GetColorOfRGB(96, 64, 24), Graphics.GetColorOfRGB(255, 245, 225));
		DrawBox(g, x, y, w, WINDOW_TITLE_H, Graphics.GetColorOfRGB(96, 64, 24), Graphics.GetColorOfRGB(0, 151, 15));
		if (title != null) {
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(title, x + w / 2, y + WINDOW_TITLE_H / 2, Graphics.HCENTER | Graphics.VCENTER);
		}
		if (pages > 0) {
			// page is 0-based: page 0 of 3 prints 1/3.
			g.DrawString((page + 1) + "/" + pages, x + w - 4, y + WINDOW_TITLE_H / 2, Graphics.RIGHT | Graphics.VCENTER);
		}
		int bl = x + boxSide;
		// Example: boxTop 10 still starts the box 22 below the window top, under the title bar.
		int bt = y + Math.Max(boxTop, WINDOW_TITLE_H);
		int br = x + w - boxSide;
		int bb = y + h - boxBottom;
		if ((flags & WNDFLAG_BOX) != 0) {
			DrawBox(g, bl, bt, br - bl, bb - bt, Graphics.GetColorOfRGB(193, 147, 98), Graphics.GetColorOfRGB(255, 255, 255));
		}
		// The inner box values are returned even when WNDFLAG_BOX is clear, so callers can lay out
		// in that area without drawing the box.
		return new int[] { x, y, w, h, x + w, y + h, bl, bt, br, bb, br - bl, bb - bt };
	}

	public int[] DrawWindowFull(Graphics g, string title, int boxSide, int boxBottom)
	{
		// Flags 0: only the inner box's rectangle is returned, with its top at the title bar.
		return DrawWindow(g, VIEW_W, VIEW_H, title, boxSide, 0, boxBottom, 0);
	}

	public int[] DrawListTitleBar(Graphics g, int x, int y, int w, int h)
	{
		return DrawBox(g, x, y, w, h, Graphics.GetColorOfRGB(96, 64, 24), Graphics.GetColorOfRGB(255, 225, 174));
	}

	public int[] DrawListRow(Graphics g, int x, int y, int w, int h)
	{
		return DrawBox(g, x, y, w, h, Graphics.GetColorOfRGB(193, 147, 98), Graphics.GetColorOfRGB(255, 255, 255));
	}

	public int[] DrawChipModelPanel(Graphics g, int x, int y, int w, int h, data.ChipModel model, int frame, bool selected)
	{
		return DrawChipModelPanel(g, x, y, w, h, model == null ? -1 : model.id_, frame, selected, false, false, false);
	}

	// The facility panel: its box and the model's name; id -1 is an empty panel.
	public int[] DrawChipModelPanel(Graphics g, int x, int y, int w, int h, int modelId, int frame, bool selected, bool back, bool cursor, bool small)
	{
		int[] r = DrawBox(g, x, y, w, h, Graphics.GetColorOfRGB(96, 64, 24),
			selected || cursor ? Graphics.GetColorOfRGB(255, 236, 160) : Graphics.GetColorOfRGB(220, 240, 255));
		if (modelId >= 0) {
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(apdat_.chipModels_[modelId].name_, x + w / 2, y + h - 2, Graphics.HCENTER | Graphics.BOTTOM);
		}
		return r;
	}

	public void DrawMonthlySales(Graphics g, int x, int y, int value, int kind, int max)
	{
		g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
		// The value is capped at max, then drawn right-aligned 180 pixels right of x.
		g.DrawString(Math.Min(value, max), x + 180, y + 4, Graphics.RIGHT | Graphics.TOP);
	}

	public int GetBoxFooterY(int boxBottom)
	{
		return boxBottom - 40;
	}

	// Frames into phase n of an animation whose phases start every period frames (<= 0: not yet).
	public int GetAnimationFrame(int frame, int period, int n)
	{
		// Example: frame 25, period 10, n 2 gives 5, five frames into phase 2.
		return frame - period * n;
	}

	public int GetLinesNum()
	{
		// Rows rounded up: 7 elements at 3 per row give 3 rows.
		return numMaxViewW_ <= 0 ? numElements_ : (numElements_ + numMaxViewW_ - 1) / numMaxViewW_;
	}

	// Keeps the selected row in view and the offset inside the list; scrollValue_ = first visible row.
	public void ScrollList(int pitch, int gap, bool loop, bool horizontal)
	{
		// Only a selection inside the list pulls the view. With select_ -1 (as
		// UpdateZissekiShopList leaves it) only the clamp below applies.
		if (select_ >= 0 && select_ < numElements_ && numMaxViewW_ > 0) {
			int row = select_ / numMaxViewW_;
			// A row whose top is above the view is scrolled to the top. A row whose bottom (pitch
			// minus the trailing gap) is below listViewH_ is scrolled to the bottom.
			if (row * pitch + touchScroll_ < 0) {
				touchScroll_ = -row * pitch;
			} else if ((row + 1) * pitch - gap + touchScroll_ > listViewH_) {
				touchScroll_ = listViewH_ - (row + 1) * pitch + gap;
			}
		}
		// The content height is lines times pitch minus the last gap; max is how far it exceeds
		// the view, or 0 if it fits. Example: 10 lines, pitch 70, gap 4, view 200 give 496, so
		// touchScroll_ stays in -496..0.
		int max = Math.Max(0, GetLinesNum() * pitch - gap - listViewH_);
		touchScroll_ = Math.Min(0, Math.Max(-max, touchScroll_));
		// Truncates: touchScroll_ -150 with pitch 70 gives row 2.
		scrollValue_ = -touchScroll_ / pitch;
	}

	// A list cell's touch, clipped to the list view. The first tap selects the row, a tap on the selected row confirms.
	public void AddScrollListTouch(Graphics g, int x, int y, int w, int h, int listY, int viewH, int index, int kind)
	{
		// The touch is clipped to the list band listY..listY + viewH; a cell wholly outside the
		// band gets no touch.
		int y0 = Math.Max(y, listY);
		int y1 = Math.Min(y + h, listY + viewH);
		if (y1 <= y0) {
			return;
		}
		// Shift binds tighter than |, so the value is the command in the high 16 bits and the
		// index in the low.
		int value = index == select_ ? TOUCH_SELECT_DECIDE << 16 | index : TOUCH_SELECT << 16 | index;
		surface.GameView.AddTouch(g, kind, x, y0, w, y1 - y0, value);
	}

	// Type 10's build list per category: {owned count, model id} of each unlocked model by sort_,
	// then the relocate {-2} and remove {-1} entries in the first category.
	public void InitBuild()
	{
		// Three categories. Models with category 3 or more are skipped, and a negative category
		// goes to 0.
		java.util.Vector[] cats = new java.util.Vector[3];
		for (int i = 0; i < cats.Length; i++) {
			cats[i] = new java.util.Vector();
		}
		for (int i = 0; i < apdat_.chipModels_.Length; i++) {
			data.ChipModel cm = apdat_.chipModels_[i];
			if (cm == null || cm.state_ != 1 || cm.category_ >= cats.Length) {
				continue;
			}
			java.util.Vector cat = cats[Math.Max(cm.category_, 0)];
			int at = cat.Size();
			// Insertion sort: walks back past entries with a larger sort_, so equal sort_ values
			// keep table order. Example: with sorts 1 and 3 in place, a new 2 goes between them.
			while (at > 0 && apdat_.chipModels_[((int[])cat.ElementAt(at - 1))[1]].sort_ > cm.sort_) {
				at--;
			}
			// haveChipModels_ needs an entry for every model index i.
			cat.InsertElementAt(new int[] { apdat_.haveChipModels_[i], i }, at);
		}
		// Added after the sorted models, so these two always end the first category.
		cats[0].AddElement(new int[] { -2, 0 });
		cats[0].AddElement(new int[] { -1, 0 });
		buildList_ = new int[cats.Length][][];
		for (int i = 0; i < cats.Length; i++) {
			buildList_[i] = new int[cats[i].Size()][];
			for (int j = 0; j < cats[i].Size(); j++) {
				buildList_[i][j] = (int[])cats[i].ElementAt(j);
			}
		}
		// The list band is the view minus 35 pixels above and 42 below.
		listViewH_ = VIEW_H - 35 - 42;
		numElements_ = numMaxElements_ = buildList_[buildCategory_].Length;
		// Columns of 103 pixels; example: VIEW_W 240 gives (240 - 19 + 8) / 103 = 2. Rows are 70
		// pixels, the 66 box plus 4 space.
		numMaxViewW_ = (VIEW_W - 19 + 8) / 103;
		numMaxViewH_ = listViewH_ / 70;
		listBoxHeight_ = 66;
		space_ = 4;
		// Pulls select_ back when the category has fewer entries than before; a negative select_
		// is left as it is.
		if (select_ >= numElements_) {
			select_ = 0;
		}
	}

	// Type 60: ary1_ = pages (Vector<ZissekiShopData>) of the offered items, 6 a page.
	public void UpdateZissekiShopList()
	{
		java.util.Vector pages = new java.util.Vector();
		java.util.Vector<data.ZissekiShopData> page = null;
		for (int i = 0; i < apdat_.zissekiShopData_.Length; i++) {
			data.ZissekiShopData d = apdat_.zissekiShopData_[i];
			if (d == null || d.state_ != 1) {
				continue;
			}
			// A new page starts at the first offered item and after every sixth: 13 items give
			// pages of 6, 6 and 1.
			if (page == null || page.Size() >= 6) {
				page = new java.util.Vector<data.ZissekiShopData>();
				pages.AddElement(page);
			}
			page.AddElement(d);
		}
		// With nothing offered, one empty page exists, so page_ 0 and pagesNum_ 1 stay valid.
		if (pages.Size() == 0) {
			pages.AddElement(new java.util.Vector<data.ZissekiShopData>());
		}
		ary1_ = pages;
		// A page_ past the end, after the items got fewer, returns to the first page.
		if (page_ >= pages.Size()) {
			page_ = 0;
		}
		pagesNum_ = pages.Size();
		listViewH_ = VIEW_H - 61 - 42;
		numElements_ = numMaxElements_ = ((java.util.Vector)pages.ElementAt(page_)).Size();
		numMaxViewW_ = 1;
		listBoxHeight_ = 40;
		space_ = 2;
		// Rows that fit at 42 pixels each, the 40 box plus 2 space.
		numMaxViewH_ = listViewH_ / (listBoxHeight_ + space_);
		touchScroll_ = 0;
		// No row is selected after a rebuild, so ScrollList only clamps the offset.
		select_ = -1;
	}
}

}
