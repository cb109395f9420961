namespace data
{
	/// <summary>A contest (exhibition) with its record and scripts (row of res/ContestData.tsv).</summary>
	public class ContestData
	{
		public int id_;
		public string name_;
		public int icon_;
		public int state_;
		public bool new_;
		public int range_;
		public int num_;
		public bool hatake_;
		public int target_;
		public int[] shinsa_;
		public int bonusHatakeParamType_;
		public int bonusChipParamType_;
		public int bonusValue_;
		public string comment_;
		public string execScript_;
		public string haibokuScript_;
		public string talkScript1_;
		public string talkScript2_;
		public int best_ = -1;
		public int bestNum_;
		public int bestSyuruiNum_;
		public int bestPara0_;
		public int bestPara1_;
		public int bestPara2_;
		public int bestPara3_;

		// id name icon state range num hatake target shinsa(9) bonusHatake bonusChip bonusValue comment exec haiboku talk1 talk2
		public ContestData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			icon_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			new_ = state_ == 1;
			range_ = StreamingData.Int(cols, 4);
			num_ = StreamingData.Int(cols, 5);
			hatake_ = StreamingData.Int(cols, 6) == 1;
			target_ = StreamingData.Int(cols, 7);
			shinsa_ = StreamingData.Ints(cols, 8);
			bonusHatakeParamType_ = StreamingData.Int(cols, 9);
			bonusChipParamType_ = StreamingData.Int(cols, 10);
			bonusValue_ = StreamingData.Int(cols, 11);
			comment_ = StreamingData.Col(cols, 12);
			execScript_ = StreamingData.Col(cols, 13);
			haibokuScript_ = StreamingData.Col(cols, 14);
			talkScript1_ = StreamingData.Col(cols, 15);
			talkScript2_ = StreamingData.Col(cols, 16);
		}

		/// <summary>True = judges fields, false = facilities.</summary>
		public bool IsHatake()
		{
			return hatake_;
		}

		/// <summary>True when fields of this data take part (target_ -1 = every data type).</summary>
		public bool IsTaisyou(HatakeData d)
		{
			return hatake_ && (target_ == -1 || d.type_ == target_);
		}

		/// <summary>Judging weight of param i; above 0 = judged.</summary>
		public int GetShinsaParam(int i)
		{
			return i < shinsa_.Length ? shinsa_[i] : 0;
		}

		public string GetShinsaName()
		{
			if (!hatake_) {
				return "施設";
			}
			return target_ == -1 ? "畑" : HatakeData.TYPE_NAME[target_];
		}

		/// <summary>"X の a・b を審査します。" followed by the comment.</summary>
		public string GetExplain()
		{
			string[] names = hatake_ ? HatakeData.PARAM_NAME : ChipModel.PARAM_NAME;
			string s = "";
			for (int i = 0; i < names.Length; i++) {
				if (GetShinsaParam(i) > 0) {
					s += (s.Length > 0 ? "・" : "") + names[i];
				}
			}
			return GetShinsaName() + "の" + s + "を審査します。\n" + comment_;
		}

		public string GetBonusParamText()
		{
			return hatake_ ? HatakeData.PARAM_NAME[bonusHatakeParamType_] : ChipModel.PARAM_NAME[bonusChipParamType_];
		}

		/// <summary>Keeps the result when it beats the best score.</summary>
		public void SetBest(int point, int syuruiNum, int num, int para0, int para1, int para2, int para3)
		{
			if (point <= best_) {
				return;
			}
			best_ = point;
			bestSyuruiNum_ = syuruiNum;
			bestNum_ = num;
			bestPara0_ = para0;
			bestPara1_ = para1;
			bestPara2_ = para2;
			bestPara3_ = para3;
		}

		/// <summary>The prize: bonusValue_ added to the bonus param of every judged field data or of every facility.</summary>
		public void ExecBonus()
		{
			main.AppData apdat = main.AppData.GetInstance();
			if (hatake_) {
				foreach (HatakeData d in apdat.hatakeData_) {
					if (IsTaisyou(d)) {
						d.param_[bonusHatakeParamType_] += bonusValue_;
					}
				}
				return;
			}
			foreach (ChipModel m in apdat.chipModels_) {
				if (m != null) {
					m.param_[bonusChipParamType_] += bonusValue_;
				}
			}
		}

		public void ChangeState(int s)
		{
			if (s == 1 && state_ == 0) {
				new_ = true;
			}
			state_ = s;
		}
	}
}
