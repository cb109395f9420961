/*
 * Wraps an equipment definition with four parameters that start from the definition and can be
 * overwritten, and writes and reads them as five shorts.
 */
namespace game
{
	public class Equip
	{
		public data.EquipData equipData_;
		int[] param_ = new int[4];

		public Equip(data.EquipData d)
		{
			equipData_ = d;
			for (int i = 0; i < param_.Length; ++i) {
				param_[i] = d.GetParam(i);
			}
		}

		public int GetParam(int i)
		{
			return param_[i];
		}

		public void SetOverwriteParam(int p0, int p1, int p2, int p3)
		{
			param_ = new int[] { p0, p1, p2, p3 };
		}

		// Layout: short equipData id, shorts p0..p3 (big-endian).
		public void Serialize(java.io.ByteArrayOutputStream s)
		{
			// The cast to short truncates any id or parameter outside the 16-bit range.
			bririlin.unity.util.StreamUtil.WriteShort(s, (short)equipData_.id_);
			for (int i = 0; i < param_.Length; ++i) {
				bririlin.unity.util.StreamUtil.WriteShort(s, (short)param_[i]);
			}
		}

		public static Equip Deserialize(sbyte[] data, ref int pos)
		{
			// The id comes first and builds the Equip with default params, which the four stored
			// shorts then replace in the order Serialize wrote them.
			Equip equip = new Equip(main.AppData.GetInstance().equipData_[main.AppData.ReadShort(data, ref pos)]);
			for (int i = 0; i < equip.param_.Length; ++i) {
				equip.param_[i] = main.AppData.ReadShort(data, ref pos);
			}
			return equip;
		}
	}
}
