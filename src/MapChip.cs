namespace game
{
	// One cell of a map; child_ is the building covering it.
	public class MapChip
	{
		public Map map_;
		public int xi_;
		public int yi_;
		public Building child_;

		public MapChip(Map map, int xi, int yi)
		{
			map_ = map;
			xi_ = xi;
			yi_ = yi;
		}

		public Building GetBuilding()
		{
			return child_;
		}

		// A building of more than one cell is a structure.
		public Building GetStructBuilding()
		{
			if (child_ != null && child_.GetWidth() * child_.GetHeight() > 1) {
				return child_;
			}
			return null;
		}

		public data.ChipModel GetModel()
		{
			return child_ != null ? child_.GetModel() : null;
		}

		public int GetModelId()
		{
			return child_ != null ? child_.GetModelId() : -1;
		}

		// Model frame; a field adds its growth state.
		public int GetFrame()
		{
			if (child_ == null) {
				return 0;
			}
			int frame = main.AppData.ClampMin(child_.GetModel().frame_, 0);
			if (child_.hatake_ != null && child_.hatake_.data_ != null) {
				frame += child_.hatake_.state_;
			}
			return frame;
		}
	}
}
