// Stands in for the framework's saved property record.
namespace bririlin.unity.util
{
	public class Property
	{
		public int[] ints = new int[200];
		public string[] strs = new string[20];
		public long[] lngs = new long[10];
		public sbyte[][] bins = new sbyte[10][];

		public Property()
		{
			for (int i = 0; i < strs.Length; i++)
			{
				strs[i] = "";
			}
			for (int i = 0; i < bins.Length; i++)
			{
				bins[i] = new sbyte[0];
			}
		}
	}
}
