namespace data
{
	/// <summary>What a field grows or keeps, with its level and experience (row of res/HatakeData.tsv).</summary>
	public class HatakeData
	{
		public static string[] PARAM_NAME = { "味", "量", "色", "香り", "人気", "予備1", "予備2", "上限", "ボーナス" };
		public static string[] TYPE_NAME = { "野菜", "果物", "動物", "花" };
		// Counted data types in display order; also the material (stock) ids of the picker.
		public static int[] TYPE_LIST2 = { 0, 1, 3, 2 };

		// Working values of the growth-result screen (set up by the screen).
		public static int[] sKanseiValue = new int[9];
		public static int[] sKanseiEffValue = new int[9];
		public static int[] sKanseiEffFrame = new int[9];
		public static int[] sKanseiEffWait = new int[9];
		public static java.util.Vector<int[]> sKanseiEffBonusData = new java.util.Vector<int[]>();

		public int id_;
		public string name_;
		public int type_;
		public int category_;
		public int season_;
		public int state_;
		public bool new_;
		public int sort_;
		public int price_;
		public int chip_;
		public int chara_;
		public int level_ = 1;
		public int levelMax_;
		public int exp_;
		public int buildNum_;
		public int[] param_;

		// id name type category season state sort price chip chara levelMax params
		public HatakeData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			category_ = StreamingData.Int(cols, 3);
			season_ = StreamingData.Int(cols, 4);
			state_ = StreamingData.Int(cols, 5);
			new_ = state_ == 1;
			sort_ = StreamingData.Int(cols, 6);
			price_ = StreamingData.Int(cols, 7);
			chip_ = StreamingData.Int(cols, 8);
			chara_ = StreamingData.Int(cols, 9);
			levelMax_ = StreamingData.Int(cols, 10);
			param_ = StreamingData.Ints(cols, 11);
		}

		public int GetParam(int i)
		{
			return GetParam(i, level_);
		}

		/// <summary>Param i (0..4) at a level: each level above 1 adds a fifth of the base.</summary>
		public int GetParam(int i, int level)
		{
			return param_[i] + param_[i] * (level - 1) / 5;
		}

		/// <summary>Experience needed from the current level to the next.</summary>
		public int GetNextExp()
		{
			return level_ * 50;
		}

		public bool IsLevelMax()
		{
			return level_ >= levelMax_;
		}

		/// <summary>Adds exp; reaching the next level raises level_ by one and returns the part not used.</summary>
		public int AddExp(int add)
		{
			if (IsLevelMax()) {
				return add;
			}
			exp_ += add;
			if (exp_ < GetNextExp()) {
				return 0;
			}
			int rest = exp_ - GetNextExp();
			exp_ = 0;
			level_++;
			return rest;
		}

		public int GetPrice()
		{
			return price_;
		}

		public ChipModel GetChipModel()
		{
			return main.AppData.GetInstance().chipModels_[chip_];
		}

		public Character GetCharacter()
		{
			return chara_ < 0 ? null : main.AppData.GetInstance().characters_[chara_];
		}

		public void Draw(bririlin.unity.ui.Graphics g, int x, int y)
		{
			main.AppData.GetInstance().DrawChipModel(g, GetChipModel(), x, y, false, 0);
		}
	}
}
