namespace data
{
	/// <summary>A year-end ranking category (row of res/RankingData.tsv).</summary>
	public class RankingData
	{
		// Working values of the ranking screen, parallel to its list.
		public static int[] sRanking = new int[0];
		public static int[] sRankingStartFrame = new int[0];
		public static int[] sRankingEffectFrame = new int[0];

		public string name_;
		public int type_;
		public int best_;
		public int[] border_;
		public int[] bonus_;

		// id name type(0 sales,1 customers,2 facilities,3 staff) best borders(1st,2nd,...) bonuses
		public RankingData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			best_ = StreamingData.Int(cols, 3);
			border_ = StreamingData.Ints(cols, 4);
			bonus_ = StreamingData.Ints(cols, 5);
		}

		/// <summary>This year's figure of the category.</summary>
		public long GetValue()
		{
			main.AppData apdat = main.AppData.GetInstance();
			if (type_ == 0) {
				return apdat.GetYearSales();
			}
			if (type_ == 1) {
				return apdat.GetYearCustomerNum();
			}
			if (type_ == 2) {
				return apdat.GetBuildingNum();
			}
			return apdat.GetResidentNum();
		}

		/// <summary>Place this year: 1 + the number of rival figures above ours.</summary>
		public int GetRanking()
		{
			long v = GetValue();
			int rank = 1;
			foreach (int b in border_) {
				if (b > v) {
					rank++;
				}
			}
			return rank;
		}

		/// <summary>Prize money for a place (nothing below the listed places).</summary>
		public int GetBonusValue(int rank)
		{
			return rank >= 1 && rank <= bonus_.Length ? bonus_[rank - 1] : 0;
		}
	}
}
