namespace data
{
	/// <summary>A guide hint; state_ 1 shows the pointer at its menu entry (row of res/YuudouTextData.tsv).</summary>
	public class YuudouTextData
	{
		public int state_;

		// id state
		public YuudouTextData(string[] cols)
		{
			state_ = StreamingData.Int(cols, 1);
		}
	}
}
