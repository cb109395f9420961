using System;

namespace data
{
	/// <summary>A vehicle picture (row of res/VehicleData.tsv).</summary>
	public class VehicleData
	{
		public int id_;
		public int seb_;

		// id seb
		public VehicleData(string[] cols)
		{
			id_ = StreamingData.Int(cols, 0);
			seb_ = StreamingData.Int(cols, 1);
		}
	}
}
