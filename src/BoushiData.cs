namespace data
{
	/// <summary>A hat (row of res/BoushiData.tsv).</summary>
	public class BoushiData
	{
		public int id_;
		public string name_;
		public int state_;
		public int flag_;

		// id name state flag
		public BoushiData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			state_ = StreamingData.Int(cols, 2);
			flag_ = StreamingData.Int(cols, 3);
		}

		/// <summary>Flag 1 = selectable when setting up the player.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}
	}
}
