namespace game
{
	// A field: adjacent field cells of one model.
	public class Hatake
	{
		public const int RESIDENT_RANGE = 3;

		public data.HatakeData data_;
		public java.util.Vector<Building> buildings_ = new java.util.Vector<Building>();
		public int state_;
		public int kenkou_ = 10;
		public java.util.Vector<Human> animals_ = new java.util.Vector<Human>();
		int[] bonus_ = new int[9];

		// 0-4 the data's params, 7 the cap of 8, 8 the number of random bonuses.
		public int GetParam(int i, bool withBonus)
		{
			int value = 0;
			if (i < 5 && data_ != null) {
				value = data_.GetParam(i);
			} else if (i == 7) {
				value = buildings_.Size() * 2;
			} else if (i == 8) {
				value = buildings_.Size();
			}
			return withBonus ? value + bonus_[i] : value;
		}

		public void SetBonusParam(int i, int v)
		{
			bonus_[i] = v;
		}

		// Plants d; reset starts the growth over and drops the bonuses.
		public void SetHatakeData(data.HatakeData d, bool reset)
		{
			data_ = d;
			for (int i = 0; i < buildings_.Size(); ++i) {
				buildings_.ElementAt(i).map_.RefreshLinks(buildings_.ElementAt(i));
			}
			if (reset) {
				state_ = 0;
				bonus_ = new int[9];
			}
		}

		// 1 = sick.
		public int GetKenkou()
		{
			return kenkou_ < 5 ? 1 : 0;
		}

		public int GetAnimalNumKodomo()
		{
			return animals_.Size();
		}

		// {combination index, count, x, y} for each match with a neighbouring building.
		public java.util.Vector<int[]> GetCombination()
		{
			java.util.Vector<int[]> list = new java.util.Vector<int[]>();
			for (int i = 0; i < buildings_.Size(); ++i) {
				Building b = buildings_.ElementAt(i);
				java.util.Vector<Building> around = b.map_.GetNeighbours(b, true);
				for (int j = 0; j < around.Size(); ++j) {
					Building nb = around.ElementAt(j);
					if (nb.hatake_ == this) {
						continue;
					}
					data.CombinationData[] table = main.AppData.GetInstance().combinationData_;
					for (int k = 0; k < table.Length; ++k) {
						if (table[k] != null && table[k].IsMatch(data_, nb.GetModelId())) {
							list.AddElement(new int[] { k, 1, nb.xi_, nb.yi_ });
						}
					}
				}
			}
			return list;
		}

		// Staff whose home is within RESIDENT_RANGE cells of the field.
		public java.util.Vector<Human> GetAroundResident()
		{
			java.util.Vector<Human> list = new java.util.Vector<Human>();
			java.util.Vector<Human> humans = main.AppData.GetInstance().humans_;
			for (int i = 0; i < humans.Size(); ++i) {
				Human h = humans.ElementAt(i);
				if (h.type_ != 0 || h.home_ == null) {
					continue;
				}
				for (int j = 0; j < buildings_.Size(); ++j) {
					Building b = buildings_.ElementAt(j);
					if (System.Math.Abs(h.home_.xi_ - b.xi_) <= RESIDENT_RANGE && System.Math.Abs(h.home_.yi_ - b.yi_) <= RESIDENT_RANGE) {
						list.AddElement(h);
						break;
					}
				}
			}
			return list;
		}
	}
}
