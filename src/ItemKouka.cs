namespace game
{
	// The effect of a used item: one record per human it acted on.
	public class ItemKouka
	{
		public class ItemKoukaRecord
		{
			public int humanId_;
			public int paramIndex_;
			public int value_;
		}

		public data.ItemData item_;
		public java.util.Vector records_ = new java.util.Vector();

		public ItemKouka(data.ItemData item)
		{
			item_ = item;
		}

		public void AddRecord(int humanId, int paramIndex, int value)
		{
			ItemKoukaRecord record = new ItemKoukaRecord();
			record.humanId_ = humanId;
			record.paramIndex_ = paramIndex;
			record.value_ = value;
			records_.AddElement(record);
		}
	}
}
