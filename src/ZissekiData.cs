namespace data
{
	/// <summary>An achievement with its find and clear conditions (row of res/ZissekiData.tsv).</summary>
	public class ZissekiData
	{
		public static string[] CATEGORY_NAME = { "すべて", "畑", "施設", "お客さん" };

		public string name_;
		public int category_;
		public int state_;
		public int pointType_;
		public int point_;
		public string findTermScript_;
		public string clearTermScript_;

		// id name category state pointType point findTerm clearTerm
		public ZissekiData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			category_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			pointType_ = StreamingData.Int(cols, 4);
			point_ = StreamingData.Int(cols, 5);
			findTermScript_ = StreamingData.Col(cols, 6);
			clearTermScript_ = StreamingData.Col(cols, 7);
		}

		/// <summary>0 hidden, 1 found, 2 cleared (claimable), 3 claimed.</summary>
		public void ChangeState(int s)
		{
			state_ = s;
		}
	}
}
