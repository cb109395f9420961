/*
 * Init sets up a SubForm for whichever screen type_ selects. It first does the shared setup: the
 * base init, the cached AppData, Canvas and FormManager singletons, soft labels taken from
 * configData_, and a view rectangle placed below the game's top bar. A long if/else chain on type_
 * then fills the form's shared working fields: the ary1_..ary4_ vectors, the list1_/list2_/qlist1_
 * arrays, the value and jingle fields, and for list screens the geometry (listViewH_,
 * numElements_, numMaxViewW_/H_, listBoxHeight_, space_, touchScroll_) that later drawing and
 * touch code reads. Event-style screens assign eventIds_ and then call SetEvent(0) on a fresh
 * 30-slot resEvents_. Fields such as page_, value0_, value1_, human_, chara_, mapchip_ and ary1_
 * are read as inputs by some branches, so callers must set them before Init.
 */
namespace form {

public partial class SubForm : MyFormBase
{
	/// <summary>
	/// Returns true in every case except type 14. There it returns whatever Pop or Push returns, so
	/// the caller may get a form that has already replaced itself on the stack.
	/// </summary>
	public override bool Init()
	{
		// The base initialisation runs first, so anything it prepares exists before this method
		// overwrites the form's working state.
		base.Init();

		// The trace line is written only when Config.PRINT is set; it records which type_ is being
		// initialised.
		if (bririlin.common.cfg.Config.PRINT) {
			bririlin.unity.util.Log.Info("SubForm.init " + type_);
		}
		// The three singletons are cached in fields for the rest of the form. Only the view-height
		// step below checks apdat_ for null; the type branches dereference it directly.
		apdat_ = main.AppData.GetInstance();
		canvas_ = bririlin.unity.ui.Canvas.GetInstance();
		formMan_ = FormManager.GetInstance();

		canvas_.DecideKeyState();

		// jingle_ starts at -1 and changes only in branches that assign it. frame_ restarts at 0
		// on every Init, so per-frame counters begin fresh.
		jingle_ = -1;
		frame_ = 0;

		// Scratch vector. Only the build-group branch reuses it, pointing it at each category list
		// while sorting.
		java.util.Vector ary = new java.util.Vector();

		// The row of configData_ for type_ supplies two indices into AppData.softLabels_. Entry
		// [0] becomes the first soft label and entry [1] the second; the other two are passed as
		// null.
		int dlgid = configData_[type_][0];
		int dialog = configData_[type_][1];

		SetSoftLabel(main.AppData.softLabels_[dlgid], main.AppData.softLabels_[dialog], null, null);

		// VIEW_W is the full game width, so the centring formula gives VIEW_X = (w - w) / 2 = 0.
		// For example, a width of 240 gives VIEW_X 0.
		VIEW_W = view_.GetGameWidth();
		VIEW_X = (view_.GetGameWidth() - VIEW_W) / 2;
		VIEW_Y = 0;
		// The top bar height is reserved only while the game form exists. With a game height of
		// 320 and a bar of 30, VIEW_Y is 30 and VIEW_H is 290; with no game form, VIEW_H is the
		// full 320.
		if (apdat_ != null && apdat_.ExistForm(apdat_.frmGame_)) {
			VIEW_Y = apdat_.GetTopBarHeight();
		}
		VIEW_H = view_.GetGameHeight() - VIEW_Y;
		// The width and height computed here are also kept in _oldViewW and _oldViewH.
		_oldViewW = VIEW_W;
		_oldViewH = VIEW_H;

		// The form manager's forms are scanned for others whose GetId() is 4, skipping this form
		// itself. The game form's offscreen buffer is reset only when none is found; changeMap
		// stays false here, so the count alone decides.
		if (apdat_.frmGame_ != null && apdat_.save_ != null) {
			int num = 0;
			bool changeMap = false;
			if (formMan_ != null) {
				for (int i = 0; i < formMan_.GetFormsNum(); ++i) {
					bririlin.unity.form.FormBase formBase = formMan_.GetForm(i);
					if (formBase == this) {
						continue;
					}
					if (formBase.GetId() == 4) {
						++num;
					}
				}
			}
			if (num == 0 && !changeMap) {
				apdat_.frmGame_.ResetOffscreen();
			}
		}
		// Type 2 clears menus_ and then adds menu entries 1, 2, 3 and 5, each with second argument
		// 1, in that order.
		if (type_ == 2) {
			menus_ = null;
			AddMenu(1, 1);
			AddMenu(2, 1);
			AddMenu(3, 1);
			AddMenu(5, 1);
		} else if (type_ == 4) {
		} else if (type_ == TYPE_SHOP_MENU) {
			// The shop menu only refreshes two AppData states before it is shown; it builds no
			// list here.
			apdat_.UpdateChipModelNew();
			apdat_.UpdateZissekiShopNew();
		} else if (type_ == TYPE_INFO_MENU) {
			apdat_.UpdateHatakeNew();
			// The info menu holds two lists: ary1_ is the resident list and ary2_ is the
			// find-customer list.
			ary1_ = apdat_.GetResidentList();
			ary2_ = apdat_.GetFindCustomerList();
		} else if (type_ == 50) {
		} else if (type_ == TYPE_RESIDENT_MENU) {
		} else if (type_ == TYPE_HUKUSOU_MENU) {
		} else if (type_ == 5) {
			// Type 5 lays out a 192x152 text box with 8-pixel line spacing in dark grey
			// RGB(30,30,30). The text is manualTexts_[page_], so page_ must already be a valid
			// index.
			textLay_ = new bririlin.unity.ui.TextLayout();
			textLay_.SetSize(192, 152);
			textLay_.SetLineSpace(8);
			// Debug builds call SetTextCheckSize(-1) on the layout.
			if (bririlin.common.cfg.Config.DEBUG) {
				textLay_.SetTextCheckSize(-1);
			}
			textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
			textLay_.SetText(apdat_.manualTexts_[page_]);
			// Flush is called after SetText, once the text and all layout settings are in place.
			textLay_.Flush();

			// Event screens allocate a 30-slot resource table and assign eventIds_ before calling
			// SetEvent(0).
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 14 };
			SetEvent(0);
		} else if (type_ == 6) {
			// Type 6 opens a dialog through InitDialog with one LT-localised line.
			InitDialog(LT("ゲームセーブ中"), string.Empty);
		} else if (type_ == 7) {
		} else if (type_ == 3 || type_ == TYPE_EVENT_ZENGAMEN) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			SetEvent(0);

			// ary1_ is filled with seven freshly created Human(1, 100) objects.
			ary1_ = new java.util.Vector();
			for (int i = 0; i < 7; ++i) {
				game.Human human = new game.Human(1, 100);
				ary1_.AddElement(human);
			}
		} else if (type_ == 63) {
			// Type 63 adds menus 7, 8 and 9. Unlike type 2, it does not clear menus_ first.
			AddMenu(7, 1);
			AddMenu(8, 1);
			AddMenu(9, 1);
		} else if (type_ == 10) {
			// Type 10 hands all of its setup to InitBuild.
			InitBuild();
		} else if (type_ == TYPE_BUILD_GROUP_LIST) {
			// The build-group list keeps three category buckets. Each bucket holds {modelId,
			// count} pairs, one per distinct resolved model.
			java.util.Vector[] tempNums = new java.util.Vector[3];
			for (int i = 0; i < tempNums.Length; ++i) {
				tempNums[i] = new java.util.Vector();
			}

			game.Map map = apdat_.scene_.GetTownMap();
			// A building is counted only when it passes all of these: its position is a lot per
			// CheckLot, its model type_ is not 9, its model passes Check(524288), and its
			// category, clamped to at least 0, is below 3.
			for (int i = 0; i < map.buildings_.Size(); ++i) {
				game.Building building = (game.Building)map.buildings_.ElementAt(i);
				if (!map.CheckLot(building.xi_, building.yi_)) {
					continue;
				}
				if (building.GetModel().type_ == 9) {
					continue;
				}
				if (!building.GetModel().Check(524288)) {
					continue;
				}
				int index = main.AppData.ClampMin(building.GetModel().category_, 0);
				if (index >= tempNums.Length) {
					continue;
				}
				bool exist = false;
				// Each building's model id is resolved before comparing. A TYPE_SHOP_MENU model
				// whose hatake data has type_ 3 becomes chipModels_[266]; a model of type 16
				// becomes chipModels_[TYPE_BUILD_GROUP_HATAKE_LIST]; after that, a refId_ other
				// than -1 redirects to chipModels_[refId_]. A matching pair has its count raised
				// by one.
				for (int j = 0; j < tempNums[index].Size(); ++j) {
					int[] value2 = (int[])tempNums[index].ElementAt(j);
					data.ChipModel chip = building.GetModel();
					if (chip.id_ == TYPE_SHOP_MENU && building.hatake_.data_ != null && building.hatake_.data_.type_ == 3) chip = apdat_.chipModels_[266];
					if (chip.type_ == 16) chip = apdat_.chipModels_[TYPE_BUILD_GROUP_HATAKE_LIST];
					if (chip.refId_ != -1) {
						chip = apdat_.chipModels_[chip.refId_];
					}
					if (value2[0] == chip.id_) {
						++value2[1];
						exist = true;
						break;
					}
				}
				// With no matching pair, the same resolution runs and a new {id, 1} pair is
				// appended. For example, two buildings resolving to model 40 in category 1 end up
				// as a single pair {40, 2}.
				if (!exist) {
					data.ChipModel model = building.GetModel();
					if (model.id_ == TYPE_SHOP_MENU && building.hatake_.data_ != null && building.hatake_.data_.type_ == 3) model = apdat_.chipModels_[266];
					if (model.type_ == 16) model = apdat_.chipModels_[TYPE_BUILD_GROUP_HATAKE_LIST];
					if (model.refId_ != -1) {
						model = apdat_.chipModels_[model.refId_];
					}
					tempNums[index].AddElement(new int[] { model.id_, 1 });
				}
			}

			// Each bucket is bubble-sorted ascending by chipModels_[id].sort_, with adjacent swaps
			// walking back toward j. For sort values 5, 2, 8, pass j=0 first compares 2 with 8 (no
			// swap) and then 5 with 2 (swap), giving 2, 5, 8.
			for (int i = 0; i < tempNums.Length; ++i) {
				ary = tempNums[i];
				for (int j = 0; j < ary.Size() - 1; ++j) {
					for (int k = ary.Size() - 1; k > j; --k) {
						int[] value2 = (int[])ary.ElementAt(k - 1);
						int[] value3 = (int[])ary.ElementAt(k);
						if (apdat_.chipModels_[value2[0]].sort_ > apdat_.chipModels_[value3[0]].sort_) {
							object swap = ary.ElementAt(k);
							ary.SetElementAt(ary.ElementAt(k - 1), k);
							ary.SetElementAt(swap, k - 1);
						}
					}
				}
			}

			// buildList_[category][i] stores {count, modelId}, the reverse of the temporary pair
			// order.
			buildList_ = new int[tempNums.Length][][];

			for (int i = 0; i < tempNums.Length; ++i) {
				buildList_[i] = new int[tempNums[i].Size()][];
				for (int j = 0; j < tempNums[i].Size(); ++j) {
					int[] build = (int[])tempNums[i].ElementAt(j);
					// For four special model ids the building count is replaced by a count of map
					// hatakes, skipping entries whose data_ is null. TYPE_GET_ITEM counts data
					// type 0, TYPE_SHOP_MENU type 1, 266 type 3, and TYPE_BUILD_GROUP_LIST type 2.
					// For example, hatakes with data types 0, 0, 1 and null give the TYPE_GET_ITEM
					// entry a count of 2.
					if (build[0] == TYPE_GET_ITEM) {
						int akihatake = 0;
						for (int k = 0; k < map.hatakeList_.Size(); ++k) {
							game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(k);
							if (hatake.data_ == null) {
								continue;
							}
							if (hatake.data_.type_ != 0) {
								continue;
							}
							akihatake++;
						}
						build[1] = akihatake;
					}
					if (build[0] == TYPE_SHOP_MENU) {
						int farm = 0;
						for (int k = 0; k < map.hatakeList_.Size(); ++k) {
							game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(k);
							if (hatake.data_ == null) {
								continue;
							}
							if (hatake.data_.type_ != 1) {
								continue;
							}
							farm++;
						}
						build[1] = farm;
					}
					if (build[0] == 266) {
						int kisseki = 0;
						for (int k = 0; k < map.hatakeList_.Size(); ++k) {
							game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(k);
							if (hatake.data_ == null) {
								continue;
							}
							if (hatake.data_.type_ != 3) {
								continue;
							}
							kisseki++;
						}
						build[1] = kisseki;
					}
					if (build[0] == TYPE_BUILD_GROUP_LIST) {
						int space = 0;
						for (int k = 0; k < map.hatakeList_.Size(); ++k) {
							game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(k);
							if (hatake.data_ == null) {
								continue;
							}
							if (hatake.data_.type_ != 2) {
								continue;
							}
							space++;
						}
						build[1] = space;
					}
					buildList_[i][j] = new int[] { build[1], build[0] };
				}
			}

			// The screen opens on category 0, so numElements_ comes from buildList_[0].
			buildCategory_ = 0;

			touchScroll_ = 0;
			listViewH_ = VIEW_H - 35 - 42;
			numElements_ = buildList_[buildCategory_].Length;
			numMaxElements_ = numElements_;
			// Columns are (VIEW_W - 19 + 8) / 103 and rows are listViewH_ / 70, where a 66-pixel
			// box plus 4 spacing makes 70. With VIEW_W 240 and VIEW_H 290 this gives 229 / 103 = 2
			// columns, and 213 / 70 = 3 rows.
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2 + 8) / 103;
			numMaxViewH_ = listViewH_ / 70;
			listBoxHeight_ = 66;
			space_ = 4;
			// Both selection indices start at -1.
			select_ = -1;
			select2_ = -1;
		} else if (type_ == 11) {
			// Types 11, TYPE_NEW_HATAKE, TYPE_NEW_CUSTOMER and 16 share the same setup: event id 6
			// and jingle TYPE_SOUBI_KAIHATSU_CONFIRM. Type 16 also sets human_ to the first
			// resident.
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == TYPE_NEW_HATAKE) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == TYPE_NEW_CUSTOMER) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == 16) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
			human_ = apdat_.GetFirstResident();
		} else if (type_ == 66) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			// Same event setup as above, but with jingle TYPE_MANZOKU_LEVEL_UP.
			jingle_ = TYPE_MANZOKU_LEVEL_UP;
		} else if (type_ == TYPE_TUUSAN_RAIJYOUSYASUU) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
			// A Human is built for chara_.id_ at (0,0) on the current map, so chara_ must be set
			// before Init. Commands are queued in order, a move (120, 0, 0) and then state 11, and
			// flag bit 0x2000 is switched on.
			human_ = new game.Human(1, chara_.id_);
			human_.ChangeState(0);
			human_.x_ = 0;
			human_.y_ = 0;
			human_.map_ = apdat_.scene_.GetCurrentMap();
			human_.AddCommandMove(120, 0, 0);
			human_.AddCommandState(11);
			human_.flag_ = bririlin.unity.util.BitUtil.On(human_.flag_, 0x2000);
			ary1_ = apdat_.GetResidentList();
		} else if (type_ == TYPE_MANZOKU_LEVEL_UP) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = 42;

			// ary2_ lists characters that pass Check(8) and belong to chara_'s category. The order
			// is: state-1 characters first, ascending by sort_, then all others, ascending by
			// sort_.
			ary2_ = new java.util.Vector();

			data.CharaCategoryData charaCategoryData = chara_.GetCharaCategory();
			for (int i = 0; i < apdat_.characters_.Length; ++i) {
				data.Character j = apdat_.characters_[i];
				if (j == null) {
					continue;
				}
				if (!j.Check(8)) {
					continue;
				}
				if (j.category_ != charaCategoryData.id_) {
					continue;
				}
				// A state-1 character goes in front of the first non-state-1 entry, or in front of
				// a state-1 entry with a higher sort_. For example, [A(s1,3), B(s0,1)] plus
				// C(s1,5) becomes [A, C, B]. Then D(s0,0) skips A and C and lands before B, giving
				// [A, C, D, B].
				if (j.state_ == 1) {
					bool inserted = false;
					for (int k = 0; k < ary2_.Size(); ++k) {
						data.Character value1 = (data.Character)ary2_.ElementAt(k);
						if (value1.state_ == 1) {
							if (j.sort_ < value1.sort_) {
								ary2_.InsertElementAt(j, k);
								inserted = true;
								break;
							}
						} else {
							ary2_.InsertElementAt(j, k);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						ary2_.AddElement(j);
					}
				} else {
					bool inserted = false;
					for (int k = 0; k < ary2_.Size(); ++k) {
						data.Character value1 = (data.Character)ary2_.ElementAt(k);
						if (value1.state_ == 1) {
							continue;
						}
						if (j.sort_ < value1.sort_) {
							ary2_.InsertElementAt(j, k);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						ary2_.AddElement(j);
					}
				}
			}
		} else if (type_ == 58) {
		} else if (type_ == TYPE_HATAKE_LEVEL_UP) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = 42;
			// The event keyed TYPE_BUILD_CONFIRM runs once, with hatakedata_.name_, and only if
			// CheckAlreadyEvent says it has not happened yet. hatakedata_ must be non-null here.
			if (!apdat_.CheckAlreadyEvent(TYPE_BUILD_CONFIRM)) {
				apdat_.ExecEvent(TYPE_BUILD_CONFIRM, hatakedata_.name_, null);
			}
		} else if (type_ == TYPE_JOB_RANKUP) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 5 };

			SetEvent(0);

			jingle_ = 42;
		} else if (type_ == 51) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 8 };

			SetEvent(0);
		} else if (type_ == TYPE_BUILD_INFO || type_ == TYPE_BUILD_INFO2 || type_ == TYPE_BUILD_CONFIRM) {
			// chipModel_ starts as the map chip's model. When the chip has a struct building, that
			// building's GetModel(true) replaces it.
			if (mapchip_ != null) {
				chipModel_ = mapchip_.GetModel();
				if (mapchip_.GetStructBuilding() != null) {
					chipModel_ = mapchip_.GetStructBuilding().GetModel(true);
				}
			}
			select2_ = -1;

			ary2_ = new java.util.Vector();
			// Combination entries with the same key [0] are merged and their [1] values summed.
			// The first entry for a key is added as ArrayCopy's result, and later entries add into
			// it. For example, {3,1}, {5,2}, {3,4} become {3,5}, {5,2}.
			if (mapchip_ != null) {
				game.Building building = mapchip_.GetBuilding();
				for (int j = 0; j < building.combinations_.Size(); ++j) {
					int[] condition = building.combinations_.ElementAt(j);
					bool checked2 = false;
					for (int k = 0; k < ary2_.Size(); ++k) {
						int[] cond = (int[])ary2_.ElementAt(k);
						if (condition[0] == cond[0]) {
							cond[1] += condition[1];
							checked2 = true;
							break;
						}
					}
					if (!checked2) {
						int[] condition2 = (int[])main.AppData.ArrayCopy(condition);
						ary2_.AddElement(condition2);
					}
				}
			}

			if (mapchip_ != null) {
				game.Building building = mapchip_.GetBuilding();

				// The list covers building.syouhin_ in one column of 12-pixel rows. Its height is
				// the constant TYPE_NENMATSU_RANKING, so rows = that height / 12.
				listViewH_ = TYPE_NENMATSU_RANKING;
				numElements_ = building.syouhin_.Size();
				numMaxElements_ = numElements_;
				numMaxViewW_ = 1;
				numMaxViewH_ = listViewH_ / 12;
				listBoxHeight_ = 12;
				space_ = 0;
			}
		} else if (type_ == 34 || type_ == 35) {
			// For types 34 and 35, hatakedata_ is taken from the chip's building when there is
			// one. select_ becomes its index within the caller-supplied ary1_.
			if (mapchip_ != null && mapchip_.GetBuilding() != null) {
				hatakedata_ = mapchip_.GetBuilding().GetHatakeData();
			}
			if (hatakedata_ != null && ary1_ != null) {
				select_ = ary1_.IndexOf(hatakedata_);
			}
			if (type_ == 35) {
				// Type 35 merges the hatake's combinations with the same key-summing rule as
				// above. The list is 99 pixels tall with 16-pixel rows, which gives 6 visible
				// rows.
				ary2_ = new java.util.Vector();
				if (mapchip_ != null) {
					game.Building building = mapchip_.GetBuilding();
					java.util.Vector<int[]> array = building.hatake_.GetCombination();
					for (int j = 0; j < array.Size(); ++j) {
						int[] condition = array.ElementAt(j);
						bool checked2 = false;
						for (int k = 0; k < ary2_.Size(); ++k) {
							int[] cond = (int[])ary2_.ElementAt(k);
							if (condition[0] == cond[0]) {
								cond[1] += condition[1];
								checked2 = true;
								break;
							}
						}
						if (!checked2) {
							int[] condition2 = (int[])main.AppData.ArrayCopy(condition);
							ary2_.AddElement(condition2);
						}
					}
				}

				listViewH_ = 99;
				numElements_ = ary2_.Size();
				numMaxElements_ = numElements_;
				numMaxViewW_ = 1;
				numMaxViewH_ = listViewH_ / 16;
				listBoxHeight_ = 16;
				space_ = 0;
			}
		} else if (type_ == 14) {
			// With no applicants, this form pops itself and pushes a message dialog. Init returns
			// Push's result immediately, skipping the rest of the branch.
			if (apdat_.employHuman_.Size() == 0) {
				Pop();
				return Push(MakeDialog(LT("応募がありませんでした。\n来週以降また募集してください。")));
			}

			ary1_ = new java.util.Vector();
			// list1_[i] holds each applicant's contract fee, parallel to ary1_. jobRank_ - 1
			// indexes the KORYOU tables, so jobRank_ must be at least 1.
			list1_ = new int[apdat_.employHuman_.Size()];
			for (int i = 0; i < apdat_.employHuman_.Size(); ++i) {
				game.Human human = (game.Human)apdat_.employHuman_.ElementAt(i);
				int jobRank16 = human.jobRank_ -1;
				int paramSum = 0;
				// paramSum adds params 0 to 2, and minParam is param 3.
				int minParam = human.GetParam(3, true);
				for (int j = 0; j < 3; ++j) {
					paramSum += human.GetParam(j, true);
				}
				// Without flag 0x400000, the fee is BASE[r] + paramSum*ADD[r] +
				// minParam*SOUBI_LIST3_W, and the salary is (100 + (paramSum+minParam)/2*20) *
				// jobRank_. For example, paramSum 30, param 3 = 11 and rank 2 give 41/2 = 20, then
				// 100 + 400 = 500, then 1000. With the flag set, the fee is salary * 10.
				if (!bririlin.unity.util.BitUtil.Check(human.flag_, 0x400000)) {
					list1_[i] = data.JobData.KORYOU_KEIYAKUKIN_BASE[jobRank16] + paramSum * data.JobData.KORYOU_KEIYAKUKIN_ADD[jobRank16] + minParam * SOUBI_LIST3_W;
					human.salary_ = 100 + (paramSum + minParam) / 2 * 20;
					human.salary_ *= human.jobRank_;
				} else {
					list1_[i] = human.salary_ * 10;
				}
				ary1_.AddElement(human);
			}

			page_ = 0;

			if (ary1_.Size() == 0) {
				return Pop();
			}
			// The event keyed TYPE_SHOP_MENU runs only the first time it is reached.
			if (!apdat_.CheckAlreadyEvent(TYPE_SHOP_MENU)) {
				apdat_.ExecEvent(TYPE_SHOP_MENU, null, null);
			}
		} else if (type_ == TYPE_RESIDENT_LIST) {
			ary1_ = apdat_.GetResidentList();
			// When human_ is in the resident list it becomes the selection, and the scroll starts
			// 5 rows above it, never below 0. Index 3 gives 0; index 9 gives 4.
			if (human_ != null) {
				int x = ary1_.IndexOf(human_);
				if (x != -1) {
					select_ = x;
					scrollValue_ = select_ - 5;
					if (scrollValue_ < 0)
						scrollValue_ = 0;
				}
			}

			// The resident list uses 24-pixel rows in one column under a 103-pixel header and
			// footer allowance.
			listViewH_ = VIEW_H - 61 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;

			touchScroll_ = 0;
		} else if (type_ == 24) {
			ary1_ = new java.util.Vector();
			ary2_ = new java.util.Vector();

			// ary1_ holds the character categories that have at least one customer. page_ becomes
			// the position of category value1_ within that filtered list, and is set only if that
			// category passes the filter.
			for (int i = 0; i < apdat_.charaCategoryData_.Length; ++i) {
				if (apdat_.charaCategoryData_[i] == null) {
					continue;
				}
				if (apdat_.charaCategoryData_[i].GetCustomerNum() == 0) {
					continue;
				}
				if (i == value1_) {
					page_ = ary1_.Size();
				}
				ary1_.AddElement(apdat_.charaCategoryData_[i]);
			}

			// ary2_ uses the same state-1-first, sort_-ascending insertion as the level-up screen,
			// restricted to characters of category value1_.
			for (int i = 0; i < apdat_.characters_.Length; ++i) {
				data.Character c = apdat_.characters_[i];
				if (c == null) {
					continue;
				}
				if (!c.Check(8)) {
					continue;
				}
				if (c.category_ != value1_) {
					continue;
				}
				if (c.state_ == 1) {
					bool inserted = false;
					for (int j = 0; j < ary2_.Size(); ++j) {
						data.Character value1 = (data.Character)ary2_.ElementAt(j);
						if (value1.state_ == 1) {
							if (c.sort_ < value1.sort_) {
								ary2_.InsertElementAt(c, j);
								inserted = true;
								break;
							}
						} else {
							ary2_.InsertElementAt(c, j);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						ary2_.AddElement(c);
					}
				} else {
					bool inserted = false;
					for (int j = 0; j < ary2_.Size(); ++j) {
						data.Character value1 = (data.Character)ary2_.ElementAt(j);
						if (value1.state_ == 1) {
							continue;
						}
						if (c.sort_ < value1.sort_) {
							ary2_.InsertElementAt(c, j);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						ary2_.AddElement(c);
					}
				}
			}

			listViewH_ = 153;
			numElements_ = ary2_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 16;
			listBoxHeight_ = 16;
			space_ = 0;

			touchScroll_ = 0;
			// When chara_ is given, value0_ becomes 1 and the list scrolls so chara_'s 16-pixel
			// row sits at the top, clamped to the last page. For example, with 20 rows and index
			// 15, -240 is limited to -320 + 153 = -167. If chara_ is not found, the index stays 0.
			if (chara_ != null) {
				value0_ = 1;
				int index = 0;
				for (int j = 0; j < ary2_.Size(); ++j) {
					data.Character value1 = (data.Character)ary2_.ElementAt(j);
					if (value1 == chara_) {
						index = j;
						break;
					}
				}
				touchScroll_ = index * -16;
				if (touchScroll_ < numElements_ * -16 + listViewH_) {
					touchScroll_ = numElements_ * -16 + listViewH_;
				}
			}

			// list1_ comes from GetHikitsugiCustomerFind.
			list1_ = apdat_.GetHikitsugiCustomerFind();
		} else if (type_ == TYPE_CHARA_CATEGORY_LIST) {
			// Lists the categories that have customers, laid out in columns of 208 pixels: (VIEW_W
			// - 19) / 208 columns.
			ary1_ = new java.util.Vector();

			for (int i = 0; i < apdat_.charaCategoryData_.Length; ++i) {
				if (apdat_.charaCategoryData_[i] == null) {
					continue;
				}
				if (apdat_.charaCategoryData_[i].GetCustomerNum() == 0) {
					continue;
				}
				ary1_.AddElement(apdat_.charaCategoryData_[i]);
			}

			listViewH_ = VIEW_H - 61 - 2 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2) / 208;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;

			touchScroll_ = 0;
		} else if (type_ == TYPE_GET_ITEM) {
			jingle_ = TYPE_MANZOKU_LEVEL_UP;
		} else if (type_ == 20) {
			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == TYPE_ITEM_SHOP) {
			// Items that are purchasable and in state 1 are sorted ascending by sort_. An item
			// with the same sort_ as an existing one goes after it.
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.itemData_.Length; ++i) {
				if (apdat_.itemData_[i] == null) {
					continue;
				}
				if (!apdat_.itemData_[i].purchase_) {
					continue;
				}
				if (apdat_.itemData_[i].state_ != 1) {
					continue;
				}
				bool inserted = false;
				for (int j = 0; j < ary1_.Size(); ++j) {
					data.ItemData value1 = (data.ItemData)ary1_.ElementAt(j);
					if (apdat_.itemData_[i].sort_ < value1.sort_) {
						ary1_.InsertElementAt(apdat_.itemData_[i], j);
						inserted = true;
						break;
					}
				}
				if (!inserted) {
					ary1_.AddElement(apdat_.itemData_[i]);
				}
			}

			// The height also subtracts the constant TYPE_AISYOU_LIST. A 58-pixel box plus 1
			// spacing matches the 59-pixel row step.
			listViewH_ = VIEW_H - 37 - 42 - TYPE_AISYOU_LIST;
			touchScroll_ = 0;

			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 59;
			listBoxHeight_ = 58;
			space_ = 1;
			select_ = -1;
		} else if (type_ == 60) {
			// Type 60 delegates its list to UpdateZissekiShopList.
			UpdateZissekiShopList();
		} else if (type_ == TYPE_AISYOU_LIST) {
			ary1_ = apdat_.GetFindAisyouList();

			listViewH_ = VIEW_H - 61 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
		} else if (type_ == TYPE_AISYOU_DETAIL_LIST) {
			// The detail list scrolls to row value1_ at 92 pixels per row, clamped with an extra 2
			// pixels at the end. For example, with 10 rows and a 250-pixel view the limit is -920
			// - 2 + 250 = -672, so value1_ 9 (-828) is clamped to -672.
			ary1_ = apdat_.GetFindAisyouList();
			listViewH_ = VIEW_H - 37 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 92;
			listBoxHeight_ = AISYOU_DETAIL_LIST_H;
			space_ = 2;
			touchScroll_ = value1_ * -92;
			if (touchScroll_ < numElements_ * -92 - 2 + listViewH_) {
				touchScroll_ = numElements_ * -92 - 2 + listViewH_;
			}
		} else if (type_ == 26) {
			// Items with stock above 0, sorted ascending by sort_. Columns step by
			// ITEM_LIST_STEP_X and rows by 76, which is the 74-pixel box plus 2 spacing.
			ary1_ = new java.util.Vector();

			for (int i = 0; i < apdat_.itemData_.Length; ++i) {
				if (apdat_.itemData_[i] == null) {
					continue;
				}
				if (apdat_.itemData_[i].GetStock() <= 0) {
					continue;
				}
				bool inserted = false;
				for (int j = 0; j < ary1_.Size(); ++j) {
					data.ItemData value1 = (data.ItemData)ary1_.ElementAt(j);
					if (apdat_.itemData_[i].sort_ < value1.sort_) {
						ary1_.InsertElementAt(apdat_.itemData_[i], j);
						inserted = true;
						break;
					}
				}
				if (!inserted) {
					ary1_.AddElement(apdat_.itemData_[i]);
				}
			}

			listViewH_ = VIEW_H - 37 - 42;
			touchScroll_ = 0;

			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2) / ITEM_LIST_STEP_X;
			numMaxViewH_ = listViewH_ / 76;
			listBoxHeight_ = 74;
			space_ = 2;
		} else if (type_ == TYPE_NEW_SOUBI) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			// Event 146 runs with value2_ as its parameter, with no already-run check, so it runs
			// on every Init of this type.
			apdat_.ExecEvent(146, null, new int[] { value2_ });
		} else if (type_ == 30) {
			// ary1_[0] is a combined list and ary1_[i] is the list for category i, for i from 1 to
			// CATEGORY_NAME.Length - 1. Entries in state 0 or 3 are left out. State-2 entries are
			// pushed to the front of both lists and the rest are appended.
			ary1_ = new java.util.Vector();
			java.util.Vector<data.ZissekiData> array = new java.util.Vector<data.ZissekiData>();
			ary1_.AddElement(array);

			for (int i = 1; i < data.ZissekiData.CATEGORY_NAME.Length; ++i) {
				java.util.Vector<data.ZissekiData> tempArray = new java.util.Vector<data.ZissekiData>();
				ary1_.AddElement(tempArray);
				for (int j = 0; j < apdat_.zissekiData_.Length; ++j) {
					if (apdat_.zissekiData_[j] == null) {
						continue;
					}
					if (apdat_.zissekiData_[j].state_ == 0) {
						continue;
					}
					if (apdat_.zissekiData_[j].state_ == 3) {
						continue;
					}
					if (apdat_.zissekiData_[j].state_ == 2) {
						if (apdat_.zissekiData_[j].category_ == i) {
							array.InsertElementAt(apdat_.zissekiData_[j], 0);
							tempArray.InsertElementAt(apdat_.zissekiData_[j], 0);
						}
					} else {
						if (apdat_.zissekiData_[j].category_ == i) {
							array.AddElement(apdat_.zissekiData_[j]);
							tempArray.AddElement(apdat_.zissekiData_[j]);
						}

					}
				}
			}

			// numElements_ counts the combined list. The box is 34 pixels with space_ -1, so rows
			// step by 33, matching listViewH_ / 33.
			listViewH_ = VIEW_H - 67 - 42;
			numElements_ = array.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 33;
			listBoxHeight_ = 34;
			space_ = -1;
		} else if (type_ == TYPE_ZISSEKI_GET) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_HATAKE_LEVEL_UP;

			ary1_ = apdat_.GetResidentList();
		} else if (type_ == 32) {
			// Type 32 builds three pages from hatakeData_ categories 0, 1 and 2, keeping state 1
			// only.
			apdat_.UpdateHatakeNew();
			ary1_ = new java.util.Vector();
			int[] index = new int[] { 0, 1, 2 };
			for (int i = 0; i < index.Length; ++i) {
				java.util.Vector tempArray = new java.util.Vector();
				for (int j = 0; j < apdat_.hatakeData_.Length; ++j) {
					if (apdat_.hatakeData_[j] == null) {
						continue;
					}
					if (apdat_.hatakeData_[j].category_ != index[i]) {
						continue;
					}
					if (apdat_.hatakeData_[j].state_ != 1) {
						continue;
					}
					bool inserted = false;
					// new_ entries stay first, in insertion order. A non-new entry skips past all
					// new ones and goes before the first one with a lower sort_, which makes the
					// non-new part descending: inserting 2 and then 5 gives [5, 2].
					for (int k = 0; k < tempArray.Size(); ++k) {
						data.HatakeData value1 = (data.HatakeData)tempArray.ElementAt(k);
						if (apdat_.hatakeData_[j].new_ && !value1.new_) {
							tempArray.InsertElementAt(apdat_.hatakeData_[j], k);
							inserted = true;
							break;
						} else if (value1.new_) {
							continue;
						} else if (apdat_.hatakeData_[j].sort_ > value1.sort_) {
							tempArray.InsertElementAt(apdat_.hatakeData_[j], k);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						tempArray.AddElement(apdat_.hatakeData_[j]);
					}
				}
				ary1_.AddElement(tempArray);
			}

			// page_ is chosen from the chip's model: TYPE_SHOP_MENU gives 1 and
			// TYPE_BUILD_GROUP_LIST gives 2. Otherwise page_ keeps its prior value, which must
			// index ary1_.
			if (mapchip_ != null) {
				if (mapchip_.GetModel().id_ == TYPE_SHOP_MENU) page_ = 1;
				if (mapchip_.GetModel().id_ == TYPE_BUILD_GROUP_LIST) page_ = 2;
			}
			java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);

			listViewH_ = VIEW_H - 37 - 42;
			touchScroll_ = 0;
			numElements_ = list.Size();
			numMaxElements_ = numElements_;
			// 66-pixel cells, made of a 58-pixel box plus 8 spacing, set both the column count and
			// the row count.
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2) / 66;
			numMaxViewH_ = listViewH_ / 66;
			listBoxHeight_ = 58;
			space_ = 8;
			select_ = -1;
		} else if (type_ == 53) {
			apdat_.UpdateHatakeNew();
			ary1_ = new java.util.Vector();
			// Pages are grouped by hatakeData_ type_ in the order 0, 1, 3, 2, so type 2 sits on
			// page 3, which is the page chosen for TYPE_BUILD_GROUP_LIST below.
			int[] index = new int[] { 0, 1, 3, 2 };
			for (int i = 0; i < index.Length; ++i) {
				java.util.Vector tempArray = new java.util.Vector();
				for (int j = 0; j < apdat_.hatakeData_.Length; ++j) {
					if (apdat_.hatakeData_[j] == null) {
						continue;
					}
					if (apdat_.hatakeData_[j].type_ != index[i]) {
						continue;
					}
					if (apdat_.hatakeData_[j].state_ != 1) {
						continue;
					}
					bool inserted = false;
					for (int k = 0; k < tempArray.Size(); ++k) {
						data.HatakeData value1 = (data.HatakeData)tempArray.ElementAt(k);
						if (apdat_.hatakeData_[j].new_ && !value1.new_) {
							tempArray.InsertElementAt(apdat_.hatakeData_[j], k);
							inserted = true;
							break;
						} else if (value1.new_) {
							continue;
						} else if (apdat_.hatakeData_[j].sort_ > value1.sort_) {
							tempArray.InsertElementAt(apdat_.hatakeData_[j], k);
							inserted = true;
							break;
						}
					}
					if (!inserted) {
						tempArray.AddElement(apdat_.hatakeData_[j]);
					}
				}
				ary1_.AddElement(tempArray);
			}

			if (mapchip_ != null) {
				if (mapchip_.GetModel().id_ == TYPE_SHOP_MENU)
					page_ = 1;
				if (mapchip_.GetModel().id_ == TYPE_BUILD_GROUP_LIST)
					page_ = 3;
			}

			if (type_ == 53) {
				// buildNum_ is recounted from scratch: first zeroed for every hatakeData_, then
				// raised once for each on-lot building whose hatake has data.
				for (int j = 0; j < apdat_.hatakeData_.Length; ++j) {
					if (apdat_.hatakeData_[j] == null) {
						continue;
					}
					apdat_.hatakeData_[j].buildNum_ = 0;
				}
				game.Map map = apdat_.scene_.GetTownMap();
				for (int j = 0; j < map.buildings_.Size(); ++j) {
					game.Building b = (game.Building)map.buildings_.ElementAt(j);
					if (!map.CheckLot(b.xi_, b.yi_)) {
						continue;
					}
					if (b.hatake_ == null) {
						continue;
					}
					if (b.hatake_.data_ == null) {
						continue;
					}
					b.hatake_.data_.buildNum_++;
				}
			}

			java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);

			listViewH_ = VIEW_H - 67 - 42;
			touchScroll_ = 0;
			numElements_ = list.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2) / 66;
			numMaxViewH_ = listViewH_ / 66;
			listBoxHeight_ = 58;
			space_ = 8;
			select_ = -1;
		} else if (type_ == 33) {
			// Two qlist1_ slots, each {-1, 0}. ary1_ is the residents around the chip's hatake, so
			// mapchip_ must be set.
			qlist1_ = new int[2][];
			for (int i = 0; i < qlist1_.Length; ++i) {
				qlist1_[i] = new int[2];
				qlist1_[i][0] = -1;
			}

			ary1_ = mapchip_.GetBuilding().hatake_.GetAroundResident();
		} else if (type_ == 36) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 7 };

			SetEvent(0);

			jingle_ = TYPE_HATAKE_LEVEL_UP;
			// The one-time event 8 runs for category-0 hatakes and the one-time event 63 for
			// category-1 hatakes.
			data.HatakeData hatake = mapchip_.GetBuilding().GetHatakeData();
			if (hatake.category_ == 0) {
				if (!apdat_.CheckAlreadyEvent(8)) {
					apdat_.ExecEvent(8, null, null);
				}
			}
			if (hatake.category_ == 1) {
				if (!apdat_.CheckAlreadyEvent(63)) {
					apdat_.ExecEvent(63, null, null);
				}
			}
		} else if (type_ == 59 || type_ == 64) {
		} else if (type_ == 37) {
			// value1_ is 1 when stock of item value0_ is above 0, otherwise 0.
			value1_ = 0;
			if (apdat_.GetZaikoNum(value0_, true) > 0) {
				value1_ = 1;
			}
		} else if (type_ == TYPE_SOUBI_HENKOU) {
		} else if (type_ == TYPE_SOUBI_LIST) {
			// Lists equipment in state 1 whose type_ equals page_, in array order.
			ary1_ = new java.util.Vector();

			for (int i = 0; i < apdat_.equipData_.Length; ++i) {
				if (apdat_.equipData_[i] == null) {
					continue;
				}
				if (apdat_.equipData_[i].state_ != 1) {
					continue;
				}
				if (apdat_.equipData_[i].type_ != page_) {
					continue;
				}
				ary1_.AddElement(apdat_.equipData_[i]);
			}

			listViewH_ = VIEW_H - 37 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 36;
			listBoxHeight_ = 36;
			space_ = 0;

			touchScroll_ = 0;
		} else if (type_ == TYPE_SOUBI_KAIHATSU_CONFIRM) {
			// One qlist1_ slot, set to {-1, 0}.
			qlist1_ = new int[1][];
			for (int i = 0; i < qlist1_.Length; ++i) {
				qlist1_[i] = new int[2];
				qlist1_[i][0] = -1;
			}

			data.EquipData equipData;
			equipData = apdat_.equipData_[value1_];
			// For each material pair {id, need}, the stock is reduced by need only when it already
			// has at least need. A short material is left untouched; for example, stock 3 and need
			// 5 subtract nothing.
			for (int i = 0; i < equipData.zairyou_.Length; ++i) {
				int num = apdat_.GetZaikoNum(equipData.zairyou_[i][0], true);
				if (num >= equipData.zairyou_[i][1]) {
					apdat_.SubZaiko(equipData.zairyou_[i][0], equipData.zairyou_[i][1], true);
				}
			}
		} else if (type_ == TYPE_SOUBI_KAIHATSU) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 4 };

			SetEvent(0);

			data.EquipData equipData;
			equipData = apdat_.equipData_[value1_];
			// The equipment's four params are stored in static EquipData fields, and the static
			// effect arrays are reset. Being static, they are shared by every reader rather than
			// kept per form.
			data.EquipData.sKanseiValue = new int[4];
			for (int i = 0; i < 4; ++i) {
				data.EquipData.sKanseiValue[i] = equipData.GetParam(i);
			}

			data.EquipData.sKanseiEffValue = new int[4];
			data.EquipData.sKanseiEffFrame = new int[4];
			data.EquipData.sKanseiEffBonusData = new java.util.Vector<int[]>();
			data.EquipData.sKanseiEffZairyou = new java.util.Vector<int[]>();

			ary1_ = new java.util.Vector();

			// ary1_ collects the equipment's material pairs and then each of human_'s
			// soubi_zairyou_ slots that is not -1. Each slot is reset to {-1, -1} once copied, so
			// a second Init would not add them again.
			for (int i = 0; i < equipData.zairyou_.Length; ++i) {
				int[] j = new int[2];
				j[0] = equipData.zairyou_[i][0];
				j[1] = equipData.zairyou_[i][1];
				ary1_.AddElement(j);
			}
			for (int i = 0; i < human_.soubi_zairyou_.Length; ++i) {
				if (human_.soubi_zairyou_[i][0] == -1) {
					continue;
				}
				int[] j = new int[2];
				j[0] = human_.soubi_zairyou_[i][0];
				j[1] = human_.soubi_zairyou_[i][1];
				ary1_.AddElement(j);
				human_.soubi_zairyou_[i][0] = -1;
				human_.soubi_zairyou_[i][1] = -1;
			}

			// human_'s soubi_kaihtasu_id_ is set to -1 once its materials have been collected.
			human_.soubi_kaihtasu_id_ = -1;

			if (!apdat_.CheckAlreadyEvent(TYPE_SOUBI_KAIHATSU_CONFIRM)) {
				apdat_.ExecEvent(TYPE_SOUBI_KAIHATSU_CONFIRM, null, null);
			}

			// The one-time event TYPE_SOUBI_KAIHATSU_CONFIRM runs before this, and jingle_ is set
			// to TYPE_SHOP_MENU.
			jingle_ = TYPE_SHOP_MENU;
		} else if (type_ == 42) {
			ary1_ = new java.util.Vector();
			// ary1_ holds the human's equipment in equip_'s slot (by equipData_.type_) first, then
			// equip_.
			ary1_.AddElement(human_.equip_[equip_.equipData_.type_]);
			ary1_.AddElement(equip_);
		} else if (type_ == 12 || type_ == 52) {
			// When the caller has not supplied ary1_, it becomes the resident list and page_
			// becomes human_'s index in it.
			if (ary1_ == null) {
				ary1_ = apdat_.GetResidentList();
				page_ = ary1_.IndexOf(human_);
			}
			// For type 12, when human_ has a home, its combinations are merged by key. The
			// 114-pixel list with 16-pixel rows shows 7 rows.
			if (type_ == 12 && human_.home_ != null) {
				game.Building building = human_.home_;
				ary2_ = new java.util.Vector();
				for (int j = 0; j < building.combinations_.Size(); ++j) {
					int[] condition = building.combinations_.ElementAt(j);
					bool checked2 = false;
					for (int k = 0; k < ary2_.Size(); ++k) {
						int[] cond = (int[])ary2_.ElementAt(k);
						if (condition[0] == cond[0]) {
							cond[1] += condition[1];
							checked2 = true;
							break;
						}
					}
					if (!checked2) {
						int[] condition2 = (int[])main.AppData.ArrayCopy(condition);
						ary2_.AddElement(condition2);
					}
				}
				listViewH_ = 114;
				numElements_ = ary2_.Size();
				numMaxElements_ = numElements_;
				numMaxViewW_ = 1;
				numMaxViewH_ = listViewH_ / 16;
				listBoxHeight_ = 16;
				space_ = 0;
			}
		} else if (type_ == 69) {
			ary1_ = new java.util.Vector();
			// ary1_ holds human_'s home first, then the chip's building.
			ary1_.AddElement(human_.home_);
			ary1_.AddElement(mapchip_.GetBuilding());
		} else if (type_ == 70) {
			ary1_ = new java.util.Vector();

			// ary1_ holds the distinct humans named in itemKouka_'s records, skipping ids that
			// GetHuman cannot resolve. numElements_ still counts records, not distinct humans.
			for (int i = 0; i < itemKouka_.records_.Size(); ++i) {
				game.ItemKouka.ItemKoukaRecord record = (game.ItemKouka.ItemKoukaRecord)itemKouka_.records_.ElementAt(i);
				game.Human h = apdat_.GetHuman(record.humanId_);
				if (h == null) {
					continue;
				}
				if (ary1_.Contains(h)) {
					continue;
				}
				ary1_.AddElement(h);
			}

			ary2_ = new java.util.Vector();
			ary2_.AddElement(apdat_.characters_[DLGID_TICKET_PATROL]);
			ary2_.AddElement(apdat_.characters_[301]);
			ary2_.AddElement(apdat_.characters_[302]);

			listViewH_ = 120;
			numElements_ = itemKouka_.records_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
			touchScroll_ = 0;

			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == TYPE_ITEM_KOUKA_KODOMO) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 6 };

			SetEvent(0);

			jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
		} else if (type_ == TYPE_NENMATSU_RANKING) {
			ary1_ = new java.util.Vector();

			for (int i = 0; i < apdat_.rankingData_.Length; ++i) {
				if (apdat_.rankingData_[i] == null) {
					continue;
				}
				ary1_.AddElement(apdat_.rankingData_[i]);
			}

			// Static ranking arrays are sized to the number of non-null ranking entries. Entry i
			// starts at frame i * TYPE_HATAKE_LEVEL_UP + 30, and its effect frame is that start
			// plus TYPE_RESIDENT_LIST.
			data.RankingData.sRanking = new int[ary1_.Size()];
			data.RankingData.sRankingStartFrame = new int[ary1_.Size()];
			data.RankingData.sRankingEffectFrame = new int[ary1_.Size()];

			for (int i = 0; i < ary1_.Size(); ++i) {
				data.RankingData value1 = (data.RankingData)ary1_.ElementAt(i);
				data.RankingData.sRanking[i] = value1.GetRanking();
				data.RankingData.sRankingStartFrame[i] = i * TYPE_HATAKE_LEVEL_UP + 30;
				data.RankingData.sRankingEffectFrame[i] = data.RankingData.sRankingStartFrame[i] + TYPE_RESIDENT_LIST;
			}

			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 10 };

			SetEvent(0);
		} else if (type_ == TYPE_CONTEST_LIST) {
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.contestData_.Length; ++i) {
				if (apdat_.contestData_[i] == null) {
					continue;
				}
				if (apdat_.contestData_[i].state_ == 0) {
					continue;
				}
				if (apdat_.contestData_[i].state_ == 2) {
					continue;
				}
				if (apdat_.contest_ != null && apdat_.contest_.data_ == apdat_.contestData_[i]) {
					ary1_.InsertElementAt(apdat_.contestData_[i], 0);
				} else {
					ary1_.AddElement(apdat_.contestData_[i]);
				}
				apdat_.contestData_[i].new_ = false;
			}

			listViewH_ = VIEW_H - 61 - 42;

			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;

			touchScroll_ = 0;
		} else if (type_ == TYPE_CONTEST_CONFIRM) {
		} else if (type_ == 67) {
		} else if (type_ == 86) {
		} else if (type_ == TYPE_CONTEST_RESULT) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 3 };

			SetEvent(0);

			// The contest result reads apdat_.contest_.data_, so a contest must be active.
			data.ContestData dat = apdat_.contest_.data_;

			// ary1_[0] is a type-0 copy of the first resident with the same accessory. Three
			// customers follow, picked at random, so repeats are possible. The first resident's
			// character is used when there are no customers.
			game.Human firstResident = apdat_.GetFirstResident();
			game.Human mainHuman = new game.Human(0, firstResident.characterIndex_);
			mainHuman.accessory_ = firstResident.accessory_;
			ary1_ = new java.util.Vector();
			ary1_.AddElement(mainHuman);

			java.util.Vector customers = apdat_.GetAllCustomerList();
			if (customers.Size() == 0) {
				customers.AddElement(apdat_.GetFirstResident().GetCharacter());
			}
			for (int i = 0; i < 3; ++i) {
				int j = main.AppData.Random(customers.Size());
				data.Character c = (data.Character)customers.ElementAt(j);
				game.Human human = new game.Human(1, c.id_);
				human.map_ = apdat_.scene_.GetTownMap();
				ary1_.AddElement(human);
			}

			int[][] CHIP_POS = new int[][] {
				new int[] {93, 169},
				new int[] {TYPE_SOUBI_KAIHATSU_CONFIRM, 169},
				new int[] {146, 169},
				new int[] {199, 169}};

			// The four humans are placed in a row at y 169, at the x values of CHIP_POS in ary1_
			// order.
			for (int i = 0; i < ary1_.Size(); ++i) {
				game.Human h = (game.Human)ary1_.ElementAt(i);
				h.x_ = CHIP_POS[i][0];
				h.y_ = CHIP_POS[i][1];
			}

			java.util.Vector<java.lang.JInteger> scores = new java.util.Vector<java.lang.JInteger>();
			// Rival i gets a base of K * dat.num_ * (100 - 10i) / 100, where K is
			// TYPE_SOUBI_KAIHATSU_CONFIRM. A random amount below add is then taken off; add is num
			// * (5 plus a random term) / 100, raised to at least 10. A score equal to the player's
			// point is lowered by one.
			for (int i = 0; i < 3; ++i) {
				int score = 100 - i * 10;
				int num = TYPE_SOUBI_KAIHATSU_CONFIRM * dat.num_ * score / 100;
				int ran = 5 + main.AppData.Random(3);
				int add = num * ran / 100;
				if (add < 10) {
					add = 10;
				}
				num -= main.AppData.Random(add);
				if (apdat_.contest_.point_ == num) {
					num--;
				}
				// The first rival score is appended and each later one goes in at a random index.
				// The player's point then goes in at index 0, so scores line up with ary1_.
				if (scores.Size() == 0) {
					scores.AddElement(new java.lang.JInteger(num));
				} else {
					scores.InsertElementAt(new java.lang.JInteger(num), main.AppData.Random(scores.Size()));
				}
			}
			scores.InsertElementAt(new java.lang.JInteger(apdat_.contest_.point_), 0);

			list1_ = new int[ary1_.Size()];
			list2_ = new int[ary1_.Size()];
			// list1_ holds the four scores; list2_ holds 100 plus a random value for each entry.
			for (int i = 0; i < list1_.Length; ++i) {
				java.lang.JInteger value1 = (java.lang.JInteger)scores.ElementAt(i);
				list1_[i] = value1.IntValue();
				list2_[i] = 100 + main.AppData.Random(899);
			}
			value2_ = 0;
			// value2_ is the index of the highest score. With the strict > test an earlier index
			// wins a tie, so value2_ == 0 means the player won.
			for (int i = 0; i < list1_.Length; ++i) {
				if (list1_[i] > list1_[value2_]) {
					value2_ = i;
				}
			}

			// FRAME is sprite (0, 9) of seb[5] in the loaded event resources. Its elements [4] and
			// [5] size every text box below.
			int index = eventIds_[0];
			int[] FRAME = resEvents_[index].seb[5].GetSprite(0, 9);

			ary2_ = new java.util.Vector();

			// ary2_ holds three text layouts shown in order. The middle one puts save_.strs[0]
			// into the <0> slot, and the third is chosen by whether value2_ is 0.
			bririlin.unity.ui.TextLayout textLay = new bririlin.unity.ui.TextLayout();
			textLay = new bririlin.unity.ui.TextLayout();
			textLay.SetSize(FRAME[4], FRAME[5]);
			textLay.SetSpeed(DLGID_TICKET_PATROL);
			textLay.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, TYPE_NENMATSU_RANKING));
			textLay.SetLineSpace(2);
			textLay.SetAnchor(34);

			string temp = LT("審査員の投票も終了し…\nいよいよ結果が発表される模様です!!");
			textLay.SetText(temp);
			ary2_.AddElement(textLay);

			textLay = new bririlin.unity.ui.TextLayout();
			textLay.SetSize(FRAME[4], FRAME[5]);
			textLay.SetSpeed(DLGID_TICKET_PATROL);
			textLay.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, TYPE_NENMATSU_RANKING));
			textLay.SetLineSpace(2);
			textLay.SetAnchor(34);
			temp = LT("果たして<co=0,0,255><0></co>は\n優勝することができるでしょうか…");
			temp = bririlin.unity.util.StringUtil.Replace(temp, apdat_.save_.strs[0]);
			textLay.SetText(temp);
			ary2_.AddElement(textLay);

			textLay = new bririlin.unity.ui.TextLayout();
			textLay.SetSize(FRAME[4], FRAME[5]);
			textLay.SetSpeed(DLGID_TICKET_PATROL);
			textLay.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, TYPE_NENMATSU_RANKING));
			textLay.SetLineSpace(2);
			textLay.SetAnchor(34);
			temp = LT("残念ながら優勝を逃しました…\nまた挑戦してみましょう!!");
			temp = bririlin.unity.util.StringUtil.Replace(temp, apdat_.save_.strs[0]);
			if (value2_ == 0) {
				temp = LT("なんと!優勝することができました!!\nおめでとうございます!!");
				temp = bririlin.unity.util.StringUtil.Replace(temp, apdat_.save_.strs[0]);
			}
			textLay.SetText(temp);
			ary2_.AddElement(textLay);

			// Event TYPE_NENMATSU_RANKING runs every time this screen is initialised.
			apdat_.ExecEvent(TYPE_NENMATSU_RANKING, null, null);
		} else if (type_ == 61) {
			ary1_ = new java.util.Vector();
			int insertPos = 0;
			// chipModel_ itself is redirected through refId_, so the field stays resolved after
			// Init.
			if (chipModel_.refId_ != -1) {
				chipModel_ = apdat_.chipModels_[chipModel_.refId_];
			}
			data.ChipModel model = chipModel_;
			// The model's own syouhin goes first. Every other syouhin matches when chip_[0] is 0
			// and chip_[1] equals the model id, or when chip_[0] is 1 and bit chip_[1] is set in
			// cmbType_; chip_[0] of -1 never matches.
			if (model.syouhin_ != -1) {
				ary1_.AddElement(apdat_.syouhinData_[model.syouhin_]);
			}
			for (int i = 0; i < apdat_.syouhinData_.Length; ++i) {
				if (apdat_.syouhinData_[i] == null) {
					continue;
				}
				data.SyouhinData syouhin = apdat_.syouhinData_[i];
				if (syouhin.chip_[0] == -1) {
					continue;
				}
				if (syouhin.chip_[0] == 0 && syouhin.chip_[1] != model.id_) {
					continue;
				}
				if (syouhin.chip_[0] == 1 && !bririlin.unity.util.BitUtil.Check(model.cmbType_, 1 << syouhin.chip_[1])) {
					continue;
				}
				// Syouhin the building already sells are inserted at insertPos, which starts at 0,
				// so they come before everything else. For example, [S0], then owned S3, then
				// owned S5 becomes [S3, S5, S0].
				if (mapchip_ != null) {
					bool found = false;
					game.Building building = mapchip_.GetBuilding();
					for (int j = 0; j < building.syouhin_.Size(); ++j) {
						int[] entry = building.syouhin_.ElementAt(j);
						data.SyouhinData owned = apdat_.syouhinData_[entry[0]];
						if (syouhin == owned) {
							ary1_.InsertElementAt(syouhin, insertPos++);
							found = true;
							break;
						}
					}
					if (found) {
						continue;
					}
				}
				ary1_.AddElement(syouhin);
			}

			listViewH_ = VIEW_H - 61 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
			select_ = -1;
			touchScroll_ = 0;
		} else if (type_ == TYPE_HANBAI_SHISETSU_LIST) {
			// Lists chip models in state 1 with cmbType_ bit 4 set.
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.chipModels_.Length; ++i) {
				if (apdat_.chipModels_[i] == null) {
					continue;
				}
				if (apdat_.chipModels_[i].state_ != 1) {
					continue;
				}
				if (!bririlin.unity.util.BitUtil.Check(apdat_.chipModels_[i].cmbType_, 4)) {
					continue;
				}
				ary1_.AddElement(apdat_.chipModels_[i]);
			}

			// list1_[i] counts the products available to model i: 1 for its own syouhin_, plus
			// every state-1 syouhin passing the same match rule as the list above.
			list1_ = new int[ary1_.Size()];
			for (int i = 0; i < ary1_.Size(); ++i) {
				data.ChipModel model = (data.ChipModel)ary1_.ElementAt(i);
				if (model.syouhin_ != -1) {
					list1_[i] += 1;
				}
				for (int j = 0; j < apdat_.syouhinData_.Length; ++j) {
					if (apdat_.syouhinData_[j] == null) {
						continue;
					}
					if (apdat_.syouhinData_[j].state_ != 1) {
						continue;
					}
					data.SyouhinData syouhin = apdat_.syouhinData_[j];
					if (syouhin.chip_[0] == -1) {
						continue;
					}
					if (syouhin.chip_[0] == 0 && syouhin.chip_[1] != model.id_) {
						continue;
					}
					if (syouhin.chip_[0] == 1 && !bririlin.unity.util.BitUtil.Check(model.cmbType_, 1 << syouhin.chip_[1])) {
						continue;
					}
					list1_[i] += 1;
				}
			}

			touchScroll_ = 0;
			listViewH_ = VIEW_H - 35 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = (VIEW_W - 4 - 4 - 9 - 2 + 8) / 103;
			numMaxViewH_ = listViewH_ / 70;
			listBoxHeight_ = 66;
			space_ = 4;
			select_ = -1;
			select2_ = -1;
		} else if (type_ == TYPE_CORNER_LIST_SEASON) {
			ary1_ = new java.util.Vector();
			game.Map map = apdat_.scene_.GetTownMap();
			// Lists the town map's cornerList_ in two columns of 86-pixel rows.
			for (int i = 0; i < map.cornerList_.Length; ++i) {
				ary1_.AddElement(map.cornerList_[i]);
			}

			listViewH_ = VIEW_H - 37 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 2;
			numMaxViewH_ = listViewH_ / 86;
			listBoxHeight_ = 85;
			space_ = 1;

			touchScroll_ = 0;
		} else if (type_ == TYPE_CORNER_LIST) {
			ary1_ = new java.util.Vector();
			// Lists the non-null cornerData_ entries in one column, stepping 64 pixels: a 63-pixel
			// box plus 1 spacing.
			for (int i = 0; i < apdat_.cornerData_.Length; ++i) {
				if (apdat_.cornerData_[i] == null) {
					continue;
				}
				ary1_.AddElement(apdat_.cornerData_[i]);
			}

			listViewH_ = VIEW_H - 37 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 64;
			listBoxHeight_ = 63;
			space_ = 1;

			touchScroll_ = 0;
		} else if (type_ == 74) {
			resEvents_ = new bririlin.unity.ui.ResourceManager[30];
			eventIds_ = new int[] { 9 };
			SetEvent(0);

			// Candidates are type-2 humans whose character passes Check(32).
			java.util.Vector<game.Human> tempAry = new java.util.Vector<game.Human>();
			for (int i = 0; i < apdat_.humans_.Size(); ++i) {
				game.Human human = (game.Human)apdat_.humans_.ElementAt(i);
				if (human.type_ != 2) {
					continue;
				}
				data.Character c = human.GetCharacter();
				if (!c.Check(32)) {
					continue;
				}
				tempAry.AddElement(human);
			}

			ary1_ = new java.util.Vector();
			// With no candidates, 20 humans are made from the oyako_ of
			// characters_[DLGID_TICKET_PATROL plus a random term].
			if (tempAry.Size() == 0) {
				for (int i = 0; i < 20; ++i) {
					int characterIndex = apdat_.characters_[DLGID_TICKET_PATROL + main.AppData.Random(12)].oyako_;
					game.Human human = new game.Human(2, characterIndex);
					ary1_.AddElement(human);
				}
			} else {
				// Otherwise up to 20 are taken from a random start, wrapping around: pos = (i + p)
				// % n. For n = 5 and p = 3 the order is 3, 4, 0, 1, 2.
				int p = main.AppData.Random(tempAry.Size());
				for (int i = 0; i < 20 && i < tempAry.Size(); ++i) {
					int pos = (i + p) % tempAry.Size();
					game.Human value1 = (game.Human)tempAry.ElementAt(pos);
					game.Human h = new game.Human(2, value1.characterIndex_);
					ary1_.AddElement(h);
				}
			}

			data.CharaCategoryData category = apdat_.charaCategoryData_[value0_];

			game.Map map = apdat_.scene_.GetTownMap();
			// numAnimal sums GetAnimalNumKodomo over the map's hatakes and is floored at 1.
			int numAnimal = 0;
			for (int i = 0; i < map.hatakeList_.Size(); ++i) {
				game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(i);
				numAnimal += hatake.GetAnimalNumKodomo();
			}
			if (numAnimal < 1) {
				numAnimal = 1;
			}

			// customerNum is 10 + numAnimal*3/4 plus two random terms. photoNum is customerNum*2
			// plus a random term, and moneyTotal is customerNum*20. For example, numAnimal 8 with
			// both random terms at 0 gives 16 customers and 320 money.
			int customerNum = 10 + main.AppData.Random(10) + numAnimal * 3 / 4 + main.AppData.Random(numAnimal / 3 + 1);
			int photoNum = customerNum * 2 + main.AppData.Random(20);
			int moneyTotal = customerNum * 20;

			ary3_ = new java.util.Vector();
			ary4_ = new java.util.Vector();

			// 33 audience humans come from the category's customers, or from the first resident
			// when it has none. list1_[i] is each one's random start frame in the seb[160]
			// animation.
			list1_ = new int[33];
			java.util.Vector<data.Character>[] cc = apdat_.GetAllCustomerList2();
			for (int i = 0; i < 33; ++i) {
				data.Character c2 = null;
				if (cc[category.id_].Size() > 0) {
					int pos = main.AppData.Random(cc[category.id_].Size());
					c2 = cc[category.id_].ElementAt(pos);
				} else {
					c2 = apdat_.GetFirstResident().GetCharacter();
				}
				game.Human h = new game.Human(1, c2.id_);
				ary3_.AddElement(h);
				list1_[i] = main.AppData.Random(apdat_.resBody_.seb[160].GetMaxFrame());
				// Even-numbered audience members also get an {0, frame, i} entry in ary4_. The
				// frame is wrapped into one animation cycle by adding GetMaxFrame before the
				// modulo. The inner loop runs exactly once.
				if (i % 2 == 0) {
					for (int j = 0; j < 1; ++j) {
						int frame = (TYPE_SOUBI_KAIHATSU_CONFIRM - list1_[i] + apdat_.resBody_.seb[160].GetMaxFrame()) % apdat_.resBody_.seb[160].GetMaxFrame();
						frame += j * apdat_.resBody_.seb[160].GetMaxFrame();
						ary4_.AddElement(new int[] { 0, frame, i });
					}
				}
			}

			ary2_ = new java.util.Vector();
			string temp = bririlin.unity.util.StringUtil.Replace(LT("動物の子供たち<co=25,85,255><0>匹</co>による\n合唱発表会を開いたところ"), java.lang.JString.ValueOf(numAnimal));
			ary2_.AddElement(temp);
			// The tab separates the two values that fill the <0> and <1> slots.
			temp = bririlin.unity.util.StringUtil.Replace(LT("<co=25,85,255><0></co>人の<co=25,85,255><1></co>が来場されました!!"), customerNum + "\t" + category.name_);
			ary2_.AddElement(temp);
			temp = bririlin.unity.util.StringUtil.Replace(LT("記念写真を<co=25,85,255><0>枚</co>撮影されて"), java.lang.JString.ValueOf(photoNum));
			ary2_.AddElement(temp);
			ary2_.AddElement(LT("ご満足いただけたようです!!"));

			// The results are kept in value1_ to value4_ as money, photos, animals and customers;
			// frame5_ gets 10 plus a random term.
			value1_ = moneyTotal;
			value2_ = photoNum;
			value3_ = numAnimal;
			value4_ = customerNum;

			frame5_ = 10 + main.AppData.Random(TYPE_SOUBI_KAIHATSU_CONFIRM);
		} else if (type_ == TYPE_TAIKAI_LIST) {
			ary1_ = new java.util.Vector();
			// Lists taikai entries in state 1, in two columns stepping 53 pixels: a 51-pixel box
			// plus 2 spacing.
			for (int i = 0; i < apdat_.taikaiData_.Length; ++i) {
				if (apdat_.taikaiData_[i] == null) {
					continue;
				}
				if (apdat_.taikaiData_[i].state_ != 1) {
					continue;
				}
				ary1_.AddElement(apdat_.taikaiData_[i]);
			}

			touchScroll_ = 0;
			listViewH_ = VIEW_H - 35 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 2;
			numMaxViewH_ = listViewH_ / 53;
			listBoxHeight_ = 51;
			space_ = 2;
			select_ = -1;
			select2_ = -1;
		} else if (type_ == 76) {
		} else if (type_ == TYPE_BOUSHI_SENTAKU) {
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.boushiData_.Length; ++i) {
				if (apdat_.boushiData_[i] == null) {
					continue;
				}
				if (apdat_.boushiData_[i].state_ != 1) {
					continue;
				}
				// The boushi entry at index value0_ is moved to the front. The rest follow in
				// array order in five columns, with 140 / 36 = 3 rows.
				if (i == value0_) {
					ary1_.InsertElementAt(apdat_.boushiData_[i], 0);
				} else {
					ary1_.AddElement(apdat_.boushiData_[i]);
				}
			}
			listViewH_ = 140;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 5;
			numMaxViewH_ = listViewH_ / 36;
			listBoxHeight_ = 32;
			space_ = 4;
		} else if (type_ == 80) {
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.charaCategoryData_.Length; ++i) {
				if (apdat_.charaCategoryData_[i] == null) {
					continue;
				}
				// Lists only the categories whose gender_ is below 2.
				if (apdat_.charaCategoryData_[i].gender_ < 2) {
					ary1_.AddElement(apdat_.charaCategoryData_[i]);
				}
			}
		} else if (type_ == TYPE_HUKUSOU_SENTAKU1) {
			ary1_ = new java.util.Vector();
			for (int i = 0; i < apdat_.charaCategoryData_.Length; ++i) {
				if (apdat_.charaCategoryData_[i] == null) {
					continue;
				}
				if (apdat_.charaCategoryData_[i].gender_ < 2) {
					ary1_.AddElement(apdat_.charaCategoryData_[i]);
				}
			}

			// list1_[i] counts employable characters in category i. GetEmployCharacterList is
			// called again for each category.
			list1_ = new int[ary1_.Size()];
			for (int i = 0; i < ary1_.Size(); ++i) {
				data.CharaCategoryData charaCategoryData = (data.CharaCategoryData)ary1_.ElementAt(i);
				java.util.Vector<data.Character> tmp = apdat_.GetEmployCharacterList();
				for (int j = 0; j < tmp.Size(); ++j) {
					data.Character c = tmp.ElementAt(j);
					if (c.category_ != charaCategoryData.id_) {
						continue;
					}
					list1_[i]++;
				}
			}
		} else if (type_ == TYPE_HUKUSOU_SENTAKU2) {
			java.util.Vector<data.Character> tmp = apdat_.GetEmployCharacterList();

			ary1_ = new java.util.Vector();
			for (int i = 0; i < tmp.Size(); ++i) {
				data.Character c = tmp.ElementAt(i);
				// Keeps characters of category value1_. A character whose id_ equals value1_ is
				// moved to the front.
				if (c.category_ != value1_) {
					continue;
				}
				if (c.id_ == value1_) {
					ary1_.InsertElementAt(c, 0);
				} else {
					ary1_.AddElement(c);
				}
			}

			listViewH_ = 140;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 5;
			numMaxViewH_ = listViewH_ / 36;
			listBoxHeight_ = 32;
			space_ = 4;
		} else if (type_ == TYPE_BUILD_GROUP_HATAKE_LIST) {
			game.Map map = apdat_.scene_.GetTownMap();
			ary1_ = new java.util.Vector();
			// ary1_[0] collects all matching hatakes, and ary1_[1..4] hold those with season_
			// 0..3. The Contains checks stop the four passes from adding a hatake twice to
			// ary1_[0].
			java.util.Vector array = new java.util.Vector();
			ary1_.AddElement(array);
			for (int j = 0; j < 4; ++j) {
				java.util.Vector tempArray = new java.util.Vector();
				ary1_.AddElement(tempArray);
				for (int i = 0; i < map.hatakeList_.Size(); ++i) {
					game.Hatake hatake = (game.Hatake)map.hatakeList_.ElementAt(i);
					game.Building building = (game.Building)hatake.buildings_.FirstElement();
					// For the TYPE_SHOP_MENU model, type-1 hatakes are listed, and hatakes with no
					// data join ary1_[0] on the first pass. For model 266 the same holds for type
					// 3. For any other model, hatakes whose first building uses chipModel_ are
					// listed.
					if (chipModel_.id_ == TYPE_SHOP_MENU) {
						if (hatake.data_ != null && hatake.data_.type_ == 1) {
							if (!array.Contains(hatake)) {
								array.AddElement(hatake);
							}
							if (hatake.data_.season_ == j) {
								tempArray.AddElement(hatake);
							}
						}
						if (j == 0 && hatake.data_ == null) {
							if (!array.Contains(hatake)) {
								array.AddElement(hatake);
							}
						}
					} else if (chipModel_.id_ == 266) {
						if (hatake.data_ != null && hatake.data_.type_ == 3) {
							if (!array.Contains(hatake)) {
								array.AddElement(hatake);
							}
							if (hatake.data_.season_ == j) {
								tempArray.AddElement(hatake);
							}
						}
						if (j == 0 && hatake.data_ == null) {
							if (!array.Contains(hatake)) {
								array.AddElement(hatake);
							}
						}
					} else if (chipModel_ == building.GetModel()) {
						if (j == 0) {
							if (!array.Contains(hatake)) {
								array.AddElement(hatake);
							}
						}
						if (hatake.data_ != null && hatake.data_.season_ == j) {
							tempArray.AddElement(hatake);
						}
					}
				}
			}

			// Each list is sorted by descending sum of four params. A hatake's score is 0 when it
			// has data that is not type 2 and its state is not 5, or when its first building is
			// michiganai_. For scores [3, 0, 7]: j=0 swaps in 7 giving [7, 0, 3], then j=1 gives
			// [7, 3, 0].
			for (int i = 0; i < ary1_.Size(); ++i) {
				java.util.Vector tempArray = (java.util.Vector)ary1_.ElementAt(i);
				for (int j = 0; j < tempArray.Size(); ++j) {
					game.Hatake value1 = (game.Hatake)tempArray.ElementAt(j);
					for (int k = j + 1; k < tempArray.Size(); ++k) {
						game.Hatake value2 = (game.Hatake)tempArray.ElementAt(k);
						int pta1 = value1.GetParam(0, true) + value1.GetParam(1, true) + value1.GetParam(2, true) + value1.GetParam(3, true);
						int pta2 = value2.GetParam(0, true) + value2.GetParam(1, true) + value2.GetParam(2, true) + value2.GetParam(3, true);
						if (value1.data_ != null && value1.data_.type_ != 2 && value1.state_ != 5) {
							pta1 = 0;
						}
						if (value2.data_ != null && value2.data_.type_ != 2 && value2.state_ != 5) {
							pta2 = 0;
						}
						game.Building b1 = (game.Building)value1.buildings_.FirstElement();
						game.Building b2 = (game.Building)value2.buildings_.FirstElement();
						if (b1.michiganai_) {
							pta1 = 0;
						}
						if (b2.michiganai_) {
							pta2 = 0;
						}
						if (pta2 > pta1) {
							tempArray.Set(value2, j);
							tempArray.Set(value1, k);
							value1 = value2;
						}
					}
				}
			}

			// page_ selects which of the five lists sizes the view, so it must be 0 to 4.
			java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);

			listViewH_ = VIEW_H - BUILD_GROUP_HATAKE_LIST_TOP - 42;
			numElements_ = list.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
			touchScroll_ = 0;
		} else if (type_ == TYPE_BUILD_GROUP_BUILDING_LIST) {
			game.Map map = apdat_.scene_.GetTownMap();
			ary1_ = new java.util.Vector();
			for (int i = 0; i < map.buildings_.Size(); ++i) {
				game.Building building = (game.Building)map.buildings_.ElementAt(i);
				if (!map.CheckLot(building.xi_, building.yi_)) {
					continue;
				}
				// The model comparison is by reference, so only buildings sharing this exact model
				// object are listed.
				if (chipModel_ == building.GetModel()) {
					ary1_.AddElement(building);
				}
			}

			listViewH_ = VIEW_H - 61 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
			touchScroll_ = 0;
		} else if (type_ == 85) {
			ary1_ = apdat_.GetEmployCharacterList();
			data.Character c1 = null;
			data.Character c2 = null;
			// c1 and c2 are the first employable characters whose category bunrui_ is 1, with
			// gender 0 and gender 1 respectively. The code below assumes c1 and at least one
			// boushi entry exist.
			for (int i = 0; i < ary1_.Size(); ++i) {
				data.Character c = (data.Character)ary1_.ElementAt(i);
				data.CharaCategoryData value1 = c.GetCharaCategory();
				if (value1.bunrui_ != 1) {
					continue;
				}
				if (c.gender_ == 0 && c1 == null) {
					c1 = c;
				}
				if (c.gender_ == 1 && c2 == null) {
					c2 = c;
				}
			}

			ary2_ = new java.util.Vector();
			for (int i = 0; i < apdat_.boushiData_.Length; ++i) {
				if (apdat_.boushiData_[i] == null) {
					continue;
				}
				if (!apdat_.boushiData_[i].Check(1)) {
					continue;
				}
				ary2_.AddElement(apdat_.boushiData_[i]);
			}
			data.BoushiData b = (data.BoushiData)ary2_.FirstElement();

			// A type-0 human is built from c1 with a localised name and the first flagged boushi
			// as its accessory.
			human_ = new game.Human(0, c1.id_);
			human_.name_ = LT("野山かける");
			human_.accessory_ = b.id_;
			// c2 is moved to the front and then c1, which leaves ary1_ starting [c1, c2, ...].
			ary1_.RemoveElement(c2);
			ary1_.InsertElementAt(c2, 0);
			ary1_.RemoveElement(c1);
			ary1_.InsertElementAt(c1, 0);
			value0_ = 0;
			value1_ = 0;
			value2_ = 1;
			text2_ = LT("すこやか牧場");
		} else if (type_ == TYPE_CLEARPOINT) {
			// Each qlist1_ row is {total, done, points}.
			qlist1_ = new int[3][];
			for (int i = 0; i < qlist1_.Length; ++i) {
				qlist1_[i] = new int[3];
			}

			int zissekiNum = 0;
			int zissekiDone = 0;
			for (int i = 0; i < apdat_.zissekiData_.Length; ++i) {
				if (apdat_.zissekiData_[i] == null) {
					continue;
				}
				// Zisseki count as done in state 2 or 3, worth 3 points each. Contests count in
				// state 2, worth 5 each. Taikai count in state 2, worth 7 each, with those passing
				// Check(4) left out.
				if (apdat_.zissekiData_[i].state_ == 2 || apdat_.zissekiData_[i].state_ == 3) {
					zissekiDone++;
				}
				zissekiNum++;
			}
			qlist1_[0][0] = zissekiNum;
			qlist1_[0][1] = zissekiDone;
			qlist1_[0][2] = zissekiDone * 3;

			int contestNum = 0;
			int contestDone = 0;
			for (int i = 0; i < apdat_.contestData_.Length; ++i) {
				if (apdat_.contestData_[i] == null) {
					continue;
				}
				if (apdat_.contestData_[i].state_ == 2) {
					contestDone++;
				}
				contestNum++;
			}
			qlist1_[1][0] = contestNum;
			qlist1_[1][1] = contestDone;
			qlist1_[1][2] = contestDone * 5;

			int taikaiNum = 0;
			int taikaiDone = 0;
			for (int i = 0; i < apdat_.taikaiData_.Length; ++i) {
				if (apdat_.taikaiData_[i] == null) {
					continue;
				}
				if (apdat_.taikaiData_[i].Check(4)) {
					continue;
				}
				if (apdat_.taikaiData_[i].state_ == 2) {
					taikaiDone++;
				}
				taikaiNum++;
			}
			qlist1_[2][0] = taikaiNum;
			qlist1_[2][1] = taikaiDone;
			qlist1_[2][2] = taikaiDone * 7;

			int moneyTotal = 0;
			for (int i = 0; i < qlist1_.Length; ++i) {
				moneyTotal += qlist1_[i][2];
			}

			resEvents_ = new bririlin.unity.ui.ResourceManager[30];

			eventIds_ = new int[] { 14 };

			SetEvent(0);

			apdat_.PlayBgm(TYPE_NOTES);

			// value1_ is 3, raised by the point total: 750 or more gives 4, 1000 gives 5, 1500
			// gives 6, 2000 gives 7. For example, 100 zisseki (300) + 20 contests (100) + 50
			// taikai (350) = 750 gives 4.
			value1_ = 3;
			if (moneyTotal >= 2000) {
				value1_ = 7;
			} else if (moneyTotal >= 1500) {
				value1_ = 6;
			} else if (moneyTotal >= 1000) {
				value1_ = 5;
			} else if (moneyTotal >= 750) {
				value1_ = 4;
			}
		} else if (type_ == TYPE_HIKITSUGI) {
			// value0_ is the high score cast to int. list1_ and list2_ run parallel to the nine
			// labels in ary1_; list2_ starts as all zeros.
			value0_ = (int)apdat_.GetHighScore();
			list1_ = new int[] { DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, SOUBI_LIST3_W, TYPE_TAIKAI_LIST, TYPE_BUILD_INFO2 };
			list2_ = new int[9];

			ary1_ = new java.util.Vector();
			ary1_.AddElement(LT("花や動物のレベル"));
			ary1_.AddElement(LT("スタッフの能力"));
			ary1_.AddElement(LT("施設の数"));
			ary1_.AddElement(LT("お客の満足レベル"));
			ary1_.AddElement(LT("アイテムの数"));
			ary1_.AddElement(LT("装備の発見、熟練度"));
			ary1_.AddElement(LT("お金"));
			ary1_.AddElement(LT("お客さんの発見条件"));
			ary1_.AddElement(LT("スポット辞典"));
			// When sysSave_.bins[8] is not empty, two more labels are added and both arrays are
			// replaced with 11-entry versions so they stay parallel to ary1_.
			if (apdat_.sysSave_.bins[8].Length > 0) {
				ary1_.AddElement(LT("コンテストクリア"));
				ary1_.AddElement(LT("大会クリア"));
				list1_ = new int[] { DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, DLGID_TICKET_PATROL, SOUBI_LIST3_W, SOUBI_LIST3_W, TYPE_TAIKAI_LIST, TYPE_BUILD_INFO2, SOUBI_LIST3_W, SOUBI_LIST3_W };
				list2_ = new int[11];
			}
			listViewH_ = VIEW_H - 61 - 42;
			numElements_ = ary1_.Size();
			numMaxElements_ = numElements_;
			numMaxViewW_ = 1;
			numMaxViewH_ = listViewH_ / 24;
			listBoxHeight_ = 24;
			space_ = 0;
			touchScroll_ = 0;
		} else if (type_ == TYPE_LOBI) {
		}

		return true;
	}
}
}
