/*
 * Holds one placed building: its top-left cell on a Map, a model id that is looked up in the
 * global chip model table on every call, the field group it belongs to and its resident. Map fills
 * in hatake_, michiganai_ and combinations_ whenever buildings are placed, moved or removed.
 * SetResident replaces the model id with the chip of the resident's job.
 */
namespace game
{
	public class Building
	{
		public Map map_;
		public int xi_;
		public int yi_;
		public Hatake hatake_;
		public Human resident_;
		public int buildWait_;
		public bool michiganai_;
		public java.util.Vector<int[]> combinations_ = new java.util.Vector<int[]>();
		public java.util.Vector<int[]> syouhin_ = new java.util.Vector<int[]>();
		int modelId_;

		public Building(Map map, int modelId, int xi, int yi)
		{
			map_ = map;
			modelId_ = modelId;
			xi_ = xi;
			yi_ = yi;
			// The wait is copied once from the model, and IsConstructing stays true while it is
			// above zero.
			buildWait_ = GetModel().GetBuildWait();
			// -1 marks a model without syouhin_, and then the list starts empty.
			if (GetModel().syouhin_ != -1) {
				syouhin_.AddElement(new int[] { GetModel().syouhin_ });
			}
		}

		public data.ChipModel GetModel()
		{
			return main.AppData.GetInstance().chipModels_[modelId_];
		}

		// With resolve, the model shown in place of this one (refId_).
		public data.ChipModel GetModel(bool resolve)
		{
			data.ChipModel model = GetModel();
			if (resolve && model.refId_ != -1) {
				return main.AppData.GetInstance().chipModels_[model.refId_];
			}
			return model;
		}

		public int GetModelId()
		{
			return modelId_;
		}

		public void SetModelId(int chipId)
		{
			modelId_ = chipId;
		}

		public int GetWidth()
		{
			return GetModel().GetWidthNum();
		}

		public int GetHeight()
		{
			return GetModel().GetHeightNum();
		}

		public data.HatakeData GetHatakeData()
		{
			return hatake_ != null ? hatake_.data_ : null;
		}

		public MapChip GetMapChip()
		{
			return map_.GetMapChip(xi_, yi_);
		}

		public Human GetHomeResident()
		{
			return resident_;
		}

		public bool IsConstructing()
		{
			return buildWait_ > 0;
		}

		public bool IsHatake()
		{
			return hatake_ != null;
		}

		// A hired human moves in; the house takes the model of the human's job.
		public void SetResident(Human h)
		{
			resident_ = h;
			h.home_ = this;
			// Width, height and type all come through GetModel, so they follow the new id at once.
			SetModelId(h.GetJobData().chip_);
		}
	}
}
