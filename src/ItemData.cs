namespace data
{
	/// <summary>A shop item with its owned stock (row of res/ItemData.tsv).</summary>
	public class ItemData
	{
		public int id_;
		public string name_;
		public int type_;
		public int chip_;
		public int state_;
		public bool purchase_;
		public bool purchaseNew_;
		public bool new_;
		public int sort_;
		public int haveMax_;
		public int flag_;
		public int monthFrame_;
		public int[][] price_;
		public int stock_;

		// id name type chip state purchase sort haveMax flag frames price(kind:amount,...)
		public ItemData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			chip_ = StreamingData.Int(cols, 3);
			state_ = StreamingData.Int(cols, 4);
			purchase_ = StreamingData.Int(cols, 5) == 1;
			purchaseNew_ = purchase_;
			sort_ = StreamingData.Int(cols, 6);
			haveMax_ = StreamingData.Int(cols, 7);
			flag_ = StreamingData.Int(cols, 8);
			monthFrame_ = StreamingData.Int(cols, 9);
			price_ = StreamingData.Pairs(cols, 10);
		}

		/// <summary>Flags: 32 usable from the item list, 64 town-wide, 256/512/1024 tutorial events.</summary>
		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		public int GetStock()
		{
			return stock_;
		}

		public void AddStock(int n)
		{
			if (stock_ == 0 && n > 0) {
				new_ = true;
			}
			state_ = 1;
			stock_ += n;
		}

		/// <summary>Uses n pieces; <paramref name="seen"/> also clears the new badge.</summary>
		public void SubStock(int n, bool seen)
		{
			stock_ -= n;
			if (seen) {
				new_ = false;
			}
		}

		/// <summary>Amount of price_[row][0] (a stock kind) the item costs.</summary>
		public int GetPrice(int row)
		{
			return price_[row][1];
		}

		/// <summary>Grants one piece. Placed items (type 1) go to build mode and return null;
		/// others push the item-get notice and return it.</summary>
		public form.SubForm Buy()
		{
			AddStock(1);
			main.AppData apdat = main.AppData.GetInstance();
			if (type_ == 1) {
				apdat.frmGame_.BuildMode(chip_, id_);
				return null;
			}
			form.SubForm dlg = new form.SubForm(form.SubForm.TYPE_GET_ITEM);
			dlg.value1_ = id_;
			dlg.value2_ = 1;
			form.FormManager.GetInstance().Push(dlg);
			return dlg;
		}

		public int GetMonthFrame()
		{
			return monthFrame_;
		}

		public void Draw(bririlin.unity.ui.Graphics g, int x, int y)
		{
			main.AppData apdat = main.AppData.GetInstance();
			apdat.DrawChipModel(g, apdat.chipModels_[chip_], x, y, false, 0);
		}
	}
}
