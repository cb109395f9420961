/*
 * Tracks one customer category built from a parsed row: five preference counters, each capped at
 * CUSTOMER_PARAM_MAX, and a level that rises as satisfaction builds up. GetCustomerNum scans the
 * whole global character list on every call instead of keeping a stored count.
 */
using System;

namespace data
{
	/// <summary>A customer category with its satisfaction level (row of res/CharaCategoryData.tsv).</summary>
	public class CharaCategoryData
	{
		/// <summary>
		/// Five entries, one for each customer_param field, in the order GetCustomerParam indexes
		/// them.
		/// </summary>
		public static string[] CUSTOMER_PARAM_NAME = { "食事", "買い物", "遊び", "景色", "ふれあい" };
		public static string[] CUSTOMER_PARAM_EXPLAIN = { "食べ物の好み", "お店の好み", "遊び場の好み", "景色の好み", "動物の好み" };
		public const int CUSTOMER_PARAM_MAX = 7;
		public const int LEVEL_MAX = 5;

		public int id_;
		public string name_;
		public int gender_;
		public int bunrui_;
		public int sukinamono_;
		public int level_ = 1;
		public int exp_;
		public int customer_param0_;
		public int customer_param1_;
		public int customer_param2_;
		public int customer_param3_;
		public int customer_param4_;

		// id name gender bunrui sukinamono
		public CharaCategoryData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			gender_ = StreamingData.Int(cols, 2);
			bunrui_ = StreamingData.Int(cols, 3);
			sukinamono_ = StreamingData.Int(cols, 4);
		}

		/// <summary>Customers of this category found so far (shown in lists).</summary>
		public int GetCustomerNum()
		{
			int n = 0;
			foreach (Character c in main.AppData.GetInstance().characters_) {
				if (c != null && c.category_ == id_ && c.state_ == 1 && c.Check(8)) {
					n++;
				}
			}
			return n;
		}

		public int GetCustomerParam(int i)
		{
			// The array is rebuilt on every call, and an index outside 0 to 4 throws
			// IndexOutOfRangeException.
			int[] p = { customer_param0_, customer_param1_, customer_param2_, customer_param3_, customer_param4_ };
			return p[i];
		}

		public void AddCustomerParam(int i)
		{
			int v = Math.Min(GetCustomerParam(i) + 1, CUSTOMER_PARAM_MAX);
			// Indices 0 to 3 pick their own field and 4 falls to the else branch; a larger index
			// has already thrown inside GetCustomerParam.
			if (i == 0) customer_param0_ = v;
			else if (i == 1) customer_param1_ = v;
			else if (i == 2) customer_param2_ = v;
			else if (i == 3) customer_param3_ = v;
			else customer_param4_ = v;
		}

		/// <summary>Adds satisfaction; every level_ * 100 points raise the level (up to LEVEL_MAX).</summary>
		public void AddSatisfaction(int v)
		{
			exp_ += v;
			// The loop lets one gain cross several levels. At level 1 with exp_ 0, adding 350
			// reaches level 2 with 250 left (cost 100), then level 3 with 50 left (cost 200). At
			// LEVEL_MAX, exp_ keeps growing.
			while (level_ < LEVEL_MAX && exp_ >= level_ * 100) {
				exp_ -= level_ * 100;
				level_++;
			}
		}
	}
}
