namespace data
{
	/// <summary>A tournament (row of res/TaikaiData.tsv).</summary>
	public class TaikaiData
	{
		public string name_;
		public int type_;
		public int state_;
		public bool new_;
		public int flag_;
		public int[] taisyou_;

		// id name type state flag taisyou(kind,index,0,0)
		public TaikaiData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			new_ = state_ == 1;
			flag_ = StreamingData.Int(cols, 4);
			taisyou_ = StreamingData.Ints(cols, 5);
		}

		/// <summary>Flag 4 = not counted in the clear points.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		/// <summary>Sum of field param i over the fields that match the target
		/// (taisyou_[0] 0: data type taisyou_[1]; 3: type-1 data of season taisyou_[1]).</summary>
		public int GetTaisyouHatakeParam(int i)
		{
			game.Map map = main.AppData.GetInstance().scene_.GetTownMap();
			int sum = 0;
			for (int k = 0; k < map.hatakeList_.Size(); k++) {
				game.Hatake h = map.hatakeList_.ElementAt(k);
				HatakeData d = h.data_;
				if (d == null) {
					continue;
				}
				bool match = taisyou_[0] == 0 ? d.type_ == taisyou_[1] : d.type_ == 1 && d.season_ == taisyou_[1];
				if (match) {
					sum += h.GetParam(i, true);
				}
			}
			return sum;
		}
	}
}
