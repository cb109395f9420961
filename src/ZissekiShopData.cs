namespace data
{
	/// <summary>An item of the achievement shop (row of res/ZissekiShopData.tsv).</summary>
	public class ZissekiShopData
	{
		public string name_;
		public int state_;
		public bool new_;
		public int level_;
		public int flag_;
		public int kind_;
		public int target_;
		public int num_;
		public int[][] price_;
		public string kounyuuTermScript_;
		private bool levelUp_;

		// id name state level flag kind(0 chip model, 1 item) target num price(kind:amount,...) term
		public ZissekiShopData(string[] cols)
		{
			name_ = StreamingData.Col(cols, 1);
			state_ = StreamingData.Int(cols, 2);
			new_ = state_ == 1;
			level_ = StreamingData.Int(cols, 3);
			flag_ = StreamingData.Int(cols, 4);
			kind_ = StreamingData.Int(cols, 5);
			target_ = StreamingData.Int(cols, 6);
			num_ = StreamingData.Int(cols, 7);
			price_ = StreamingData.Pairs(cols, 8);
			kounyuuTermScript_ = StreamingData.Col(cols, 9);
		}

		/// <summary>Flags: 4 = furniture (placed right away), 8 = raises the shop level.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		/// <summary>Amount of price_[i][0] (4 = money, else a stock kind).</summary>
		public int GetPrice(int i)
		{
			return price_[i][1];
		}

		/// <summary>Grants the goods: owned chip models (furniture goes straight to build mode) or items.
		/// A level-up item is sold once and opens the rows of the next shop level.</summary>
		public void Buy()
		{
			main.AppData apdat = main.AppData.GetInstance();
			if (kind_ == 0) {
				apdat.haveChipModels_[target_] += num_;
				apdat.chipModels_[target_].ChangeState(1);
				if (Check(4)) {
					apdat.frmGame_.BuildMode(target_, -1);
				}
			} else {
				apdat.itemData_[target_].AddStock(num_);
			}
			levelUp_ = Check(8);
			if (!levelUp_) {
				return;
			}
			state_ = 2;
			foreach (ZissekiShopData z in apdat.zissekiShopData_) {
				if (z != null && z.state_ == 0 && z.level_ == level_ + 1) {
					z.state_ = 1;
					z.new_ = true;
				}
			}
		}

		/// <summary>True when the last Buy raised the shop level.</summary>
		public bool IsZissekiShopLevelUp()
		{
			return levelUp_;
		}
	}
}
