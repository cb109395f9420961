using System;

namespace data
{
	/// <summary>A product sold at facilities (row of res/SyouhinData.tsv).</summary>
	public class SyouhinData
	{
		public int id_;
		public string name_;
		public int state_;
		public bool new_;
		public int price_;
		// [0]: -1 no facility, 0 only model [1], 1 models whose cmbType_ has bit [1]
		public int[] chip_;

		// id name state price chip(rule,value)
		public SyouhinData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			state_ = StreamingData.Int(cols, 2);
			price_ = StreamingData.Int(cols, 3);
			chip_ = StreamingData.Ints(cols, 4);
		}
	}
}
