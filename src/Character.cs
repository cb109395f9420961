namespace data
{
	/// <summary>A character: staff look, customer kind or animal (row of res/Character.tsv).</summary>
	public class Character
	{
		public static string[] PARAM_NAME = { "体力", "技術", "センス", "根気" };

		public int id_;
		public string name_;
		public int category_;
		public int state_;
		public bool new_;
		public int sort_;
		public int gender_;
		public int oyako_;
		public int flag_;
		public int talk_;
		public int childNum_;

		// id name category state sort gender oyako flag talk
		public Character(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			category_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			new_ = state_ == 1;
			sort_ = StreamingData.Int(cols, 4);
			gender_ = StreamingData.Int(cols, 5);
			oyako_ = StreamingData.Int(cols, 6);
			flag_ = StreamingData.Int(cols, 7);
			talk_ = StreamingData.Int(cols, 8);
		}

		/// <summary>Flags: 8 = customer shown in lists, 32 = animal whose children sing in the concert.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		public CharaCategoryData GetCharaCategory()
		{
			return main.AppData.GetInstance().charaCategoryData_[category_];
		}

		public string GetName()
		{
			return name_;
		}

		public void Draw(bririlin.unity.ui.Graphics g, int x, int y, int anim, int frame)
		{
			Draw(g, x, y, anim, frame, 0);
		}

		public void Draw(bririlin.unity.ui.Graphics g, int x, int y, int anim, int frame, int frame2)
		{
			main.AppData.GetInstance().DrawCharacter(g, id_, x, y, anim, frame, frame2, 0, -1, -1, 100);
		}
	}
}
