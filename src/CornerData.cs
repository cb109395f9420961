namespace data
{
	/// <summary>An event corner (row of res/CornerData.tsv).</summary>
	public class CornerData
	{
		public int id_;
		public string name_;
		public int price_;

		// id name price
		public CornerData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			price_ = StreamingData.Int(cols, 2);
		}
	}
}
