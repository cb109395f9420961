namespace data
{
	/// <summary>A product sold at facilities (row of res/SyouhinData.tsv).</summary>
	public class SyouhinData
	{
		public string name_;
		public int state_;
		public bool new_;
		// [0]: -1 no facility, 0 only model [1], 1 models whose cmbType_ has bit [1]
		public int[] chip_;

		// id name state chip(rule,value)
		public SyouhinData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			state_ = StreamingData.Int(cols, 2);
			chip_ = StreamingData.Ints(cols, 3);
		}
	}
}
