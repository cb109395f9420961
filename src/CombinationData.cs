namespace data
{
	/// <summary>A neighbour combination bonus of a field (row of res/CombinationData.tsv).</summary>
	public class CombinationData
	{
		public string name_;
		public int type_;
		public int state_;
		public bool new_;
		public int flag_;
		public int hatakeType_;
		public int chip_;
		public int hatakeParamType_;
		public int hatakeValue_;

		// id name type state flag hatakeType chip paramType value
		public CombinationData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			flag_ = StreamingData.Int(cols, 4);
			hatakeType_ = StreamingData.Int(cols, 5);
			chip_ = StreamingData.Int(cols, 6);
			hatakeParamType_ = StreamingData.Int(cols, 7);
			hatakeValue_ = StreamingData.Int(cols, 8);
		}

		/// <summary>Flags: 2 = uses the neighbour tile's building, 4 = counted in the menu badge.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		/// <summary>True when a field of data d next to model chipId makes this combination.</summary>
		public bool IsMatch(HatakeData d, int chipId)
		{
			return d != null && d.type_ == hatakeType_ && chipId == chip_;
		}
	}
}
