using System;

namespace data
{
	/// <summary>A guide hint; state_ 1 shows the pointer at its menu entry (row of res/YuudouTextData.tsv).</summary>
	public class YuudouTextData
	{
		public int id_;
		public int state_;
		public string text_;

		// id state text
		public YuudouTextData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			state_ = StreamingData.Int(cols, 1);
			text_ = StreamingData.Col(cols, 2);
		}
	}
}
