namespace data
{
	/// <summary>A placeable model: facility, house, field or road (row of res/ChipModel.tsv).</summary>
	public class ChipModel
	{
		public static string[] PARAM_NAME = { "楽しさ", "便利さ", "人気", "景観" };
		public static string[] CATEGORY_NAME = { "施設", "畑・牧場", "その他" };

		public int id_;
		public string name_;
		public int type_;
		public int category_;
		public int state_;
		public bool new_;
		public int sort_;
		public int price_;
		public int buildWait_;
		public int widthNum_;
		public int heightNum_;
		public int sizeHeight_;
		public int flag_;
		public int cmbType_;
		public int syouhin_;
		public int refId_;
		public int seb_;
		public int frame_;
		public int[] param_;
		public string explain_;

		// id name type category state sort price wait w h flag cmbType syouhin refId seb frame params explain
		public ChipModel(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			category_ = StreamingData.Int(cols, 3);
			state_ = StreamingData.Int(cols, 4);
			sort_ = StreamingData.Int(cols, 5);
			price_ = StreamingData.Int(cols, 6);
			buildWait_ = StreamingData.Int(cols, 7);
			widthNum_ = StreamingData.Int(cols, 8);
			heightNum_ = StreamingData.Int(cols, 9);
			sizeHeight_ = heightNum_;
			flag_ = StreamingData.Int(cols, 10);
			cmbType_ = StreamingData.Int(cols, 11);
			syouhin_ = StreamingData.Int(cols, 12);
			refId_ = StreamingData.Int(cols, 13);
			seb_ = StreamingData.Int(cols, 14);
			frame_ = StreamingData.Int(cols, 15);
			param_ = StreamingData.Ints(cols, 16);
			explain_ = StreamingData.Col(cols, 17).Replace("\\n", "\n");
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		/// <summary>1 unlocks the model (with the new badge the first time).</summary>
		public void ChangeState(int s)
		{
			if (s == 1 && state_ != 1) {
				new_ = true;
			}
			state_ = s;
		}

		public int GetPrice()
		{
			return price_;
		}

		public int GetBuildWait()
		{
			return buildWait_;
		}

		public int GetWidthNum()
		{
			return widthNum_;
		}

		public int GetHeightNum()
		{
			return heightNum_;
		}

		/// <summary>Facility param i (0..3, see PARAM_NAME).</summary>
		public int GetParam(int i)
		{
			return param_[i];
		}

		public bool IsHanbaiShisetsu()
		{
			return (cmbType_ & 4) != 0;
		}
	}
}
