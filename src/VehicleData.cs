namespace data
{
	/// <summary>A vehicle picture (row of res/VehicleData.tsv).</summary>
	public class VehicleData
	{
		public int seb_;

		// id seb
		public VehicleData(string[] cols)
		{
			seb_ = StreamingData.Int(cols, 1);
		}
	}
}
