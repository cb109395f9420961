namespace data
{
	/// <summary>A staff job (row of res/JobData.tsv).</summary>
	public class JobData
	{
		// Hiring fee by job rank - 1: BASE + paramSum * ADD (+ the min-param part).
		public static int[] KORYOU_KEIYAKUKIN_BASE = { 500, 1000, 2000, 4000, 7000, 10000, 15000 };
		public static int[] KORYOU_KEIYAKUKIN_ADD = { 10, 20, 30, 40, 50, 60, 70 };

		public int id_;
		public string name_;
		public int chip_;
		public int tokuiCategory_;
		public int[] cost_;

		// id name chip tokuiCategory cost(by rank 0..7)
		public JobData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			chip_ = StreamingData.Int(cols, 2);
			tokuiCategory_ = StreamingData.Int(cols, 3);
			cost_ = StreamingData.Ints(cols, 4);
		}
	}
}
