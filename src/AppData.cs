/*
 * Holds the whole game state in one object that GetInstance returns: master tables read from
 * tab-separated files under res, the player's running totals, zaiko counts, the town map, the
 * humans, and helpers for the form stack and drawing. NewGame builds a fresh state from
 * NewGame.tsv and TownMap.txt, and ApplyCarryOver can then lay the chosen blobs of sysSave_ over
 * it. SaveGame and LoadGame write and read one big-endian byte stream, so its sections must stay
 * in the same order on both sides. The constructor loads the tables and system.dat, and SaveGame
 * rewrites system.dat after each game file. The remaining methods count and sum over the tables
 * and the map for scripts, contests and menus, or wrap Graphics calls for boxes, numbers and
 * sprites.
 */
using System;
using System.IO;
using bririlin.unity.ui;

namespace main {

public class AppData
{
	/// <summary>
	/// Set by the constructor, so GetInstance returns the most recently built AppData, or null
	/// before any is built.
	/// </summary>
	private static AppData instance_;
	/// <summary>
	/// Comes from the SAVE_DIR environment variable when it is set, else a save folder under the
	/// current directory. Every save, system and delete path is built from it, while master data
	/// comes from ResPath instead.
	/// </summary>
	public static string saveFolder_ = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
	public static bool installedAppli_ = false;
	public static bool weakDrawDevice_ = false;
	private static System.Random random_ = new System.Random();

	public static readonly int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);
	public static readonly int COLOR_WHITE = Graphics.GetColorOfRGB(255, 255, 255);
	public static readonly int COLOR_BLUE = Graphics.GetColorOfRGB(0, 0, 255);
	public static readonly int COLOR_RED = Graphics.GetColorOfRGB(255, 0, 0);
	public static readonly int COLOR_AQUA = Graphics.GetColorOfRGB(0, 255, 255);
	public static readonly int COLOR_DARK_GRAY = Graphics.GetColorOfRGB(64, 64, 64);
	public const string NUM_PLUS = "+";
	public const string NUM_MUL = "×";
	public const string NUM_KO = "個";
	public const string NUM_NIN = "人";
	public const string NUM_KAI = "回";
	public const string NUM_HIKI = "匹";
	public static string[] SEASON_TEXT = { "春", "夏", "秋", "冬" };
	public static int[] softLabels_ = new int[100];
	/// <summary>
	/// Indexed by event id in ExecEvent; an entry stays null where Talk.tsv has no row with that
	/// id.
	/// </summary>
	public static string[] talks_;
	/// <summary>
	/// The talk that ExecEvent shows when the event id has no text of its own.
	/// </summary>
	private const int TALK_DEFAULT = 200;
	/// <summary>
	/// Length of zaiko_ and zaikoTemp_, and also the number of zaiko columns that NewGame reads
	/// from NewGame.tsv.
	/// </summary>
	private const int ZAIKO_KINDS = 8;
	/// <summary>
	/// SubForm type_ values that RemoveAllMenuForms takes off the stack.
	/// </summary>
	private static readonly int[] MENU_TYPES = { 2, 17, 49, 50, 63, 68, 82 };

	/// <summary>
	/// Per-game property set, created by NewGame or read by LoadGame, and written first in every
	/// save file.
	/// </summary>
	public bririlin.unity.util.Property save_;
	/// <summary>
	/// Kept across games in system.dat. SaveGame, ExistSaveData and DeleteSaveData take the slot
	/// from ints[10], the high score lives in lngs[0], and ApplyCarryOver reads its bins and
	/// lngs[4].
	/// </summary>
	public bririlin.unity.util.Property sysSave_ = new bririlin.unity.util.Property();
	/// <summary>
	/// Names the section SaveGame is writing, so after a thrown write it shows how far the save
	/// got; it reads "done" only once both files are written.
	/// </summary>
	public string saveLine_ = string.Empty;

	public data.ChipModel[] chipModels_;
	/// <summary>
	/// Indexed by chip model id and sized to chipModels_ by LoadTables. ApplyCarryOver unlocks a
	/// model whose count turns positive.
	/// </summary>
	public int[] haveChipModels_;
	public data.Character[] characters_;
	public data.CharaCategoryData[] charaCategoryData_;
	public data.CombinationData[] combinationData_;
	public data.ContestData[] contestData_;
	public data.CornerData[] cornerData_;
	public data.EquipData[] equipData_;
	public data.HatakeData[] hatakeData_;
	public data.ItemData[] itemData_;
	public data.JobData[] jobData_;
	public data.RankingData[] rankingData_;
	public data.SyouhinData[] syouhinData_;
	public data.TaikaiData[] taikaiData_;
	public data.VehicleData[] vehicleData_;
	public data.YuudouTextData[] yuudouTextData_;
	public data.ZissekiData[] zissekiData_;
	public data.ZissekiShopData[] zissekiShopData_;
	public data.BoushiData[] boushiData_;
	public string[] manualTexts_;

	public ResourceManager resCom_ = new ResourceManager();
	public ResourceManager resInterface_ = new ResourceManager();
	public ResourceManager resBody_ = new ResourceManager();
	public ResourceManager resBodyAnimal_ = new ResourceManager();
	public ResourceManager resChip_ = new ResourceManager();
	public ResourceManager resNum_ = new ResourceManager();
	public ResourceManager resVehicle_ = new ResourceManager();

	public form.GameForm frmGame_;
	public bririlin.unity.form.FormBase frmTitle_;
	public game.Scene scene_;
	public game.Contest contest_;
	public game.Rankup rankup_;
	/// <summary>
	/// Every human on the map; only those with type_ 0 count as residents and get saved.
	/// </summary>
	public java.util.Vector<game.Human> humans_ = new java.util.Vector<game.Human>();
	/// <summary>
	/// Untyped, so readers cast each element to game.Human. NewGame and the carry-over fill it with
	/// applicants.
	/// </summary>
	public java.util.Vector employHuman_ = new java.util.Vector();

	public long money_;
	public long monthSales_, yearSales_;
	public long monthCustomer_, yearCustomer_, totalCustomer_;
	public long monthManzoku_, yearManzoku_;
	/// <summary>
	/// zaiko_ holds the counts per kind and zaikoTemp_ what is set aside tentatively. LoadTables
	/// recreates both with ZAIKO_KINDS entries.
	/// </summary>
	public int[] zaiko_;
	public int[] zaikoTemp_;
	/// <summary>
	/// Base cap before GetZaikoLimit adds the per-level bonus; NewGame and LoadGame replace it.
	/// </summary>
	public int zaikoLimit_ = 30;
	/// <summary>
	/// Saved as exactly this many bytes, so changing the length changes the save layout, and files
	/// written with another length no longer read in step.
	/// </summary>
	public bool[] eventDone_ = new bool[1000];
	/// <summary>
	/// Per-category counts that ApplyCarryOver rebuilds; empty until then.
	/// </summary>
	public int[] hikitsugiCustomerFind_ = new int[0];
	/// <summary>
	/// Handed out by NextHumanId and stored in the save, so ids stay unique across a reload.
	/// </summary>
	public int nextHumanId_;
	public int lastSe_ = -1;
	public int lastBgm_ = -1;
	public string locale_ = "ja";

	public AppData()
	{
		// Assigned before loading, so anything these calls reach through GetInstance already sees
		// this object.
		instance_ = this;
		for (int i = 0; i < softLabels_.Length; ++i) {
			softLabels_[i] = i;
		}
		// Tables are loaded first, then system.dat; LoadSystem keeps the empty sysSave_ when there
		// is no system.dat.
		LoadTables();
		LoadSystem();
	}

	public static AppData GetInstance()
	{
		return instance_;
	}

	// ---- master data ----

	public static string ResPath(string fileName)
	{
		// Master files sit in a res folder beside the application's base directory, whatever the
		// current directory is.
		return Path.Combine(AppContext.BaseDirectory, "res", fileName);
	}

	/// <summary>
	/// Reads a tab-separated file into an array indexed by the id in column 0, and builds each row
	/// with make. Blank lines and lines starting with # are skipped. The array is sized to the
	/// largest id plus one, so gaps stay null and callers must skip null rows: ids 0, 2 and 5 give
	/// length 6 with nulls at 1, 3 and 4. A repeated id keeps the later row. An empty file gives a
	/// zero-length array, and ids must be non-negative integers.
	/// </summary>
	public static T[] LoadTable<T>(string fileName, Func<string[], T> make) where T : class
	{
		java.util.Vector<string[]> rows = new java.util.Vector<string[]>();
		int max = -1;
		foreach (string line in File.ReadAllLines(ResPath(fileName))) {
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			string[] cols = line.Split('\t');
			rows.AddElement(cols);
			// The first pass only collects rows and the highest id, because the array size is
			// unknown until the whole file has been read.
			max = Math.Max(max, int.Parse(cols[0]));
		}
		T[] table = new T[max + 1];
		for (int i = 0; i < rows.Size(); ++i) {
			string[] cols = rows.ElementAt(i);
			table[int.Parse(cols[0])] = make(cols);
		}
		return table;
	}

	private static string[] LoadTexts(string fileName)
	{
		// Rows come back as their raw column arrays, so column 0 is the id and the text follows
		// it.
		string[][] rows = LoadTable<string[]>(fileName, c => c);
		string[] texts = new string[rows.Length];
		for (int i = 0; i < rows.Length; ++i) {
			if (rows[i] != null) {
				// Columns after the id are joined back with tabs, because the split on tab cuts
				// any text that contains one. A literal backslash-n pair becomes a line break, and
				// a row holding only the id gives an empty string.
				texts[i] = string.Join("\t", rows[i], 1, rows[i].Length - 1).Replace("\\n", "\n");
			}
		}
		return texts;
	}

	public void LoadTables()
	{
		// Every table is read again, so earlier changes to rows are lost. NewGame and LoadGame
		// rely on this to start from clean rows before they apply their own state.
		chipModels_ = LoadTable("ChipModel.tsv", c => new data.ChipModel(c));
		// Counts start at zero, with one slot per chip model id.
		haveChipModels_ = new int[chipModels_.Length];
		characters_ = LoadTable("Character.tsv", c => new data.Character(c));
		charaCategoryData_ = LoadTable("CharaCategoryData.tsv", c => new data.CharaCategoryData(c));
		combinationData_ = LoadTable("CombinationData.tsv", c => new data.CombinationData(c));
		contestData_ = LoadTable("ContestData.tsv", c => new data.ContestData(c));
		cornerData_ = LoadTable("CornerData.tsv", c => new data.CornerData(c));
		equipData_ = LoadTable("EquipData.tsv", c => new data.EquipData(c));
		hatakeData_ = LoadTable("HatakeData.tsv", c => new data.HatakeData(c));
		itemData_ = LoadTable("ItemData.tsv", c => new data.ItemData(c));
		jobData_ = LoadTable("JobData.tsv", c => new data.JobData(c));
		rankingData_ = LoadTable("RankingData.tsv", c => new data.RankingData(c));
		syouhinData_ = LoadTable("SyouhinData.tsv", c => new data.SyouhinData(c));
		taikaiData_ = LoadTable("TaikaiData.tsv", c => new data.TaikaiData(c));
		vehicleData_ = LoadTable("VehicleData.tsv", c => new data.VehicleData(c));
		yuudouTextData_ = LoadTable("YuudouTextData.tsv", c => new data.YuudouTextData(c));
		zissekiData_ = LoadTable("ZissekiData.tsv", c => new data.ZissekiData(c));
		zissekiShopData_ = LoadTable("ZissekiShopData.tsv", c => new data.ZissekiShopData(c));
		boushiData_ = LoadTable("BoushiData.tsv", c => new data.BoushiData(c));
		talks_ = LoadTexts("Talk.tsv");
		manualTexts_ = LoadTexts("Manual.tsv");
		// The zaiko arrays are recreated here, which also clears any tentative set-aside amounts.
		zaiko_ = new int[ZAIKO_KINDS];
		zaikoTemp_ = new int[zaiko_.Length];
	}

	/// <summary>
	/// Returns the tab-split columns of the first NewGame.tsv line that starts with key plus a tab;
	/// column 0 is the key itself. The tab stops "zaiko" from matching the "zaikoLimit" line. The
	/// file is read again on every call.
	/// </summary>
	private static string[] GetSettings(string key)
	{
		return Array.Find(File.ReadAllLines(ResPath("NewGame.tsv")), l => l.StartsWith(key + "\t")).Split('\t');
	}

	private static string GetSetting(string key, int col)
	{
		return GetSettings(key)[col];
	}

	// ---- new game and carry-over ----

	public int NextHumanId()
	{
		// Post-increment: returns the current id and then advances, so from 0 the calls give 0, 1
		// and 2.
		return nextHumanId_++;
	}

	/// <summary>
	/// Builds a fresh game. It loads clean tables, takes the starting money and zaiko from
	/// NewGame.tsv, clears the counters and events, and builds the town from TownMap.txt. first
	/// becomes the only resident, in a home taken from its job's chip, and the applicants listed in
	/// the settings are added. contest_ and rankup_ are dropped, so nothing of a loaded game
	/// remains.
	/// </summary>
	public void NewGame(game.Human first, string farmName)
	{
		// Must come first, because it recreates zaiko_, which the loop below fills.
		LoadTables();
		save_ = new bririlin.unity.util.Property();
		save_.strs[0] = farmName;
		save_.ints[8] = first.characterIndex_;
		money_ = long.Parse(GetSetting("money", 1));
		monthSales_ = yearSales_ = monthCustomer_ = yearCustomer_ = totalCustomer_ = monthManzoku_ = yearManzoku_ = 0;
		zaikoLimit_ = int.Parse(GetSetting("zaikoLimit", 1));
		for (int i = 0; i < ZAIKO_KINDS; ++i) {
			// Column i + 1 of the zaiko line feeds kind i, so the line needs ZAIKO_KINDS values
			// after the key.
			zaiko_[i] = int.Parse(GetSetting("zaiko", i + 1));
		}
		eventDone_ = new bool[eventDone_.Length];
		hikitsugiCustomerFind_ = new int[0];
		humans_ = new java.util.Vector<game.Human>();
		employHuman_ = new java.util.Vector();
		contest_ = null;
		rankup_ = null;

		string[] lines = File.ReadAllLines(ResPath("TownMap.txt"));
		string[] size = lines[0].Split(' ');
		game.Map map = new game.Map(int.Parse(size[0]), int.Parse(size[1]));
		int hx = -1, hy = -1;
		// y counts map rows, which run one behind the file's line index because of the size line.
		for (int y = 0; y + 1 < lines.Length; ++y) {
			string row = lines[y + 1];
			for (int x = 0; x < row.Length; ++x) {
				char ch = row[x];
				// The H cell is only remembered here; its building is placed after the scene
				// exists. If the map has several H cells, the last one read wins.
				if (ch == 'H') {
					hx = x;
					hy = y;
				} else if (ch != '.') {
					// Any other character c is looked up as the setting "chip" + c, whose column 1
					// is the chip model id; a cell R uses the line that starts with chipR and a
					// tab.
					map.PutBuilding(int.Parse(GetSetting("chip" + ch, 1)), x, y);
				}
			}
		}
		scene_ = new game.Scene(map);
		game.Building home = map.PutBuilding(first.GetJobData().chip_, hx, hy);
		// Placed with no wait, so the home is ready from the start whatever PutBuilding set.
		home.buildWait_ = 0;
		first.home_ = home;
		first.map_ = map;
		// Home and resident point at each other, the same link ReadHuman restores on load.
		home.resident_ = first;
		humans_.AddElement(first);
		// The job applicants listed in the new-game settings.
		string[] applicants = GetSettings("applicants");
		// Column 0 is the key, so applicants start at column 1; each value is the character index
		// given to a new Human.
		for (int i = 1; i < applicants.Length; ++i) {
			employHuman_.AddElement(new game.Human(0, int.Parse(applicants[i])));
		}
	}

	// Applies the carry-over blobs of sysSave_ chosen on the TYPE_HIKITSUGI screen (its list2_: one
	// flag per menu row, rows in the order of the menu; row 6 is the money).
	public void ApplyCarryOver(int[] chosen)
	{
		// Maps each menu row to a bin of sysSave_: rows 0-5 go to bins 0-5, row 6 goes to money,
		// and rows 7-10 go to bins 6-9. A flag on row 8, for example, applies bin 7, the
		// combinationData_ states.
		int[] rowBins = { 0, 1, 2, 3, 4, 5, -1, 6, 7, 8, 9 };
		// chosen may be shorter than rowBins; rows past its end are simply not applied.
		for (int row = 0; row < chosen.Length; ++row) {
			if (chosen[row] == 0) {
				continue;
			}
			if (rowBins[row] == -1) {
				// Goes through AddMoney, so the carried sum also raises monthSales_ and
				// yearSales_.
				AddMoney(sysSave_.lngs[4], 1);
				continue;
			}
			int b = rowBins[row];
			sbyte[] d = sysSave_.bins[b];
			int p = 0;
			// Bin 1 has its own count-prefixed layout, which ApplyCarryOverResidents reads.
			if (b == 1) {
				ApplyCarryOverResidents(d);
				continue;
			}
			// Every other bin is a run of records until its bytes end. Each record starts with a
			// short row index and continues with that bin's fields.
			while (p < d.Length) {
				int idx = ReadShort(d, ref p);
				if (b == 0) {
					data.HatakeData h = hatakeData_[idx];
					h.level_ = ReadShort(d, ref p);
					h.exp_ = ReadInt(d, ref p);
					int child = ReadShort(d, ref p);
					// -1 keeps the character's current childNum_.
					if (child != -1) {
						h.GetCharacter().childNum_ = child;
					}
				} else if (b == 2) {
					haveChipModels_[idx] = ReadShort(d, ref p);
					// Owning at least one model unlocks a model still at state 0 by moving it to
					// 1; models already past state 0 are left alone.
					if (haveChipModels_[idx] > 0 && chipModels_[idx].state_ == 0) {
						chipModels_[idx].ChangeState(1);
					}
				} else if (b == 3) {
					data.CharaCategoryData c = charaCategoryData_[idx];
					c.level_ = ReadShort(d, ref p);
					c.exp_ = ReadInt(d, ref p);
					c.customer_param0_ = ReadInt(d, ref p);
					c.customer_param1_ = ReadInt(d, ref p);
					c.customer_param2_ = ReadInt(d, ref p);
					c.customer_param3_ = ReadInt(d, ref p);
					c.customer_param4_ = ReadInt(d, ref p);
				} else if (b == 4) {
					data.ItemData item = itemData_[idx];
					// AddStock is passed the difference, so the stock ends at the saved count:
					// with stock 3, a saved 10 adds 7 and a saved 1 adds -2.
					item.AddStock(ReadShort(d, ref p) - item.GetStock());
				} else if (b == 5) {
					data.EquipData e = equipData_[idx];
					e.state_ = ReadShort(d, ref p);
					e.level_ = ReadShort(d, ref p);
					e.num_ = ReadShort(d, ref p);
				} else {
					// Bins 6 to 9 carry only a state short per row.
					int state = ReadShort(d, ref p);
					if (b == 6) {
						characters_[idx].state_ = state;
					} else if (b == 7) {
						combinationData_[idx].state_ = state;
					} else if (b == 8) {
						contestData_[idx].state_ = state;
					} else {
						taikaiData_[idx].state_ = state;
					}
				}
			}
			// Once character states have arrived, the count of characters at state 1 or more is
			// rebuilt per category; three such characters in category 2 give
			// hikitsugiCustomerFind_[2] == 3.
			if (b == 6) {
				hikitsugiCustomerFind_ = new int[charaCategoryData_.Length];
				foreach (data.Character c in characters_) {
					if (c != null && c.state_ >= 1) {
						hikitsugiCustomerFind_[c.category_]++;
					}
				}
			}
		}
	}

	// The first record's abilities go to the first staff member, the others come back as job applicants.
	private void ApplyCarryOverResidents(sbyte[] d)
	{
		// Layout: a short count, then for each record a short character index, a string name and a
		// body in ReadHumanBody's layout.
		int p = 0;
		int num = ReadShort(d, ref p);
		for (int i = 0; i < num; ++i) {
			int chara = ReadShort(d, ref p);
			string name = ReadString(d, ref p);
			if (i == 0) {
				// The first staff member keeps the looks, hat and job chosen at 85.
				game.Human first = GetFirstResident();
				// accessory_ and job_ are saved first because ReadHumanBody overwrites them.
				int[] kept = { first.accessory_, first.job_ };
				ReadHumanBody(first, d, ref p);
				first.accessory_ = kept[0];
				first.job_ = kept[1];
				continue;
			}
			game.Human h = new game.Human(0, chara);
			h.name_ = name;
			ReadHumanBody(h, d, ref p);
			employHuman_.AddElement(h);
		}
	}

	/// <summary>
	/// Reads in the exact order WriteHumanBody writes: accessory, job, rank, eight shorts and
	/// salary, then a byte count of equipment slots. Each slot starts with an int that is -1 for an
	/// empty slot; any other value means an Equip follows. Empty slots stay null.
	/// </summary>
	private void ReadHumanBody(game.Human h, sbyte[] d, ref int p)
	{
		h.accessory_ = ReadShort(d, ref p);
		h.job_ = ReadShort(d, ref p);
		h.jobRank_ = ReadShort(d, ref p);
		h.param0_ = ReadShort(d, ref p);
		h.param1_ = ReadShort(d, ref p);
		h.param2_ = ReadShort(d, ref p);
		h.param3_ = ReadShort(d, ref p);
		h.paramSub0_ = ReadShort(d, ref p);
		h.paramSub1_ = ReadShort(d, ref p);
		h.paramSub2_ = ReadShort(d, ref p);
		h.paramSub3_ = ReadShort(d, ref p);
		h.salary_ = ReadInt(d, ref p);
		// The count is a single signed byte, so slot counts round-trip only up to 127.
		int n = d[p++];
		h.equip_ = new game.Equip[n];
		for (int e = 0; e < n; ++e) {
			if (ReadInt(d, ref p) != -1) {
				h.equip_[e] = game.Equip.Deserialize(d, ref p);
			}
		}
	}

	/// <summary>
	/// Writes a human's body for ReadHumanBody. Any change here must be mirrored in that reader,
	/// which both ReadHuman and the carry-over blobs go through.
	/// </summary>
	private void WriteHumanBody(java.io.ByteArrayOutputStream s, game.Human h)
	{
		// Values are narrowed to 16 bits, so anything outside -32768..32767 comes back wrapped.
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.accessory_);
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.job_);
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.jobRank_);
		int[] ps = { h.param0_, h.param1_, h.param2_, h.param3_, h.paramSub0_, h.paramSub1_, h.paramSub2_, h.paramSub3_ };
		foreach (int v in ps) {
			bririlin.unity.util.StreamUtil.WriteShort(s, (short)v);
		}
		bririlin.unity.util.StreamUtil.WriteInt(s, h.salary_);
		bririlin.unity.util.StreamUtil.WriteByte(s, (sbyte)h.equip_.Length);
		foreach (game.Equip e in h.equip_) {
			if (e == null) {
				// -1 marks an empty slot and 1 a filled one; the reader only tests for -1.
				bririlin.unity.util.StreamUtil.WriteInt(s, -1);
			} else {
				bririlin.unity.util.StreamUtil.WriteInt(s, 1);
				e.Serialize(s);
			}
		}
	}

	// ---- byte reader (big-endian, as StreamUtil writes) ----

	public static int ReadShort(sbyte[] d, ref int p)
	{
		// Big-endian, high byte first. The cast to short sign-extends, so bytes FF FE read as -2
		// and 00 05 as 5. p advances by two.
		int v = (short)(((d[p] & 0xff) << 8) | (d[p + 1] & 0xff));
		p += 2;
		return v;
	}

	public static int ReadInt(sbyte[] d, ref int p)
	{
		// The & 0xff strips the sign that each sbyte carries, so bytes 00 00 01 80 give 384.
		// Without the mask, the -128 of the last byte would sign-extend over the higher bytes.
		int v = ((d[p] & 0xff) << 24) | ((d[p + 1] & 0xff) << 16) | ((d[p + 2] & 0xff) << 8) | (d[p + 3] & 0xff);
		p += 4;
		return v;
	}

	public static long ReadLong(sbyte[] d, ref int p)
	{
		// hi keeps its sign and moves to the top 32 bits, while the low half is cast to uint so it
		// is not sign-extended. With hi 1 and low bytes FF FF FF FF the result is 4294967296 +
		// 4294967295 = 8589934591, where a plain int low half would have given -1.
		long hi = ReadInt(d, ref p);
		return (hi << 32) | (uint)ReadInt(d, ref p);
	}

	public static string ReadString(sbyte[] d, ref int p)
	{
		// The length prefix is masked to 0..65535, so a prefix of 80 00 means 32768 bytes rather
		// than a negative count. The bytes are then decoded as UTF-8.
		int n = ReadShort(d, ref p) & 0xffff;
		byte[] b = new byte[n];
		for (int i = 0; i < n; ++i) {
			b[i] = (byte)d[p + i];
		}
		p += n;
		return System.Text.Encoding.UTF8.GetString(b);
	}

	private static void WriteLong(java.io.ByteArrayOutputStream s, long v)
	{
		// High half first, matching ReadLong.
		bririlin.unity.util.StreamUtil.WriteInt(s, (int)(v >> 32));
		bririlin.unity.util.StreamUtil.WriteInt(s, (int)v);
	}

	/// <summary>
	/// Writes the four arrays of a Property in the order ints, strs, lngs, bins. Each array is
	/// preceded by its int length and each bin by its byte count, and ReadProperty reads them back
	/// in the same order.
	/// </summary>
	private static void WriteProperty(java.io.ByteArrayOutputStream s, bririlin.unity.util.Property pr)
	{
		bririlin.unity.util.StreamUtil.WriteInt(s, pr.ints.Length);
		foreach (int v in pr.ints) {
			bririlin.unity.util.StreamUtil.WriteInt(s, v);
		}
		bririlin.unity.util.StreamUtil.WriteInt(s, pr.strs.Length);
		foreach (string v in pr.strs) {
			bririlin.unity.util.StreamUtil.WriteString(s, v);
		}
		bririlin.unity.util.StreamUtil.WriteInt(s, pr.lngs.Length);
		foreach (long v in pr.lngs) {
			WriteLong(s, v);
		}
		bririlin.unity.util.StreamUtil.WriteInt(s, pr.bins.Length);
		foreach (sbyte[] b in pr.bins) {
			bririlin.unity.util.StreamUtil.WriteInt(s, b.Length);
			foreach (sbyte v in b) {
				bririlin.unity.util.StreamUtil.WriteByte(s, v);
			}
		}
	}

	/// <summary>
	/// Fills a new Property from the stream. Values are written by index into the arrays a new
	/// Property already has, so each stored count must fit those arrays.
	/// </summary>
	private static bririlin.unity.util.Property ReadProperty(sbyte[] d, ref int p)
	{
		bririlin.unity.util.Property pr = new bririlin.unity.util.Property();
		int n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			pr.ints[i] = ReadInt(d, ref p);
		}
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			pr.strs[i] = ReadString(d, ref p);
		}
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			pr.lngs[i] = ReadLong(d, ref p);
		}
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			sbyte[] b = new sbyte[ReadInt(d, ref p)];
			// Each bin is copied out of d, so the Property does not share the file's buffer.
			Array.Copy(d, p, b, 0, b.Length);
			p += b.Length;
			pr.bins[i] = b;
		}
		return pr;
	}

	private static void WriteFile(string name, java.io.ByteArrayOutputStream s)
	{
		sbyte[] d = s.ToByteArray();
		s.Close();
		byte[] b = new byte[d.Length];
		// sbyte and byte share the same bits, so a block copy converts without changing any value.
		Buffer.BlockCopy(d, 0, b, 0, d.Length);
		// Creates the save folder on the first write and does nothing when it already exists.
		Directory.CreateDirectory(saveFolder_);
		File.WriteAllBytes(Path.Combine(saveFolder_, name), b);
	}

	private static sbyte[] ReadFile(string name)
	{
		byte[] b = File.ReadAllBytes(Path.Combine(saveFolder_, name));
		sbyte[] d = new sbyte[b.Length];
		Buffer.BlockCopy(b, 0, d, 0, b.Length);
		return d;
	}

	// ---- save and load ----

	private static string SaveName(int slot)
	{
		// Slot 3, for example, gives save3.dat.
		return "save" + slot + ".dat";
	}

	public bool ExistSaveData()
	{
		// Uses the slot held in sysSave_.ints[10], which LoadGame sets.
		return File.Exists(Path.Combine(saveFolder_, SaveName(sysSave_.ints[10])));
	}

	public void DeleteSaveData()
	{
		File.Delete(Path.Combine(saveFolder_, SaveName(sysSave_.ints[10])));
	}

	public void SaveSystem()
	{
		java.io.ByteArrayOutputStream s = new java.io.ByteArrayOutputStream();
		// Only sysSave_ goes to system.dat, in WriteProperty's layout.
		WriteProperty(s, sysSave_);
		WriteFile("system.dat", s);
	}

	private void LoadSystem()
	{
		// Without a system.dat, the empty sysSave_ from the field initializer stays.
		if (File.Exists(Path.Combine(saveFolder_, "system.dat"))) {
			int p = 0;
			sysSave_ = ReadProperty(ReadFile("system.dat"), ref p);
		}
	}

	// The row state the game changes, table by table, in a fixed order (save and load share it).
	private int[] GetRowState(object row)
	{
		// Each type's list must match SetRowState in length and order, because LoadGame reads as
		// many ints as this returns and hands them to SetRowState. Booleans travel as 1 or 0.
		if (row is data.ChipModel cm) return new int[] { cm.state_, cm.new_ ? 1 : 0 };
		if (row is data.Character ch) return new int[] { ch.state_, ch.new_ ? 1 : 0, ch.childNum_ };
		if (row is data.CharaCategoryData cc) return new int[] { cc.level_, cc.exp_, cc.customer_param0_, cc.customer_param1_, cc.customer_param2_, cc.customer_param3_, cc.customer_param4_ };
		if (row is data.HatakeData hd) return new int[] { hd.state_, hd.new_ ? 1 : 0, hd.level_, hd.exp_ };
		if (row is data.ItemData it) return new int[] { it.state_, it.new_ ? 1 : 0, it.purchaseNew_ ? 1 : 0, it.GetStock() };
		if (row is data.EquipData eq) return new int[] { eq.state_, eq.new_ ? 1 : 0, eq.level_, eq.num_ };
		if (row is data.ContestData co) return new int[] { co.state_, co.new_ ? 1 : 0, co.best_, co.bestNum_, co.bestSyuruiNum_, co.bestPara0_, co.bestPara1_, co.bestPara2_, co.bestPara3_ };
		if (row is data.TaikaiData ta) return new int[] { ta.state_, ta.new_ ? 1 : 0 };
		if (row is data.ZissekiData zi) return new int[] { zi.state_ };
		if (row is data.ZissekiShopData zs) return new int[] { zs.state_, zs.new_ ? 1 : 0 };
		if (row is data.SyouhinData sy) return new int[] { sy.state_, sy.new_ ? 1 : 0 };
		if (row is data.CombinationData cb) return new int[] { cb.state_, cb.new_ ? 1 : 0 };
		// Anything not matched above is treated as RankingData, so a new table type needs its own
		// branch here and in SetRowState.
		return new int[] { ((data.RankingData)row).best_ };
	}

	private void SetRowState(object row, int[] v)
	{
		// Receives the values in GetRowState's order. ItemData's stock is written straight to
		// stock_ rather than through AddStock.
		if (row is data.ChipModel cm) { cm.state_ = v[0]; cm.new_ = v[1] != 0; }
		else if (row is data.Character ch) { ch.state_ = v[0]; ch.new_ = v[1] != 0; ch.childNum_ = v[2]; }
		else if (row is data.CharaCategoryData cc) { cc.level_ = v[0]; cc.exp_ = v[1]; cc.customer_param0_ = v[2]; cc.customer_param1_ = v[3]; cc.customer_param2_ = v[4]; cc.customer_param3_ = v[5]; cc.customer_param4_ = v[6]; }
		else if (row is data.HatakeData hd) { hd.state_ = v[0]; hd.new_ = v[1] != 0; hd.level_ = v[2]; hd.exp_ = v[3]; }
		else if (row is data.ItemData it) { it.state_ = v[0]; it.new_ = v[1] != 0; it.purchaseNew_ = v[2] != 0; it.stock_ = v[3]; }
		else if (row is data.EquipData eq) { eq.state_ = v[0]; eq.new_ = v[1] != 0; eq.level_ = v[2]; eq.num_ = v[3]; }
		else if (row is data.ContestData co) { co.state_ = v[0]; co.new_ = v[1] != 0; co.best_ = v[2]; co.bestNum_ = v[3]; co.bestSyuruiNum_ = v[4]; co.bestPara0_ = v[5]; co.bestPara1_ = v[6]; co.bestPara2_ = v[7]; co.bestPara3_ = v[8]; }
		else if (row is data.TaikaiData ta) { ta.state_ = v[0]; ta.new_ = v[1] != 0; }
		else if (row is data.ZissekiData zi) { zi.state_ = v[0]; }
		else if (row is data.ZissekiShopData zs) { zs.state_ = v[0]; zs.new_ = v[1] != 0; }
		else if (row is data.SyouhinData sy) { sy.state_ = v[0]; sy.new_ = v[1] != 0; }
		else if (row is data.CombinationData cb) { cb.state_ = v[0]; cb.new_ = v[1] != 0; }
		else if (row is data.RankingData rk) { rk.best_ = v[0]; }
	}

	private object[][] GetSavedTables()
	{
		// This order fixes the layout of the tables section in the save; reordering it shifts
		// every later read.
		return new object[][] { chipModels_, characters_, charaCategoryData_, hatakeData_, itemData_, equipData_, contestData_,
			taikaiData_, zissekiData_, zissekiShopData_, syouhinData_, combinationData_, rankingData_ };
	}

	/// <summary>
	/// Writes the whole game to the current slot's file, then rewrites system.dat. The sections
	/// follow in a fixed order: header, totals, zaiko, events, chip counts, table rows, map,
	/// humans, contest, rank-up. LoadGame reads them back in exactly that order, so any new value
	/// must go in at the same place in both. Null table rows write nothing, so a file loads only
	/// against master tables with the same rows.
	/// </summary>
	public void SaveGame(bool quiet)
	{
		java.io.ByteArrayOutputStream s = new java.io.ByteArrayOutputStream();
		saveLine_ = "header";
		WriteProperty(s, save_);
		// The order of these eight totals is the order in which LoadGame assigns them.
		long[] sums = { money_, monthSales_, yearSales_, monthCustomer_, yearCustomer_, totalCustomer_, monthManzoku_, yearManzoku_ };
		foreach (long v in sums) {
			WriteLong(s, v);
		}
		saveLine_ = "stock";
		bririlin.unity.util.StreamUtil.WriteInt(s, zaikoLimit_);
		bririlin.unity.util.StreamUtil.WriteInt(s, zaiko_.Length);
		for (int i = 0; i < zaiko_.Length; ++i) {
			// Tentative amounts are taken out before writing, so a reload starts with them spent
			// and zaikoTemp_ cleared: 12 held with 3 set aside is stored as 9.
			bririlin.unity.util.StreamUtil.WriteInt(s, zaiko_[i] - zaikoTemp_[i]);
		}
		for (int i = 0; i < eventDone_.Length; ++i) {
			// One byte per event flag, always eventDone_.Length bytes in all.
			bririlin.unity.util.StreamUtil.WriteByte(s, (sbyte)(eventDone_[i] ? 1 : 0));
		}
		for (int i = 0; i < haveChipModels_.Length; ++i) {
			bririlin.unity.util.StreamUtil.WriteInt(s, haveChipModels_[i]);
		}
		saveLine_ = "tables";
		foreach (object[] table in GetSavedTables()) {
			foreach (object row in table) {
				if (row != null) {
					foreach (int v in GetRowState(row)) {
						bririlin.unity.util.StreamUtil.WriteInt(s, v);
					}
				}
			}
		}
		saveLine_ = "map";
		game.Map map = scene_.GetTownMap();
		bririlin.unity.util.StreamUtil.WriteInt(s, map.GetWidth());
		bririlin.unity.util.StreamUtil.WriteInt(s, map.GetHeight());
		bririlin.unity.util.StreamUtil.WriteInt(s, map.buildings_.Size());
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			game.Building b = (game.Building)map.buildings_.ElementAt(i);
			bririlin.unity.util.StreamUtil.WriteInt(s, b.GetModelId());
			bririlin.unity.util.StreamUtil.WriteInt(s, b.xi_);
			bririlin.unity.util.StreamUtil.WriteInt(s, b.yi_);
			bririlin.unity.util.StreamUtil.WriteInt(s, b.buildWait_);
			// -1 when the building has no hatake data; LoadGame then skips it.
			bririlin.unity.util.StreamUtil.WriteInt(s, b.GetHatakeData() != null ? b.GetHatakeData().id_ : -1);
		}
		// Each field: one of its buildings, its growth state, health and bonus params.
		bririlin.unity.util.StreamUtil.WriteInt(s, map.hatakeList_.Size());
		for (int i = 0; i < map.hatakeList_.Size(); ++i) {
			game.Hatake h = map.hatakeList_.ElementAt(i);
			// Stored as the index of the hatake's first building in buildings_, so the loader can
			// find the same hatake once the buildings are placed again in the same order.
			bririlin.unity.util.StreamUtil.WriteInt(s, map.buildings_.IndexOf(h.buildings_.ElementAt(0)));
			bririlin.unity.util.StreamUtil.WriteInt(s, h.state_);
			bririlin.unity.util.StreamUtil.WriteInt(s, h.kenkou_);
			for (int j = 0; j < 9; ++j) {
				// Only the difference between GetParam with true and with false is stored;
				// LoadGame passes it to SetBonusParam.
				bririlin.unity.util.StreamUtil.WriteInt(s, h.GetParam(j, true) - h.GetParam(j, false));
			}
		}
		for (int i = 0; i < map.uniqueItem_.Length; ++i) {
			bririlin.unity.util.StreamUtil.WriteInt(s, map.uniqueItem_[i] != null ? map.uniqueItem_[i].id_ : -1);
			bririlin.unity.util.StreamUtil.WriteInt(s, map.uniqueItemFrame_[i]);
		}
		foreach (data.CornerData c in map.cornerList_) {
			// Corners are stored as ids, with -1 for an empty slot.
			bririlin.unity.util.StreamUtil.WriteInt(s, c != null ? c.id_ : -1);
		}
		saveLine_ = "humans";
		// Only residents (type_ 0) are written; other entries of humans_ are not in the file.
		java.util.Vector<game.Human> residents = GetResidentList();
		// The counter is written before the humans, but LoadGame assigns it after reading them.
		bririlin.unity.util.StreamUtil.WriteInt(s, nextHumanId_);
		bririlin.unity.util.StreamUtil.WriteInt(s, residents.Size());
		for (int i = 0; i < residents.Size(); ++i) {
			WriteHuman(s, residents.ElementAt(i), map);
		}
		bririlin.unity.util.StreamUtil.WriteInt(s, employHuman_.Size());
		for (int i = 0; i < employHuman_.Size(); ++i) {
			WriteHuman(s, (game.Human)employHuman_.ElementAt(i), map);
		}
		// The running contest (row, cell and the votes it was entered with) and rank-up challenge.
		bririlin.unity.util.StreamUtil.WriteInt(s, contest_ != null ? contest_.data_.id_ : -1);
		if (contest_ != null) {
			int[] c = { contest_.xi_, contest_.yi_, contest_.point_, contest_.shinsaTensuu_[0], contest_.shinsaTensuu_[1], contest_.shinsaTensuu_[2], contest_.shinsaTensuu_[3] };
			foreach (int v in c) {
				bririlin.unity.util.StreamUtil.WriteInt(s, v);
			}
		}
		// The rank-up is stored as its human's id, with -1 for none.
		bririlin.unity.util.StreamUtil.WriteInt(s, rankup_ != null ? rankup_.human_.id_ : -1);
		saveLine_ = "write";
		// The game file is written before system.dat, and each write replaces its file whole.
		WriteFile(SaveName(sysSave_.ints[10]), s);
		SaveSystem();
		saveLine_ = "done";
	}

	// A resident or applicant: id, looks, name, flags, home (index of the map's buildings, -1 none),
	// the body and the equipment under development with its extra materials.
	private void WriteHuman(java.io.ByteArrayOutputStream s, game.Human h, game.Map map)
	{
		bririlin.unity.util.StreamUtil.WriteInt(s, h.id_);
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.characterIndex_);
		bririlin.unity.util.StreamUtil.WriteString(s, h.name_);
		bririlin.unity.util.StreamUtil.WriteInt(s, h.flag_);
		// The home is stored as its position in buildings_, the same order in which LoadGame
		// rebuilds the buildings.
		bririlin.unity.util.StreamUtil.WriteInt(s, map.buildings_.IndexOf(h.home_));
		WriteHumanBody(s, h);
		// Shorts are used for the development id and for each pair of materials, so every value
		// must fit in 16 bits.
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.soubi_kaihtasu_id_);
		bririlin.unity.util.StreamUtil.WriteShort(s, (short)h.soubi_zairyou_.Length);
		foreach (int[] z in h.soubi_zairyou_) {
			bririlin.unity.util.StreamUtil.WriteShort(s, (short)z[0]);
			bririlin.unity.util.StreamUtil.WriteShort(s, (short)z[1]);
		}
	}

	/// <summary>
	/// Reverses WriteHuman. The map's buildings must already be placed, because the home index
	/// points into buildings_; the home building's resident_ is set back to this human.
	/// </summary>
	private game.Human ReadHuman(sbyte[] d, ref int p, game.Map map)
	{
		int id = ReadInt(d, ref p);
		// The character index goes to the constructor, and the id is then overwritten with the
		// stored one.
		game.Human h = new game.Human(0, ReadShort(d, ref p));
		h.id_ = id;
		h.name_ = ReadString(d, ref p);
		h.flag_ = ReadInt(d, ref p);
		int home = ReadInt(d, ref p);
		ReadHumanBody(h, d, ref p);
		h.soubi_kaihtasu_id_ = ReadShort(d, ref p);
		h.soubi_zairyou_ = new int[ReadShort(d, ref p)][];
		for (int i = 0; i < h.soubi_zairyou_.Length; ++i) {
			h.soubi_zairyou_[i] = new int[] { ReadShort(d, ref p), ReadShort(d, ref p) };
		}
		h.map_ = map;
		if (home != -1) {
			h.home_ = (game.Building)map.buildings_.ElementAt(home);
			h.home_.resident_ = h;
		}
		return h;
	}

	/// <summary>
	/// Replaces the current game with the file of slot. The slot is recorded first and the tables
	/// are reloaded clean. Each section is then read in SaveGame's order with one running offset p,
	/// so any size mismatch shifts every later field. The scene, humans, applicants, contest and
	/// rank-up are rebuilt from scratch, and zaikoTemp_ starts empty.
	/// </summary>
	public void LoadGame(int slot)
	{
		sysSave_.ints[10] = slot;
		sbyte[] d = ReadFile(SaveName(slot));
		int p = 0;
		// Runs after the file is read, so a missing file throws before any table is reset.
		LoadTables();
		save_ = ReadProperty(d, ref p);
		money_ = ReadLong(d, ref p);
		monthSales_ = ReadLong(d, ref p);
		yearSales_ = ReadLong(d, ref p);
		monthCustomer_ = ReadLong(d, ref p);
		yearCustomer_ = ReadLong(d, ref p);
		totalCustomer_ = ReadLong(d, ref p);
		monthManzoku_ = ReadLong(d, ref p);
		yearManzoku_ = ReadLong(d, ref p);
		zaikoLimit_ = ReadInt(d, ref p);
		// The stored count must not exceed ZAIKO_KINDS, the length of zaiko_.
		int n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			zaiko_[i] = ReadInt(d, ref p);
		}
		for (int i = 0; i < eventDone_.Length; ++i) {
			eventDone_[i] = d[p++] != 0;
		}
		// Reads one int per chip model id, so the table must have the length it had when the file
		// was saved.
		for (int i = 0; i < haveChipModels_.Length; ++i) {
			haveChipModels_[i] = ReadInt(d, ref p);
		}
		foreach (object[] table in GetSavedTables()) {
			foreach (object row in table) {
				if (row != null) {
					// GetRowState is called here only for its length; the row's current values are
					// then replaced.
					int[] v = new int[GetRowState(row).Length];
					for (int i = 0; i < v.Length; ++i) {
						v[i] = ReadInt(d, ref p);
					}
					SetRowState(row, v);
				}
			}
		}
		// Width is read before height, since C# evaluates arguments left to right.
		game.Map map = new game.Map(ReadInt(d, ref p), ReadInt(d, ref p));
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			int model = ReadInt(d, ref p);
			int xi = ReadInt(d, ref p);
			int yi = ReadInt(d, ref p);
			game.Building b = map.PutBuilding(model, xi, yi);
			b.buildWait_ = ReadInt(d, ref p);
			int hd = ReadInt(d, ref p);
			// Set only when the cell's hatake has no data yet, so a later building that shares an
			// already set hatake leaves it as it is.
			if (hd != -1 && b.hatake_.data_ == null) {
				b.hatake_.SetHatakeData(hatakeData_[hd], false);
			}
		}
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			// The stored building index leads to that building's hatake, whose growth state,
			// kenkou_ and nine bonus params follow.
			game.Hatake h = ((game.Building)map.buildings_.ElementAt(ReadInt(d, ref p))).hatake_;
			h.state_ = ReadInt(d, ref p);
			h.kenkou_ = ReadInt(d, ref p);
			for (int j = 0; j < 9; ++j) {
				h.SetBonusParam(j, ReadInt(d, ref p));
			}
		}
		for (int i = 0; i < map.uniqueItem_.Length; ++i) {
			int item = ReadInt(d, ref p);
			// -1 leaves the slot empty; any other value indexes itemData_.
			map.uniqueItem_[i] = item != -1 ? itemData_[item] : null;
			map.uniqueItemFrame_[i] = ReadInt(d, ref p);
		}
		for (int i = 0; i < map.cornerList_.Length; ++i) {
			int corner = ReadInt(d, ref p);
			map.cornerList_[i] = corner != -1 ? cornerData_[corner] : null;
		}
		// The scene is made from the rebuilt map before the humans are read, and the old humans
		// and applicants are dropped.
		scene_ = new game.Scene(map);
		humans_ = new java.util.Vector<game.Human>();
		employHuman_ = new java.util.Vector();
		contest_ = null;
		rankup_ = null;
		int next = ReadInt(d, ref p);
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			humans_.AddElement(ReadHuman(d, ref p, map));
		}
		n = ReadInt(d, ref p);
		for (int i = 0; i < n; ++i) {
			employHuman_.AddElement(ReadHuman(d, ref p, map));
		}
		// Set only after all humans are read, so the stored counter is the one that stays.
		nextHumanId_ = next;
		int contest = ReadInt(d, ref p);
		if (contest != -1) {
			// Read left to right, x before y, matching how SaveGame wrote xi_ and then yi_.
			contest_ = new game.Contest(contestData_[contest], ReadInt(d, ref p), ReadInt(d, ref p));
			contest_.point_ = ReadInt(d, ref p);
			// Reads as many values as shinsaTensuu_ holds, which must equal the four that SaveGame
			// writes.
			for (int i = 0; i < contest_.shinsaTensuu_.Length; ++i) {
				contest_.shinsaTensuu_[i] = ReadInt(d, ref p);
			}
		}
		int rankup = ReadInt(d, ref p);
		if (rankup != -1) {
			// The human is looked up in humans_, so the rank-up human must be one of the saved
			// residents.
			GetHuman(rankup).ToRankup();
		}
	}

	// ---- events and scripts ----

	public bool CheckAlreadyEvent(int id)
	{
		// Throws for ids outside 0..eventDone_.Length - 1.
		return eventDone_[id];
	}

	public form.SubForm ExecEvent(int id)
	{
		return ExecEvent(id, null, null);
	}

	// Pushes the talk window of the event (talks_[id], or the common line when the event has
	// none) and marks the event done. ids[0], when given, is the human who speaks.
	public form.SubForm ExecEvent(int id, string arg, int[] ids)
	{
		// The flag is set at once, not when the window closes.
		eventDone_[id] = true;
		// Event 3 with its own text uses talk 3, while an id beyond talks_ or one without a
		// Talk.tsv row uses TALK_DEFAULT.
		int talk = id < talks_.Length && talks_[id] != null ? id : TALK_DEFAULT;
		form.SubForm f = form.SubForm.MakeTalkForm(talk, arg, ids != null ? ids[0] : -1);
		form.FormManager.GetInstance().Push(f);
		return f;
	}

	// Terms (all must hold): money N, level HATAKEID N, building CHIPID N, residents N, customers N.
	public bool CheckTermScript(string script, object option)
	{
		// Terms are separated by semicolons and words by spaces, and empty pieces are dropped, so
		// an empty script passes. "money 500;building 12 3" needs at least 500 money and at least
		// three buildings of chip model 12.
		foreach (string cmd in script.Split(';', StringSplitOptions.RemoveEmptyEntries)) {
			string[] a = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Every term needs a number after its name; the second number defaults to 0 for terms
			// that take one.
			int v1 = int.Parse(a[1]);
			int v2 = a.Length > 2 ? int.Parse(a[2]) : 0;
			bool ok = false;
			switch (a[0]) {
			case "money": ok = GetMoney() >= v1; break;
			case "level": ok = hatakeData_[v1].level_ >= v2; break;
			case "building": ok = GetBuildingNum(v1) >= v2; break;
			case "residents": ok = GetResidentNum() >= v1; break;
			case "customers": ok = GetFindCustomerNum() >= v1; break;
			}
			if (!ok) {
				return false;
			}
		}
		return true;
	}

	// Effects: money N; event N (the event's talk, its <0>.. filled from the tab-separated args).
	public void ExecuteScript(string script, bool wait, string args, object option, int humanId)
	{
		// Commands run in order, and unknown names are skipped. A money amount may be negative,
		// and because it goes through AddMoney it also moves monthSales_ and yearSales_.
		foreach (string cmd in script.Split(';', StringSplitOptions.RemoveEmptyEntries)) {
			string[] a = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a[0] == "money") {
				AddMoney(int.Parse(a[1]), 2);
			} else if (a[0] == "event") {
				// The tab-separated args go to the event's talk, and the event is also marked
				// done.
				ExecEvent(int.Parse(a[1]), args, null);
			}
		}
	}

	// ---- money and statistics ----

	public long GetMoney() { return money_; }

	/// <summary>
	/// Raises money_ and both sales totals by the same amount, so every gain counted here also
	/// shows up as sales.
	/// </summary>
	public void AddMoney(long amount, int kind)
	{
		money_ += amount;
		monthSales_ += amount;
		yearSales_ += amount;
	}

	/// <summary>
	/// Lowers money_ only; the sales totals stay as they are.
	/// </summary>
	public void SubMoney(int amount, int kind)
	{
		money_ -= amount;
	}

	public long GetMonthSales() { return monthSales_; }
	public long GetYearSales() { return yearSales_; }
	public long GetMonthCustomerNum() { return monthCustomer_; }
	public long GetYearCustomerNum() { return yearCustomer_; }
	public long GetTotalCustomerNum() { return totalCustomer_; }
	public long GetMonthManzokuNum() { return monthManzoku_; }
	public long GetYearManzokuNum() { return yearManzoku_; }

	// Monthly upkeep: a tenth of the build price of every facility on the town map.
	public long GetIzihi()
	{
		long sum = 0;
		game.Map map = scene_.GetTownMap();
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			// Integer division is done per building, so a price of 1250 adds 125 and a price of 9
			// adds 0. The loop covers every entry in buildings_.
			sum += ((game.Building)map.buildings_.ElementAt(i)).GetModel().GetPrice() / 10;
		}
		return sum;
	}

	public int GetContestClearNum()
	{
		int n = 0;
		foreach (data.ContestData c in contestData_) {
			// State 2 or higher counts as cleared.
			if (c != null && c.state_ >= 2) ++n;
		}
		return n;
	}

	public int GetTaikaiClearNum()
	{
		int n = 0;
		foreach (data.TaikaiData t in taikaiData_) {
			if (t != null && t.state_ >= 2) ++n;
		}
		return n;
	}

	public long GetHighScore() { return sysSave_.lngs[0]; }
	/// <summary>
	/// Stored in sysSave_, so it reaches the disk only when SaveSystem or SaveGame runs.
	/// </summary>
	public void SetHighScore(int score) { sysSave_.lngs[0] = score; }

	// ---- photo stock ledger: zaiko_ holds the stock, zaikoTemp_ what is set aside ----

	public int GetZaikoNum(int kind, bool withTentative)
	{
		// With withTentative the set-aside amount is subtracted, so 12 held with 3 set aside gives
		// 9.
		return withTentative ? zaiko_[kind] - zaikoTemp_[kind] : zaiko_[kind];
	}

	public void AddZaiko(int kind, int count)
	{
		// The result is capped at the larger of the limit and the current count. Adding therefore
		// never pushes past the cap, but never cuts a count already above it: with limit 30, 28 +
		// 5 gives 30 and 35 + 5 stays 35. A negative count lowers the value with no floor.
		zaiko_[kind] = Math.Min(zaiko_[kind] + count, Math.Max(GetZaikoLimit(kind), zaiko_[kind]));
	}

	public void SubZaiko(int kind, int count, bool tentative)
	{
		if (tentative) {
			// Tentative removals only accumulate, until CommitZaiko confirms them or RollbackZaiko
			// drops them. Otherwise the count drops at once, never below 0.
			zaikoTemp_[kind] += count;
		} else {
			zaiko_[kind] = Math.Max(0, zaiko_[kind] - count);
		}
	}

	public void RollbackZaiko()
	{
		Array.Clear(zaikoTemp_, 0, zaikoTemp_.Length);
	}

	public void RollbackZaiko(int kind)
	{
		zaikoTemp_[kind] = 0;
	}

	public void CommitZaiko(int kind)
	{
		// Applies the set-aside amount, floored at 0, and then clears it: 5 held with 8 set aside
		// leaves 0.
		zaiko_[kind] = Math.Max(0, zaiko_[kind] - zaikoTemp_[kind]);
		zaikoTemp_[kind] = 0;
	}

	// The cap grows by 5 with every level a field data of that kind has gained.
	public int GetZaikoLimit(int kind)
	{
		// Each hatake data row of this kind adds 5 for every level above 1, so base 30 with rows
		// at level 3 and level 1 gives 30 + 10 + 0 = 40.
		int limit = zaikoLimit_;
		foreach (data.HatakeData h in hatakeData_) {
			if (h != null && h.type_ == kind) {
				limit += 5 * Math.Max(0, h.level_ - 1);
			}
		}
		return limit;
	}

	// ---- counts and lists ----

	public java.util.Vector<game.Human> GetResidentList()
	{
		java.util.Vector<game.Human> list = new java.util.Vector<game.Human>();
		for (int i = 0; i < humans_.Size(); ++i) {
			// type_ 0 marks a resident, and the order follows humans_.
			if (humans_.ElementAt(i).type_ == 0) list.AddElement(humans_.ElementAt(i));
		}
		return list;
	}

	public int GetResidentNum() { return GetResidentList().Size(); }

	public game.Human GetFirstResident()
	{
		java.util.Vector<game.Human> list = GetResidentList();
		// null when there are no residents.
		return list.Size() > 0 ? list.ElementAt(0) : null;
	}

	public game.Human GetHuman(int id)
	{
		for (int i = 0; i < humans_.Size(); ++i) {
			// Linear search over humans_. It returns null when no human there has the id, which
			// includes applicants that are only in employHuman_.
			if (humans_.ElementAt(i).id_ == id) return humans_.ElementAt(i);
		}
		return null;
	}

	public java.util.Vector GetAllCustomerList()
	{
		java.util.Vector list = new java.util.Vector();
		foreach (data.Character c in characters_) {
			// Only characters whose Check(8) holds are listed.
			if (c != null && c.Check(8)) list.AddElement(c);
		}
		return list;
	}

	public java.util.Vector<data.Character>[] GetAllCustomerList2()
	{
		// One list per category index, so each character's category_ must be below
		// charaCategoryData_.Length.
		java.util.Vector<data.Character>[] lists = new java.util.Vector<data.Character>[charaCategoryData_.Length];
		for (int i = 0; i < lists.Length; ++i) {
			lists[i] = new java.util.Vector<data.Character>();
		}
		foreach (data.Character c in characters_) {
			if (c != null && c.Check(8)) lists[c.category_].AddElement(c);
		}
		return lists;
	}

	public java.util.Vector<data.Character> GetFindCustomerList()
	{
		java.util.Vector<data.Character> list = new java.util.Vector<data.Character>();
		foreach (data.Character c in characters_) {
			// The same filter as GetAllCustomerList, plus a state of 1 or more.
			if (c != null && c.Check(8) && c.state_ >= 1) list.AddElement(c);
		}
		return list;
	}

	public int GetFindCustomerNum() { return GetFindCustomerList().Size(); }

	// Characters a staff member may look like: those of the categories shown in the outfit pickers.
	public java.util.Vector<data.Character> GetEmployCharacterList()
	{
		java.util.Vector<data.Character> list = new java.util.Vector<data.Character>();
		foreach (data.Character c in characters_) {
			// Only categories whose gender_ is 0 or 1 qualify.
			if (c != null && c.GetCharaCategory().gender_ < 2) list.AddElement(c);
		}
		return list;
	}

	public int[] GetHikitsugiCustomerFind() { return hikitsugiCustomerFind_; }

	public int GetFindHatakeNum()
	{
		int n = 0;
		foreach (data.HatakeData h in hatakeData_) {
			// State 1 or more counts.
			if (h != null && h.state_ >= 1) ++n;
		}
		return n;
	}

	public java.util.Vector<data.CombinationData> GetFindAisyouList()
	{
		java.util.Vector<data.CombinationData> list = new java.util.Vector<data.CombinationData>();
		foreach (data.CombinationData c in combinationData_) {
			if (c != null && c.state_ >= 1) list.AddElement(c);
		}
		return list;
	}

	public int GetFindAisyouNum() { return GetFindAisyouList().Size(); }

	public int GetFindSyouhinNum()
	{
		int n = 0;
		foreach (data.SyouhinData s in syouhinData_) {
			if (s != null && s.state_ >= 1) ++n;
		}
		return n;
	}

	public int GetAnimalNum()
	{
		int n = 0;
		for (int i = 0; i < humans_.Size(); ++i) {
			// Counts humans with type_ 2, which GetResidentList leaves out.
			if (humans_.ElementAt(i).type_ == 2) ++n;
		}
		return n;
	}

	public int GetHatakeTypeNum(int type)
	{
		int n = 0;
		java.util.Vector<game.Hatake> list = scene_.GetTownMap().hatakeList_;
		for (int i = 0; i < list.Size(); ++i) {
			// Counts hatake entries whose data has this type; a hatake without data is skipped.
			if (list.ElementAt(i).data_ != null && list.ElementAt(i).data_.type_ == type) ++n;
		}
		return n;
	}

	// Facilities: every building but roads and gates.
	public int GetBuildingNum()
	{
		int n = 0;
		game.Map map = scene_.GetTownMap();
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			int t = ((game.Building)map.buildings_.ElementAt(i)).GetModel().type_;
			// Buildings whose model type is TYPE_ROAD or TYPE_IRIGUCHI are left out.
			if (t != game.Map.TYPE_ROAD && t != game.Map.TYPE_IRIGUCHI) ++n;
		}
		return n;
	}

	public int GetBuildingNum(int chipModelId)
	{
		int n = 0;
		game.Map map = scene_.GetTownMap();
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			if (((game.Building)map.buildings_.ElementAt(i)).GetModelId() == chipModelId) ++n;
		}
		return n;
	}

	public int GetHatakeParam(int param, int hatakeType)
	{
		int sum = 0;
		java.util.Vector<game.Hatake> list = scene_.GetTownMap().hatakeList_;
		for (int i = 0; i < list.Size(); ++i) {
			game.Hatake h = list.ElementAt(i);
			if (h.data_ != null && h.data_.type_ == hatakeType) sum += h.GetParam(param, true);
		}
		return sum;
	}

	public int GetTotalHatakeParam(int param)
	{
		int sum = 0;
		java.util.Vector<game.Hatake> list = scene_.GetTownMap().hatakeList_;
		for (int i = 0; i < list.Size(); ++i) {
			if (list.ElementAt(i).data_ != null) sum += list.ElementAt(i).GetParam(param, true);
		}
		return sum;
	}

	public int GetTotalBuildingParam(int param)
	{
		game.Map map = scene_.GetTownMap();
		// Centred on 0,0 with the longer map side as radius, the square covers every cell: on a 40
		// by 30 map, radius 40 reaches x and y 0..40.
		return GetAroundBuildingParam(param, map, 0, 0, Math.Max(map.GetWidth(), map.GetHeight()));
	}

	// ---- contest area queries: the square of radius r around (xi, yi) ----

	private static bool InArea(game.Building b, int xi, int yi, int r)
	{
		// A square, not a circle: r 1 around (5, 5) takes x and y from 4 to 6, nine cells
		// including the centre.
		return Math.Abs(b.xi_ - xi) <= r && Math.Abs(b.yi_ - yi) <= r;
	}

	// Field cells in the area whose crop the contest judges.
	private java.util.Vector<game.Building> GetAroundHatakeCells(game.Map map, int xi, int yi, int r, data.ContestData contest)
	{
		java.util.Vector<game.Building> list = new java.util.Vector<game.Building>();
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			game.Building b = (game.Building)map.buildings_.ElementAt(i);
			// A cell needs hatake data, a place inside the square, and data that contest.IsTaisyou
			// accepts.
			if (b.GetHatakeData() != null && InArea(b, xi, yi, r) && contest.IsTaisyou(b.GetHatakeData())) {
				list.AddElement(b);
			}
		}
		return list;
	}

	public int GetAroundHatakeParam(int param, game.Map map, int xi, int yi, int r, data.ContestData contest)
	{
		java.util.Vector<game.Building> cells = GetAroundHatakeCells(map, xi, yi, r, contest);
		java.util.Vector<game.Hatake> seen = new java.util.Vector<game.Hatake>();
		int sum = 0;
		for (int i = 0; i < cells.Size(); ++i) {
			game.Hatake h = cells.ElementAt(i).hatake_;
			// A hatake may stand on several buildings, so each one is summed once;
			// GetAroundHatakeNum below counts cells instead.
			if (!seen.Contains(h)) {
				seen.AddElement(h);
				sum += h.GetParam(param, true);
			}
		}
		return sum;
	}

	public int GetAroundHatakeSyuruiNum(game.Map map, int xi, int yi, int r, data.ContestData contest)
	{
		java.util.Vector<game.Building> cells = GetAroundHatakeCells(map, xi, yi, r, contest);
		java.util.Vector<data.HatakeData> kinds = new java.util.Vector<data.HatakeData>();
		for (int i = 0; i < cells.Size(); ++i) {
			if (!kinds.Contains(cells.ElementAt(i).hatake_.data_)) kinds.AddElement(cells.ElementAt(i).hatake_.data_);
		}
		return kinds.Size();
	}

	public int GetAroundHatakeNum(game.Map map, int xi, int yi, int r, data.ContestData contest)
	{
		return GetAroundHatakeCells(map, xi, yi, r, contest).Size();
	}

	private java.util.Vector<game.Building> GetAroundFacilities(game.Map map, int xi, int yi, int r)
	{
		java.util.Vector<game.Building> list = new java.util.Vector<game.Building>();
		for (int i = 0; i < map.buildings_.Size(); ++i) {
			game.Building b = (game.Building)map.buildings_.ElementAt(i);
			int t = b.GetModel().type_;
			// Leaves out hatake cells, roads and TYPE_IRIGUCHI buildings.
			if (b.hatake_ == null && t != game.Map.TYPE_ROAD && t != game.Map.TYPE_IRIGUCHI && InArea(b, xi, yi, r)) list.AddElement(b);
		}
		return list;
	}

	public int GetAroundBuildingParam(int param, game.Map map, int xi, int yi, int r)
	{
		java.util.Vector<game.Building> list = GetAroundFacilities(map, xi, yi, r);
		int sum = 0;
		for (int i = 0; i < list.Size(); ++i) {
			sum += list.ElementAt(i).GetModel().GetParam(param);
		}
		return sum;
	}

	public int GetAroundBuildingSyuruiNum(game.Map map, int xi, int yi, int r)
	{
		java.util.Vector<game.Building> list = GetAroundFacilities(map, xi, yi, r);
		int n = 0;
		// Indexed by model id, so ids must be below chipModels_.Length.
		bool[] seen = new bool[chipModels_.Length];
		for (int i = 0; i < list.Size(); ++i) {
			int id = list.ElementAt(i).GetModelId();
			if (!seen[id]) {
				seen[id] = true;
				++n;
			}
		}
		return n;
	}

	public int GetAroundBuildingNum(game.Map map, int xi, int yi, int r)
	{
		return GetAroundFacilities(map, xi, yi, r).Size();
	}

	// ---- NEW badges ----

	// A model shows NEW while it is unlocked and none stands on the map yet.
	public void UpdateChipModelNew()
	{
		foreach (data.ChipModel cm in chipModels_) {
			// Recomputed on every call. A model shows NEW when its state_ is 1 and none of it
			// stands on the map; otherwise the flag is cleared.
			if (cm != null) cm.new_ = cm.state_ == 1 && GetBuildingNum(cm.id_) == 0;
		}
	}

	public void UpdateZissekiShopNew()
	{
		foreach (data.ZissekiShopData z in zissekiShopData_) {
			// Can only clear the flag, never set it: a row keeps NEW only while its state_ stays
			// 1.
			if (z != null) z.new_ = z.new_ && z.state_ == 1;
		}
	}

	public void UpdateHatakeNew()
	{
		foreach (data.HatakeData h in hatakeData_) {
			// The same rule as above, but with state 1 or higher.
			if (h != null) h.new_ = h.new_ && h.state_ >= 1;
		}
	}

	// ---- forms, input, sound, locale ----

	public bool IsPushSoftLabel(int label)
	{
		return Canvas.GetInstance().IsPushSoftLabel(label);
	}

	public bool IsPushSoftLabel(int label, int keyMask)
	{
		// True when either the soft label is pushed or a key in keyMask pulses.
		return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(keyMask);
	}

	// A talk window (type 0) on top stays: the farewell runs event 58 and then clears the sub forms.
	public bool RemoveAllSubForms()
	{
		form.FormManager fm = form.FormManager.GetInstance();
		bririlin.unity.form.FormBase top = fm.GetTopForm();
		// Walks from the top index down, so removing a form does not shift the forms still to
		// visit.
		for (int i = fm.GetFormsNum() - 1; i >= 0; --i) {
			// Every SubForm goes except the top one when it is a talk window of type 0; forms that
			// are not SubForms are kept.
			if (fm.GetForm(i) is form.SubForm sf && !(sf == top && sf.type_ == 0)) fm.Remove(sf);
		}
		return true;
	}

	public bool RemoveAllMenuForms()
	{
		form.FormManager fm = form.FormManager.GetInstance();
		for (int i = fm.GetFormsNum() - 1; i >= 0; --i) {
			// Removes SubForms whose type_ is in MENU_TYPES, again walking from the top down.
			if (fm.GetForm(i) is form.SubForm sf && Array.IndexOf(MENU_TYPES, sf.type_) >= 0) fm.Remove(sf);
		}
		return true;
	}

	public bool IsTopForm(bririlin.unity.form.FormBase f)
	{
		return form.FormManager.GetInstance().GetTopForm() == f;
	}

	public bool ExistForm(bririlin.unity.form.FormBase f)
	{
		form.FormManager fm = form.FormManager.GetInstance();
		for (int i = 0; i < fm.GetFormsNum(); ++i) {
			if (fm.GetForm(i) == f) return true;
		}
		return false;
	}

	public int GetTopBarHeight() { return 40; }
	/// <summary>
	/// These only record the id; nothing is played here.
	/// </summary>
	public void PlaySe(int id) { lastSe_ = id; }
	public void PlayBgm(int id) { lastBgm_ = id; }
	public bool isSC() { return locale_ == "zh-CN"; }
	public bool isKO() { return locale_ == "ko"; }
	public bool isTC() { return locale_ == "zh-TW"; }

	// ---- static helpers ----

	public static int Random(int n) { return random_.Next(n); }
	public static int ClampMax(int v, int max) { return Math.Min(v, max); }
	public static int ClampMin(int v, int min) { return Math.Max(v, min); }
	/// <summary>
	/// Counts the digits of the absolute value: 0 gives 1 and -1234 gives 4.
	/// </summary>
	public static int GetFig(long v) { return Math.Abs(v).ToString().Length; }
	public static object ArrayCopy(int[] a) { return a.Clone(); }
	/// <summary>
	/// Vertex form of a parabola with its turning point at (p, q): a 2, x 3, p 1, q 5 gives 2 * 4 +
	/// 5 = 13.
	/// </summary>
	public static double QuadraticFunction(double a, double x, double p, double q) { return a * (x - p) * (x - p) + q; }
	public static bool IsWeakDrawDevice() { return weakDrawDevice_; }
	public static bool CheckInstallAppli(string package) { return installedAppli_; }

	public static int[] FillRect(Graphics g, float x, float y, float w, float h, int c)
	{
		g.SetColor(c);
		g.FillRect(x, y, w, h);
		return new int[] { (int)x, (int)y, (int)w, (int)h };
	}

	public static int[] FillRect2(Graphics g, float x, float y, float w, float h, int border, int fill)
	{
		FillRect(g, x, y, w, h, border);
		// A one-pixel border in the first colour around a fill in the second; the rectangle
		// returned is the inner one.
		return FillRect(g, x + 1, y + 1, w - 2, h - 2, fill);
	}

	public static int[] FillRect3(Graphics g, float x, float y, float w, float h, int c1, int c2, int c3)
	{
		FillRect2(g, x, y, w, h, c1, c2);
		// Adds a third ring inside FillRect2's and returns the innermost fill's rectangle, inset
		// by 2 on each side.
		return FillRect(g, x + 2, y + 2, w - 4, h - 4, c3);
	}

	public static int[] FillRect4(Graphics g, float x, float y, float w, float h, int c1, int c2, int c3, int c4)
	{
		FillRect3(g, x, y, w, h, c1, c2, c3);
		// The fourth colour is inset by 3, and again the innermost rectangle is returned.
		return FillRect(g, x + 3, y + 3, w - 6, h - 6, c4);
	}

	public static void DrawGradation(Graphics g, float x, float y, float w, float h, int top, int bottom)
	{
		// Two flat bands: the top colour over the upper half and the bottom colour over the rest.
		FillRect(g, x, y, w, h / 2, top);
		FillRect(g, x, y + h / 2, w, h - h / 2, bottom);
	}

	public static int[] DrawGradationBox(Graphics g, float x, float y, float w, float h, int c1, int c2, int c3, int option)
	{
		// Unlike the FillRect chain, this returns the outer rectangle.
		FillRect(g, x, y, w, h, c1);
		DrawGradation(g, x + 1, y + 1, w - 2, h - 2, c2, c3);
		return new int[] { (int)x, (int)y, (int)w, (int)h };
	}

	public static int[] DrawGradationBox(Graphics g, float x, float y, float w, float h, int c1, int c2, int c3, int c4, float option)
	{
		FillRect2(g, x, y, w, h, c1, c2);
		DrawGradation(g, x + 2, y + 2, w - 4, h - 4, c3, c4);
		return new int[] { (int)x, (int)y, (int)w, (int)h };
	}

	public static void DrawStringShadow(Graphics g, string s, float x, float y, int color, int shadow, int anchor)
	{
		g.SetColor(color);
		g.DrawString(s, x, y, anchor);
	}

	public static void DrawStringShadow(Graphics g, string s, float x, float y, int color, int shadow, int anchor, int size)
	{
		// The font size is pushed for this call only and popped afterwards.
		g.PushFont(size);
		DrawStringShadow(g, s, x, y, color, shadow, anchor);
		g.PopFont();
	}

	public static void DrawStringBold(Graphics g, string s, float x, float y, int color, int outline, int anchor)
	{
		g.DrawStringBold(s, x, y, color, anchor);
	}

	public static void DrawStringBold(Graphics g, string s, float x, float y, int color, int outline, int anchor, int size)
	{
		g.PushFont(size);
		DrawStringBold(g, s, x, y, color, outline, anchor);
		g.PopFont();
	}

	public static void DrawTextLayoutShadow(Graphics g, string s, float x, float y, float w, float h, int color, int shadow, int space, int anchor, int size)
	{
		g.PushFont(size);
		TextLayout.Draw(g, s, x, y, w, h, color, 0, anchor);
		g.PopFont();
	}

	// ---- instance drawing helpers ----

	public int DrawNumImage(Graphics g, int style, string prefix, long value, string suffix, int x, int y, int opt, int anchor)
	{
		if (prefix.Length > 0) g.DrawString(prefix, x, y, anchor);
		g.DrawString(value, x, y, anchor);
		if (suffix.Length > 0) g.DrawString(suffix, x, y, anchor);
		// The advance assumes 8 pixels per character, so prefix "", value 1234 and suffix "G" move
		// x by 8 * 5 = 40.
		return x + 8 * (GetFig(value) + prefix.Length + suffix.Length);
	}

	public int DrawNumImage(Graphics g, int style, long value, int x, int y, int opt, int anchor)
	{
		return DrawNumImage(g, style, string.Empty, value, string.Empty, x, y, opt, anchor);
	}

	public int DrawNumImage(Graphics g, int style, string text, int x, int y, int opt, int anchor)
	{
		g.DrawString(text, x, y, anchor);
		return x + 8 * text.Length;
	}

	public int DrawNumConnmaImage(Graphics g, int style, string prefix, long value, string suffix, int x, int y, int opt, int anchor)
	{
		// "#,0" adds the current culture's group separators, so 1234567 becomes 1,234,567 under a
		// comma culture and advances x by 8 * 9 = 72.
		string text = prefix + value.ToString("#,0") + suffix;
		return DrawNumImage(g, style, text, x, y, opt, anchor);
	}

	public int DrawNumMoneyImage(Graphics g, int style, string prefix, long value, string suffix, int x, int y, int opt, int anchor)
	{
		return DrawNumImage(g, style, prefix, value, suffix, x, y, opt, anchor);
	}

	public int DrawNumImageScale(Graphics g, int style, string prefix, long value, string suffix, int x, int y, int opt, int anchor, int scale)
	{
		// scale is a percentage, and the expand is reset to 1 afterwards so later drawing is
		// unaffected.
		Graphics.SetImageExpand(scale / 100f);
		int end = DrawNumImage(g, style, prefix, value, suffix, x, y, opt, anchor);
		Graphics.SetImageExpand(1f);
		return end;
	}

	// The money and stock bar at the top of the menus.
	public void DrawZaikoNum3(Graphics g, int x, int y, int w, int frame, bool withMoney)
	{
		FillRect(g, x, y, w, 20, COLOR_WHITE);
		g.SetColor(COLOR_BLACK);
		int cx = x + 4;
		if (withMoney) {
			// The money goes first, with a G suffix, and every figure is followed by an 8-pixel
			// gap.
			cx = DrawNumMoneyImage(g, 0, string.Empty, GetMoney(), "G", cx, y + 10, 0, Graphics.LEFT | Graphics.VCENTER) + 8;
		}
		for (int i = 0; i < data.HatakeData.TYPE_LIST2.Length; ++i) {
			// One figure per type in TYPE_LIST2, each shown with its set-aside amount taken off.
			cx = DrawNumImage(g, 0, string.Empty, GetZaikoNum(data.HatakeData.TYPE_LIST2[i], true), string.Empty, cx, y + 10, 0, Graphics.LEFT | Graphics.VCENTER) + 8;
		}
	}

	public int[] DrawBox2UVWH(Graphics g, int x, int y, int w, int h, int style)
	{
		return FillRect2(g, x, y, w, h, COLOR_DARK_GRAY, COLOR_WHITE);
	}

	public int[] DrawBuildBack(Graphics g, int x, int y, int w, int h, bool selected, bool enabled)
	{
		// Disabled entries get a grey fill and selected ones a red border.
		int fill = enabled ? COLOR_WHITE : Graphics.GetColorOfRGB(160, 160, 160);
		return FillRect2(g, x, y, w, h, selected ? COLOR_RED : COLOR_DARK_GRAY, fill);
	}

	public int[] DrawBuildBackGradation2(Graphics g, int x, int y, int w, int h)
	{
		return DrawGradationBox(g, x, y, w, h, COLOR_DARK_GRAY, Graphics.GetColorOfRGB(153, 207, 251), COLOR_WHITE, 0);
	}

	public int[] DrawBottomBox(Graphics g, int x, int y)
	{
		return FillRect2(g, x, y, 176, 40, COLOR_DARK_GRAY, COLOR_WHITE);
	}

	// Row `row` of a list whose first row sits `skip` rows below `top`.
	public int[] DrawListRow(Graphics g, int row, int skip, int top, bool selected)
	{
		// Rows sit 28 pixels apart and are 24 tall, so row 2 with skip 1 below top 50 starts at 50
		// + 3 * 28 = 134.
		return FillRect2(g, 11, top + (row + skip) * 28, 218, 24, selected ? COLOR_RED : COLOR_DARK_GRAY, COLOR_WHITE);
	}

	public void DrawFukidashi(Graphics g, float x, float y, int kind)
	{
		resCom_.seb[59].DrawFrame(g, x, y, resCom_.img, kind, -1);
	}

	public int[] DrawFukidashiEvent(Graphics g, int x, int y, int w, int h)
	{
		return FillRect2(g, x, y, w, h, COLOR_BLACK, COLOR_WHITE);
	}

	public void DrawTitleBar01(Graphics g, int cx, int y, string title)
	{
		FillRect2(g, cx - 80, y - 10, 160, 20, COLOR_DARK_GRAY, Graphics.GetColorOfRGB(233, 134, 95));
		g.SetColor(COLOR_WHITE);
		g.DrawString(title, cx, y, Graphics.HCENTER | Graphics.VCENTER);
	}

	public void DrawVerticalScroll00(Graphics g, int x, int y, int w, int h, int pos, int contentH, int viewH)
	{
		FillRect(g, x, y, w, h, COLOR_DARK_GRAY);
		if (contentH > viewH) {
			// The thumb's height is the visible share of the track, at least 8 pixels; no thumb is
			// drawn when the content fits.
			int barH = ClampMin(h * viewH / contentH, 8);
			// pos is clamped to 0..contentH - viewH and scaled onto the free track. With h 100,
			// viewH 50 and contentH 200 the thumb is 25 pixels, and pos 75 puts it 75 * 75 / 150 =
			// 37 pixels down after integer division.
			FillRect(g, x, y + (h - barH) * ClampMax(ClampMin(pos, 0), contentH - viewH) / (contentH - viewH), w, barH, COLOR_WHITE);
		}
	}

	public void DrawVerticalScroll01(Graphics g, int x, int y, int w, int h, int page, int pageCount)
	{
		FillRect(g, x, y, w, h, COLOR_DARK_GRAY);
		g.SetColor(COLOR_BLACK);
		// Shows the zero-based page as one-based, so page 0 of 3 reads 1/3, just below the box.
		g.DrawString((page + 1) + "/" + pageCount, x + w / 2, y + h + 2, Graphics.HCENTER | Graphics.TOP);
	}

	public void DrawCharacter(Graphics g, int chara, int x, int y, int anim, int frame, int frame2, int clothBody, int hat, int option, int scale)
	{
		// scale is a percentage and is reset to 1 at the end.
		Graphics.SetImageExpand(scale / 100f);
		if (clothBody != -1) {
			// The body frame is chara + frame and is drawn unless clothBody is -1; the hat frame
			// is drawn over it unless hat is -1.
			resBody_.seb[anim].DrawFrame(g, x, y, resBody_.img, chara + frame, -1);
		}
		if (hat != -1) {
			resBody_.seb[anim].DrawFrame(g, x, y, resBody_.img, hat, -1);
		}
		Graphics.SetImageExpand(1f);
	}

	public void DrawCommonCharacter(Graphics g, int x, int y, int sebIndex, int frame)
	{
		resCom_.seb[sebIndex].DrawFrame(g, x, y, resCom_.img, frame, -1);
	}

	public void DrawChipModel(Graphics g, data.ChipModel cm, int x, int y, bool anim, int frame)
	{
		// When not animating, the model's own frame_ is used, with negative values drawn as frame
		// 0.
		resChip_.seb[cm.seb_].DrawFrame(g, x, y, resChip_.img, anim ? frame : Math.Max(cm.frame_, 0), -1);
	}

	public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h)
	{
		int[] r = seb.GetBoundingRect(frame);
		// w and h are target sizes in pixels, with -1 meaning unset, and a zero bounding size
		// falls back to 1. For a 40 by 20 frame, w 80 and h -1 give 2, while w -1 and h 10 give
		// 0.5, since sh is used only when w is unset.
		float sw = w == -1 || r[2] == 0 ? 1f : (float)w / r[2];
		float sh = h == -1 || r[3] == 0 ? sw : (float)h / r[3];
		Graphics.SetImageExpand(w == -1 ? sh : sw);
		seb.DrawFrame(g, x, y, resCom_.img, frame, -1);
		Graphics.SetImageExpand(1f);
	}

	public void DrawSebScale2(Graphics g, int x, int y, Seb seb, int frame, int scale, object a, object b, object c)
	{
		Graphics.SetImageExpand(scale / 100f);
		seb.DrawFrame(g, x, y, resCom_.img, frame, -1);
		Graphics.SetImageExpand(1f);
	}

	public int[] GetEvenlyDivisionArea(int left, int right, int gap, int index, int count)
	{
		// Splits the span into count equal parts with gap pixels between them: left 0, right 100,
		// gap 5 and count 3 give width 30, and index 2 spans 70 to 100. count must be at least 1.
		int w = (right - left - gap * (count - 1)) / count;
		int start = left + index * (w + gap);
		return new int[] { start, start + w };
	}
}
}
