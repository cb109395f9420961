using System;

namespace data
{
	/// <summary>An equipment kind staff can develop (row of res/EquipData.tsv).</summary>
	public class EquipData
	{
		// Working values of the development screen (set up by the screen).
		public static int[] sKanseiValue = new int[4];
		public static int[] sKanseiEffValue = new int[4];
		public static int[] sKanseiEffFrame = new int[4];
		public static java.util.Vector<int[]> sKanseiEffBonusData = new java.util.Vector<int[]>();
		public static java.util.Vector<int[]> sKanseiEffZairyou = new java.util.Vector<int[]>();

		public int id_;
		public string name_;
		public int type_;
		public int state_;
		public bool new_;
		public int jobRank_;
		public int level_;
		public int num_;
		public int[] param_;
		public int[] limit_;
		public int paramIndex0_;
		public int paramIndex1_;
		public int[][] zairyou_;

		// id name type state jobRank params limits index0 index1 zairyou(material:count,...)
		public EquipData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			name_ = StreamingData.Col(cols, 1);
			type_ = StreamingData.Int(cols, 2);
			state_ = StreamingData.Int(cols, 3);
			jobRank_ = StreamingData.Int(cols, 4);
			param_ = StreamingData.Ints(cols, 5);
			limit_ = StreamingData.Ints(cols, 6);
			paramIndex0_ = StreamingData.Int(cols, 7);
			paramIndex1_ = StreamingData.Int(cols, 8);
			zairyou_ = StreamingData.Pairs(cols, 9);
		}

		/// <summary>Base param i (0..3): the row's value plus one per level, at most the limit.</summary>
		public int GetParam(int i)
		{
			return Math.Min(param_[i] + level_, GetParamLimit(i));
		}

		public int GetParamIndex0()
		{
			return paramIndex0_;
		}

		public int GetParamIndex1()
		{
			return paramIndex1_;
		}

		public int GetParamLimit(int i)
		{
			return limit_[i];
		}

		/// <summary>Pieces still to make for the next level: level L+1 needs (L+1)*(L+2) pieces in all.</summary>
		public int GetRestNumLevel()
		{
			return Math.Max(0, (level_ + 1) * (level_ + 2) - num_);
		}
	}
}
