/*
 * Owns the cell grid and the placed buildings, and keeps three derived structures in step with
 * placement: each cell's child_ pointer, the connected groups of same-model field buildings in
 * hatakeList_, and each building's road and combination state. Every change gathers neighbours
 * first, then Detach or Attach updates cells and fields, and finally links are recomputed around
 * the affected buildings. Move and remove also rebuild the animals afterwards. Link updates read
 * neighbours through the cells, so they must run after the cells are set.
 */
namespace game
{
	// A map of cells (mapchips_[y][x]) with the buildings placed on it.
	public class Map
	{
		public const int CHIP_W = 16;
		public const int TYPE_ROAD = 1;
		public const int TYPE_IRIGUCHI = 2;
		public const int TYPE_HATAKE = 4;

		public MapChip[][] mapchips_;
		public java.util.Vector buildings_ = new java.util.Vector();
		public java.util.Vector<Hatake> hatakeList_ = new java.util.Vector<Hatake>();
		public data.CornerData[] cornerList_ = new data.CornerData[4];
		public data.ItemData[] uniqueItem_ = new data.ItemData[4];
		public int[] uniqueItemFrame_ = new int[4];
		public java.util.Vector history_ = new java.util.Vector();
		int width_;
		int height_;

		public Map(int w, int h)
		{
			width_ = w;
			height_ = h;
			mapchips_ = new MapChip[h][];
			for (int y = 0; y < h; ++y) {
				mapchips_[y] = new MapChip[w];
				for (int x = 0; x < w; ++x) {
					mapchips_[y][x] = new MapChip(this, x, y);
				}
			}
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}

		public MapChip GetMapChip(int xi, int yi)
		{
			// Out-of-range coordinates give null instead of throwing, and the neighbour scans
			// depend on this at map edges.
			return CheckLot(xi, yi) ? mapchips_[yi][xi] : null;
		}

		public bool CheckLot(int xi, int yi)
		{
			return xi >= 0 && yi >= 0 && xi < width_ && yi < height_;
		}

		public Building PutBuilding(int chipModelId, int xi, int yi)
		{
			// The building is created before the free check so its model size is known; if the
			// spot is taken it is discarded and the map stays unchanged.
			Building b = new Building(this, chipModelId, xi, yi);
			if (!IsFree(b, xi, yi)) {
				return null;
			}
			buildings_.AddElement(b);
			Attach(b, null);
			RefreshLinks(b);
			return b;
		}

		public void RemoveBuilding(Building b)
		{
			// Neighbours are gathered before Detach, while they still touch b, so their links can
			// be redone after b is gone.
			java.util.Vector<Building> around = GetNeighbours(b, true);
			Detach(b);
			buildings_.RemoveElement(b);
			if (b.resident_ != null) {
				b.resident_.home_ = null;
				b.resident_ = null;
			}
			UpdateLinks(around, null);
			CheckAnimals();
		}

		public bool MoveBuilding(Building b, int xi, int yi)
		{
			if (!IsFree(b, xi, yi)) {
				return false;
			}
			// The old field serves as a template, so a field building moved away keeps data_,
			// state_ and kenkou_ if it has to start a new group.
			Hatake old = b.hatake_;
			java.util.Vector<Building> around = GetNeighbours(b, true);
			Detach(b);
			UpdateLinks(around, null);
			b.xi_ = xi;
			b.yi_ = yi;
			Attach(b, old);
			RefreshLinks(b);
			CheckAnimals();
			return true;
		}

		// The distinct buildings touching b's cells (4 sides, or also the corners).
		public java.util.Vector<Building> GetNeighbours(Building b, bool diagonal)
		{
			java.util.Vector<Building> list = new java.util.Vector<Building>();
			// Scans a ring one cell wider than b on every side. side is false only for the four
			// corner cells: for a 1x1 building at (2,2), (1,1) is a corner and (2,1) a side. b's
			// own cells are skipped because their child_ is b.
			for (int y = b.yi_ - 1; y <= b.yi_ + b.GetHeight(); ++y) {
				for (int x = b.xi_ - 1; x <= b.xi_ + b.GetWidth(); ++x) {
					bool side = x >= b.xi_ && x < b.xi_ + b.GetWidth() || y >= b.yi_ && y < b.yi_ + b.GetHeight();
					MapChip chip = GetMapChip(x, y);
					if ((side || diagonal) && chip != null && chip.child_ != null && chip.child_ != b && !list.Contains(chip.child_)) {
						list.AddElement(chip.child_);
					}
				}
			}
			return list;
		}

		public Building GetNearIriguchi(int xi, int yi)
		{
			Building near = null;
			int best = int.MaxValue;
			for (int i = 0; i < buildings_.Size(); ++i) {
				Building b = (Building)buildings_.ElementAt(i);
				int d = System.Math.Abs(b.xi_ - xi) + System.Math.Abs(b.yi_ - yi);
				if (b.GetModel().type_ == TYPE_IRIGUCHI && d < best) {
					near = b;
					best = d;
				}
			}
			return near;
		}

		// {x, y} cell of a random entrance.
		public int[] GetRandomGate(bool iriguchi)
		{
			java.util.Vector gates = new java.util.Vector();
			for (int i = 0; i < buildings_.Size(); ++i) {
				Building b = (Building)buildings_.ElementAt(i);
				if (b.GetModel().type_ == TYPE_IRIGUCHI) {
					gates.AddElement(b);
				}
			}
			Building gate = (Building)gates.ElementAt(main.AppData.Random(gates.Size()));
			return new int[] { gate.xi_, gate.yi_ };
		}

		public void AddMapHistory(string text, Human who, int icon, int value)
		{
			// A nonzero value is added after a space, so text with value 5 becomes "text 5".
			history_.AddElement(value != 0 ? text + " " + value : text);
		}

		// Each building of an animal field keeps one young animal (the parent's oyako_) on the map.
		public void CheckAnimals()
		{
			java.util.Vector<Human> humans = main.AppData.GetInstance().humans_;
			for (int i = 0; i < hatakeList_.Size(); ++i) {
				Hatake hatake = hatakeList_.ElementAt(i);
				int chara = -1;
				// Only type 2 field data gives an animal; otherwise chara stays -1 and every
				// animal of the field is removed.
				if (hatake.data_ != null && hatake.data_.type_ == 2) {
					chara = hatake.data_.GetCharacter().oyako_;
				}
				// Walking backwards keeps removals from shifting indices not yet visited; animals
				// of another character, or beyond the building count, are removed.
				for (int j = hatake.animals_.Size() - 1; j >= 0; --j) {
					Human animal = hatake.animals_.ElementAt(j);
					if (animal.characterIndex_ != chara || j >= hatake.buildings_.Size()) {
						hatake.animals_.RemoveElementAt(j);
						humans.RemoveElement(animal);
					}
				}
				// Animal k stands on building k of the field, so new animals fill from the first
				// building that has none.
				while (chara != -1 && hatake.animals_.Size() < hatake.buildings_.Size()) {
					Building b = hatake.buildings_.ElementAt(hatake.animals_.Size());
					Human animal = new Human(2, chara);
					animal.map_ = this;
					animal.x_ = b.xi_ * CHIP_W;
					animal.y_ = b.yi_ * CHIP_W;
					hatake.animals_.AddElement(animal);
					humans.AddElement(animal);
				}
			}
		}

		bool IsFree(Building b, int xi, int yi)
		{
			for (int y = yi; y < yi + b.GetHeight(); ++y) {
				for (int x = xi; x < xi + b.GetWidth(); ++x) {
					MapChip chip = GetMapChip(x, y);
					// Cells that already hold b count as free, which lets MoveBuilding shift b
					// onto its own cells.
					if (chip == null || chip.child_ != null && chip.child_ != b) {
						return false;
					}
				}
			}
			return true;
		}

		void SetCells(Building b, Building child)
		{
			for (int y = b.yi_; y < b.yi_ + b.GetHeight(); ++y) {
				for (int x = b.xi_; x < b.xi_ + b.GetWidth(); ++x) {
					mapchips_[y][x].child_ = child;
				}
			}
		}

		void Attach(Building b, Hatake template)
		{
			// The cells must point to b before JoinField, because JoinField finds neighbours
			// through the cells.
			SetCells(b, b);
			if (b.GetModel().type_ == TYPE_HATAKE) {
				JoinField(b, template);
			}
		}

		// Frees b's cells and splits its field into the groups that stay connected.
		void Detach(Building b)
		{
			SetCells(b, null);
			Hatake old = b.hatake_;
			if (old == null) {
				return;
			}
			b.hatake_ = null;
			old.buildings_.RemoveElement(b);
			// The old group is broken up and each remaining member joins again. Members that still
			// touch each other regroup, and the first member that finds no group starts a new one
			// copying the old data.
			hatakeList_.RemoveElement(old);
			// Its animals leave humans_; CheckAnimals recreates them later for the new groups.
			for (int i = 0; i < old.animals_.Size(); ++i) {
				main.AppData.GetInstance().humans_.RemoveElement(old.animals_.ElementAt(i));
			}
			for (int i = 0; i < old.buildings_.Size(); ++i) {
				old.buildings_.ElementAt(i).hatake_ = null;
			}
			for (int i = 0; i < old.buildings_.Size(); ++i) {
				JoinField(old.buildings_.ElementAt(i), old);
			}
		}

		// b joins (and merges) the fields of the same model next to it, else starts one like template.
		void JoinField(Building b, Hatake template)
		{
			Hatake field = null;
			java.util.Vector<Building> around = GetNeighbours(b, false);
			for (int i = 0; i < around.Size(); ++i) {
				Building nb = around.ElementAt(i);
				// Only neighbours with the same model id merge, and a group already chosen is
				// skipped so it is not merged with itself.
				if (nb.hatake_ == null || nb.GetModelId() != b.GetModelId() || nb.hatake_ == field) {
					continue;
				}
				if (field == null) {
					field = nb.hatake_;
					continue;
				}
				Hatake other = nb.hatake_;
				// Merging moves every building of the other group into the first group found, then
				// drops the other group from the list.
				for (int j = 0; j < other.buildings_.Size(); ++j) {
					other.buildings_.ElementAt(j).hatake_ = field;
					field.buildings_.AddElement(other.buildings_.ElementAt(j));
				}
				hatakeList_.RemoveElement(other);
			}
			if (field == null) {
				field = new Hatake();
				if (template != null) {
					field.data_ = template.data_;
					field.state_ = template.state_;
					field.kenkou_ = template.kenkou_;
				}
				hatakeList_.AddElement(field);
			}
			b.hatake_ = field;
			field.buildings_.AddElement(b);
		}

		// Road links and combinations of the listed buildings, their fields and b.
		void UpdateLinks(java.util.Vector<Building> list, Building b)
		{
			if (b != null) {
				list.AddElement(b);
			}
			for (int i = 0; i < list.Size(); ++i) {
				Building building = list.ElementAt(i);
				// The list grows during the loop so that whole field groups are covered, and
				// Contains keeps each building in it once.
				for (int j = 0; building.hatake_ != null && j < building.hatake_.buildings_.Size(); ++j) {
					if (!list.Contains(building.hatake_.buildings_.ElementAt(j))) {
						list.AddElement(building.hatake_.buildings_.ElementAt(j));
					}
				}
				UpdateLinks(building);
			}
		}

		public void RefreshLinks(Building b)
		{
			UpdateLinks(GetNeighbours(b, true), b);
		}

		bool HasRoad(Building b)
		{
			java.util.Vector<Building> around = GetNeighbours(b, true);
			for (int j = 0; j < around.Size(); ++j) {
				if (around.ElementAt(j).GetModel().type_ == TYPE_ROAD) {
					return true;
				}
			}
			return false;
		}

		// michiganai_: no road next to the building (for a field: to none of its cells).
		void UpdateLinks(Building b)
		{
			data.CombinationData[] table = main.AppData.GetInstance().combinationData_;
			b.michiganai_ = !HasRoad(b);
			for (int j = 0; b.hatake_ != null && j < b.hatake_.buildings_.Size(); ++j) {
				b.michiganai_ = b.michiganai_ && !HasRoad(b.hatake_.buildings_.ElementAt(j));
			}
			// combinations_ is rebuilt from scratch on each call, and the second slot is always 1.
			b.combinations_ = new java.util.Vector<int[]>();
			java.util.Vector<Building> around = GetNeighbours(b, true);
			for (int j = 0; j < around.Size(); ++j) {
				Building nb = around.ElementAt(j);
				for (int k = 0; k < table.Length; ++k) {
					// A rule matches either way round: b's field data with the neighbour's model,
					// or the reverse. A rule that matches several neighbours is added once for
					// each of them.
					if (table[k] == null || !table[k].IsMatch(b.GetHatakeData(), nb.GetModelId()) && !table[k].IsMatch(nb.GetHatakeData(), b.GetModelId())) {
						continue;
					}
					b.combinations_.AddElement(new int[] { k, 1 });
					// The first match of a rule marks it found and new; later matches leave state_
					// as it is.
					if (table[k].state_ == 0) {
						table[k].state_ = 1;
						table[k].new_ = true;
					}
				}
			}
		}
	}
}
