/*
 * Draws the dialog for the current frame, choosing one of many layouts by type_: message boxes
 * with buttons, animated menus, a talk box, event scenes, a settings panel, a manual, a paged text
 * view and a scrolling build catalog. Any type not handled here goes to _draw2. Each branch paints
 * through g and also registers touch areas with surface.GameView.AddTouch, so the touch values set
 * up here are the only ones this dialog registers for that frame. The branches share frame_ and
 * frame2_, which drive the open and close easing; selectMenu_ and select_; page_; the blink
 * counters loopCounter_ and update_; and apdat_ for game data and sprite resources. Every clip
 * pushed inside a branch is popped before that branch ends, and the event branch also advances
 * frame_ and eventAnim_.
 */
using java.lang;
using game;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using bririlin.unity.graph;
using bririlin.common.cfg;
using AppData = main.AppData;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		//ダイアログ描画共通処理
		private void _draw(Graphics g)
		{
			// Nothing is drawn and no touch area is registered while untilActiveHide_ is set or
			// the wait_ countdown is still positive.
			if (untilActiveHide_ || wait_ > 0)
			{
				//アクティブだったのに非アクティブになった場合は消す
				return;
			}
			
			// A menu-type form that is not active draws nothing. Type 2 is exempt, so its row and
			// side icons still appear when the form is inactive.
			if (IsMenu() && type_ != 2 && !Active())
			{
				//非アクティブならメニュー描画は無し
				return;
			}
			
			// Types 1, 6 and 9 share one message-box layout: a frame sprite centred on screen, a
			// text area placed from one of its sub-sprites, then a centred row of buttons taken
			// from selectButtons_.
			if (type_ == 1 || type_ == 6 || type_ == 9)
			{
				// The fourth bounding-rect value is used as the frame height, so the top edge is
				// (VIEW_H - boxH) / 2 and the box sits centred vertically. The x origin is the
				// screen centre.
				int boxH = apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].GetBoundingRect()[3];
				apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, VIEW_W / 2, (VIEW_H - boxH) / 2, apdat_.resInterface_.img, 0, - 1);
				
				// The sub-sprite array supplies the text area: elements 6 and 7 are offsets from
				// the frame origin, and elements 4 and 5 are the width and height.
				int[] spRect = apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].GetSprite(0, 1);
				int msgX = VIEW_W / 2 + spRect[6];
				int msgY = (VIEW_H - boxH) / 2 + spRect[7];
				int msgW = spRect[4];
				int msgH = spRect[5];
				
				apdat_.DrawBox2UVWH(g, msgX, msgY, msgW, msgH, 0);
				TextLayout.Draw(g, text_, msgX, msgY, msgW, msgH, Graphics.GetColorOfRGB(37, 35, TYPE_NENMATSU_RANKING), 6, 34);
				
				// Type 6 shows its buttons only once saveState_ reaches 2. Types 1 and 9 always
				// show them.
				if (type_ != 6 || saveState_ == 2)
				{
					int btW = AISYOU_DETAIL_LIST_H;
					int btH = 33;
					int btPitch = btW + 6;
					// Centres the row without a trailing gap. For example, if btW were 80 the
					// pitch would be 86 and two buttons would span 86 * 2 - 6 = 166 px; with msgW
					// 200 that gives btX = msgX + 17.
					int btX = msgX + (msgW - btPitch * selectButtons_.Length + (btPitch - btW)) / 2;
					int btY = msgY + msgH + 5;
					for (int bi = 0; bi < selectButtons_.Length; bi++)
					{
						apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, btX + btPitch * bi, btY, apdat_.resInterface_.img, 0, - 1);
						TextLayout.Draw(g, selectButtons_[bi], btX + btPitch * bi, btY, btW, btH - 3, Graphics.GetColorOfRGB(0, 0, 0), 1, 34);
						// The button index is OR'd into the touch value, so each button registers
						// its own distinct value.
						surface.GameView.AddTouch(g, 36, btX + btPitch * bi, btY, btW, btH, 131072 | bi, TouchOption.Create().Margin(0, 0, 0, 0));
					}
				}
			}
			else if (type_ == 2)
			{
				// Type 2 draws the menu and a single list row that holds one localized label with
				// its own touch value. It then draws up to two side icons, each controlled by a
				// GameDefines setting.
				DrawMenu(g, 1);
				int[] rc = apdat_.DrawListRow(g, 0, 1, 60, false);
				
				string text = LT("撮影");
				g.SetColor(AppData.COLOR_BLACK);
				TextLayout.Draw(g, text, rc[0], rc[1] - 3, rc[2], rc[3], AppData.COLOR_BLACK, 0, 34);
				surface.GameView.AddTouch(g, 36, rc[0], rc[1], rc[2], rc[3], 786534, TouchOption.Create(4).Margin(0, 0, 0, 0));
				
				Image img = apdat_.resCom_.img[236];
				int x = 3;
				Image imgr = apdat_.resCom_.img[237];
				// Both icons sit at x 3, at y 50 and y 100, and have square touch areas
				// TYPE_NEW_HATAKE wide. The second icon appears only when siteArr[1] is exactly
				// the string "1".
				if (GameDefines.isshowbutton)
				{
					g.DrawImage(img, x, 50f);
					surface.GameView.AddTouch(g, 4, x, 50, TYPE_NEW_HATAKE, TYPE_NEW_HATAKE, 1179648);
				}
				if (GameDefines.siteArr[1] == "1")
				{
					g.DrawImage(imgr, x, 100f);
					surface.GameView.AddTouch(g, 4, x, 100, TYPE_NEW_HATAKE, TYPE_NEW_HATAKE, 1245184);
				}
			}
			else if (type_ == 63)
			{
				// Type 63 is a single-column list built from menus_. Each label comes from
				// MENU_STR, indexed by the first value of that row.
				int menuW0 = TYPE_BOUSHI_SENTAKU;
				int menuH0 = TYPE_BUILD_INFO2;
				
				int menuCols = 1;
				int menuRows = menus_.Length;
				int menuW = menuW0;
				int menuH = menuH0 + 1;

				// The list is placed inside the frame sprite's bounding rect: its x and y offsets
				// (elements 0 and 1) are added to the centred origin based on the game width and
				// height.
				int boxH = apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].GetBoundingRect()[3];
				int boxX = view_.GetGameWidth() / 2 + apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].GetBoundingRect()[0];
				int boxY = (view_.GetGameHeight() - boxH) / 2 + apdat_.resInterface_.seb[TYPE_HATAKE_LEVEL_UP].GetBoundingRect()[1];

				int menuY = boxY + 24 + 14 + TYPE_ITEM_SHOP;
				// In portrait views (width less than height) the list moves down by
				// TYPE_EVENT_ZENGAMEN.
				if (VIEW_W < VIEW_H)
				{
					menuY += TYPE_EVENT_ZENGAMEN;
				}
				for (int mh = 0; mh < menuRows; mh++)
				{
					// With a single column, mx is always 0 and my equals mh, so rows stack
					// vertically with a pitch of menuH0 + 1.
					int mx = mh % menuCols;
					int my = mh / menuCols;
					if (menuCols == 1)
					{
						my = mh;
					}

					int menuX = boxX + SOUBI_LIST3_W + mx * menuW;
					int menuY2 = menuY + my * menuH;

					// While opening, each box eases from 1 to full size as frame_ advances. Once
					// frame2_ is positive, every row except selectMenu_ eases toward 0 and is
					// skipped once its width reaches 0, so only the chosen row remains visible.
					int mw = Graph.Easing(1, menuW0, 3, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 3, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					// FillRect3 returns the drawn bounds, and these are reused for the bevel lines
					// and the touch rectangle. One colour draws lines just inside the bottom and
					// right edges, and a second colour draws lines just outside them.
					int[] bouds = main.AppData.FillRect3(g, menuX, menuY2, mw, mh2, Graphics.GetColorOfRGB(186, 109, 8), Graphics.GetColorOfRGB(255, 236, 211), Graphics.GetColorOfRGB(255, 225, 174));
					
					g.SetColor(237, 154, TYPE_JOB_RANKUP);
					g.FillRect(bouds[0] + 1, bouds[1] + bouds[3] - 2, bouds[2] - 2, 1);
					g.FillRect(bouds[0] + bouds[2] - 2, bouds[1] + 1, 1, bouds[3] - 2);
					
					g.SetColor(TYPE_HUKUSOU_SENTAKU1, 58, TYPE_BUILD_INFO2);
					g.FillRect(bouds[0] + bouds[2], bouds[1] + 1, 1, bouds[3]);
					g.FillRect(bouds[0] + 1, bouds[1] + bouds[3], bouds[2], 1);
					
					string text = MENU_STR[menus_[mh][0]];
					
					// Clipping keeps the label inside a box that may be shrinking. PopClip
					// afterwards restores the previous clip before the cursor is drawn.
					g.ClipRect(bouds[0], bouds[1], bouds[2], bouds[3], true);
					{
						// The row under select_ is drawn in black and 1 px higher; the other rows
						// use dark gray.
						int d = 0;
						int d2 = AppData.COLOR_BLACK;
						if (mh == select_)
						{
							d = - 1;
						}
						if (mh != select_)
						{
							d2 = AppData.COLOR_DARK_GRAY;
						}
						AppData.DrawStringShadow(g, text, menuX + menuW0 / 2, menuY2 + menuH0 / 2 + d, d2, AppData.COLOR_WHITE, 34);
					}
					g.PopClip();
					
					// The cursor and touch areas appear only from frame_ 5 onward, so boxes cannot
					// be tapped early in the opening animation. Touch areas also stop once a
					// choice has set selectMenu_ to something other than -1.
					if (frame_ >= 5)
					{
						if (mh == select_)
						{
							apdat_.resCom_.seb[1].Draw(g, menuX, menuY2 + menuH0 / 2, apdat_.resCom_.img, - 1);
						}
						if (selectMenu_ == - 1)
						{
							surface.GameView.AddTouch(g, 32, bouds[0], bouds[1], bouds[2], bouds[3], 131072 | mh);
						}
					}
				}
				
				// After the rows, one more touch with no rectangle is registered, with the value
				// TYPE_AISYOU_LIST and option 2.
				surface.GameView.AddTouch(4, TYPE_AISYOU_LIST, TouchOption.Create(2));
			}
			else if (type_ == TYPE_SHOP_MENU)
			{
				//現在高の表示
				apdat_.DrawZaikoNum3(g, (VIEW_W - 240) / 2, 0, 240, update_, true);
				// The shop menu has three stacked entries. Each entry works out its own lock
				// state, new badge and guide pointer before it is drawn.
				int menuW0 = 160;
				int menuH0 = TYPE_TUUSAN_RAIJYOUSYASUU;
				
				string[] menuStrs = new string[]
				{
					LT("建築する"),
					LT("アイテムショップ"),
					LT("ふれあいショップ")
				};
				
				int menuCols = 1;
				int menuRows = menuStrs.Length;
				int menuW = menuW0 + 10;
				int menuH = menuH0 + 4;
				
				for (int mh = 0; mh < menuStrs.Length; mh++)
				{
					int mx = mh % menuCols;
					int my = mh / menuCols;
					if (menuCols == 1)
					{
						my = mh;
					}
					
					// Centres the column. For example, with VIEW_W 240, menuW0 160 and menuW 170:
					// (240 - 170 + 10) / 2 = 40, so the box spans x 40 to 200.
					int menuX = (VIEW_W - menuW * menuCols + (menuW - menuW0)) / 2 + mx * menuW;
					// The same centring is applied vertically, using menuH = menuH0 + 4 as the row
					// pitch and leaving out the last row's 4 px gap.
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + my * menuH;
					// Short portrait screens, under 320 px tall, lift the whole column up by 10
					// px.
					if (VIEW_W < VIEW_H && VIEW_H < 320)
					{
						menuY += - 10;
					}
					
					int mw = Graph.Easing(1, menuW0, 5, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 5, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					int[] mbox = DrawMenuBox(g, menuX, menuY, mw, mh2);
					// a marks the entry as unlocked, bNew shows the blinking new badge, and
					// pointer shows the guide arrow at the box's right edge.
					bool a = true;
					bool bNew = false;
					bool pointer = false;
					
					string text = menuStrs[mh];
					if (mh == 0)
					{
						// The build entry gets the badge if any chip model with state_ 1 still has
						// new_ set. Null slots are skipped, and the scan stops at the first match.
						for (int cmt = 0; cmt < apdat_.chipModels_.Length; cmt++)
						{
							if (apdat_.chipModels_[cmt] == null)
							{
								continue;
							}
							if (apdat_.chipModels_[cmt].state_ != 1)
							{
								continue;
							}
							if (apdat_.chipModels_[cmt].new_)
							{
								bNew = true;
								break;
							}
						}
						// The build entry's arrow appears if any one of six guide-text entries has
						// state_ 1.
						if (apdat_.yuudouTextData_[0].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[3].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[12].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[5].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[16].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[TYPE_SHOP_MENU].state_ == 1)
						{
							pointer = true;
						}
					}
					else if (mh == 1)
					{
						// The item entry gets the badge if any purchasable item still has
						// purchaseNew_ set. It stays locked until
						// CheckAlreadyEvent(TYPE_ITEM_SHOP) returns true.
						for (int it = 0; it < apdat_.itemData_.Length; it++)
						{
							if (apdat_.itemData_[it] == null)
							{
								continue;
							}
							if (!apdat_.itemData_[it].purchase_)
							{
								continue;
							}
							if (apdat_.itemData_[it].purchaseNew_)
							{
								bNew = true;
								break;
							}
						}
						if (!apdat_.CheckAlreadyEvent(TYPE_ITEM_SHOP))
						{
							a = false;
						}
						if (apdat_.yuudouTextData_[8].state_ == 1)
						{
							pointer = true;
						}
					}
					else if (mh == 2)
					{
						// The third entry uses the same pattern over zissekiShopData_, and is
						// locked until CheckAlreadyEvent(TYPE_NEW_CUSTOMER) returns true.
						for (int af = 0; af < apdat_.zissekiShopData_.Length; af++)
						{
							if (apdat_.zissekiShopData_[af] == null)
							{
								continue;
							}
							if (apdat_.zissekiShopData_[af].state_ != 1)
							{
								continue;
							}
							if (apdat_.zissekiShopData_[af].new_)
							{
								bNew = true;
								break;
							}
						}
						if (!apdat_.CheckAlreadyEvent(TYPE_NEW_CUSTOMER))
						{
							a = false;
						}
						if (apdat_.yuudouTextData_[7].state_ == 1)
						{
							pointer = true;
						}
					}
					
					g.ClipRect(mbox[0], mbox[1], mbox[2], mbox[3], true);
					// A locked entry drops its badge and arrow and shows a question-mark
					// placeholder with an icon. In Japanese the text is laid out to the right of
					// the icon; other languages centre it across the whole box.
					if (!a)
					{
						pointer = false;
						bNew = false;
						text = LT("？？？？？");
						apdat_.resCom_.seb[99].DrawFrame(g, menuX + 36, menuY + 12, apdat_.resCom_.img, 0, - 1);
						if (Language.Japanese())
						{
							TextLayout.Draw(g, text, menuX + 36 + 20, menuY + 2, menuW0 - 36 - 20, menuH0 - 4, AppData.COLOR_BLACK, 0, 33);
						}
						else
						{
							TextLayout.Draw(g, text, menuX, menuY + 2, menuW0, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
						}
					}
					else
					{
						TextLayout.Draw(g, text, menuX + 2, menuY + 2, menuW0 - 4, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
						// Unlocked entries show an emblem at the lower left: the first resident
						// for entry 0, and two frames of the same sprite set for entries 1 and 2.
						if (mh == 0)
						{
							apdat_.GetFirstResident().Draw(g, menuX + 16, menuY + menuH0 - 12,
							105, 0, null);
						}
						else if (mh == 1)
						{
							apdat_.resCom_.seb[TYPE_CONTEST_RESULT].DrawFrame(g, menuX + 16, menuY + menuH0 - 12, apdat_.resCom_.img, 0, - 1);
						}
						else if (mh == 2)
						{
							apdat_.resCom_.seb[TYPE_CONTEST_RESULT].DrawFrame(g, menuX + 16, menuY + menuH0 - 12, apdat_.resCom_.img, TYPE_NOTES, - 1);
						}
					}
					
					if (bNew)
					{
						// The badge frame alternates every 10 loop ticks: loopCounter_ 0 to 9
						// gives frame 0, 10 to 19 gives frame 1.
						apdat_.resCom_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, mbox[0] + 1, mbox[1] + 1, apdat_.resCom_.img, loopCounter_ / 10 % 2, - 1);
					}
					g.PopClip();
					
					// The arrow is drawn after PopClip, so it can stick out past the right edge of
					// the box.
					if (frame_ >= 5 && pointer)
					{
						apdat_.resCom_.seb[0].Draw(g, mbox[0] + mbox[2], mbox[1] + mbox[3] / 2, apdat_.resCom_.img, - 1);
					}
					
					// Locked entries never get a touch area, so they cannot be chosen.
					if (frame_ >= 5 && a)
					{
						if (selectMenu_ == - 1)
						{
							surface.GameView.AddTouch(g, 32, mbox[0], mbox[1], mbox[2], mbox[3], 131072 | mh);
						}
					}
				}
				
				// A banner appears only when save_.ints[0] is positive, more than five animals
				// exist, and save_.ints[51] is still 0.
				if (apdat_.save_.ints[0] > 0 && apdat_.GetAnimalNum() > 5
                    && apdat_.save_.ints[51] == 0)
				{
					int oy0 = 161;
					int oy1 = 30;
					
					int oyw = oy0;
					// In landscape the banner's top is VIEW_H - 32. In portrait it is VIEW_H - 70,
					// which is 38 px higher.
					int oyy = VIEW_H - oy1 - 2;
					if (VIEW_W < VIEW_H)
					{
						oyy = VIEW_H - oy1 - 42 + 2;
					}
					
					int[] bounds = AppData.FillRect2(g, (VIEW_W - oyw) / 2 + 1, oyy, oyw, oy1, AppData.COLOR_BLACK, Graphics.GetColorOfRGB(100, 188, 255));
					
					// An image clip inset 1 px keeps the figures inside the banner. PopImageClip
					// pairs with it after the touch area has been added.
					g.PushImageClip(bounds[0] + 1, bounds[1] + 1, bounds[2] - 2, bounds[3] - 2);
					apdat_.DrawChipModel(g, apdat_.chipModels_[TYPE_AISYOU_LIST], bounds[0] - 4, bounds[1] + bounds[3] - 20, false, 3);
					for (int mj = 0; mj < 3; mj++)
					{
						// Three consecutive characters starting at DLGID_TICKET_PATROL are looked
						// up. Each one is drawn through the character that its oyako_ field
						// indexes, spaced 12 px apart.
						data.Character mja = apdat_.characters_[DLGID_TICKET_PATROL + mj];
						data.Character mjb = apdat_.characters_[mja.oyako_];
						mjb.Draw(g, bounds[0] + 4 + 12 * mj, bounds[1] + bounds[3], 9, 0);
					}
					data.VehicleData mk = apdat_.vehicleData_[1];
					data.VehicleData ml = apdat_.vehicleData_[2];
					// Each vehicle is drawn in two passes of the same sprite (last argument 0,
					// then 1). The two vehicles are 12 px apart.
					apdat_.resVehicle_.seb[mk.seb_ + 2].DrawFrame(g, bounds[0] + bounds[2] - 24, bounds[1] + bounds[3], apdat_.resVehicle_.img, 0, 0);
					apdat_.resVehicle_.seb[mk.seb_ + 2].DrawFrame(g, bounds[0] + bounds[2] - 24, bounds[1] + bounds[3], apdat_.resVehicle_.img, 0, 1);
					apdat_.resVehicle_.seb[ml.seb_ + 2].DrawFrame(g, bounds[0] + bounds[2] - 24 + 12, bounds[1] + bounds[3], apdat_.resVehicle_.img, 0, 0);
					apdat_.resVehicle_.seb[ml.seb_ + 2].DrawFrame(g, bounds[0] + bounds[2] - 24 + 12, bounds[1] + bounds[3], apdat_.resVehicle_.img, 0, 1);
					
					string text = LT("ｻﾝﾌﾟﾙｱﾌﾟﾘをｲﾝｽﾄｰﾙして\nﾌﾟﾚｾﾞﾝﾄGET!!");
					AppData.DrawTextLayoutShadow(g, text, bounds[0] + 1, bounds[1] + 1, bounds[2] - 2, bounds[3] - 2, AppData.COLOR_BLACK, AppData.COLOR_WHITE, 1, 34, 9);
					// The whole banner registers touch value 786433, the same value the high-score
					// panel registers in type 50.
					surface.GameView.AddTouch(g, 32, bounds[0], bounds[1], bounds[2], bounds[3], 786433);
					g.PopImageClip();
				}
			}
			else if (type_ == TYPE_INFO_MENU)
			{
				//現在高の表示
				apdat_.DrawZaikoNum3(g, (VIEW_W - 240) / 2, 0, 240, update_, true);
				// The info menu lays six entries out in two columns of three rows. Each entry may
				// show a count bubble, a new badge, an arrow and a small illustration.
				int menuW0 = 114;
				int menuH0 = TYPE_TUUSAN_RAIJYOUSYASUU;
				
				string[] menuStrs = new string[]
				{
					LT("スタッフ一覧"),
					LT("お客さん一覧"),
					LT("育てるモノ一覧"),
					LT("施設一覧"),
					LT("スポット辞典"),
					LT("商品一覧")
				};
				
				int menuCols = 2;
				int menuRows = menuStrs.Length / menuCols;
				int menuW = menuW0 + 4;
				int menuH = menuH0 + 4;
				
				// Entries are drawn from last to first, so lower-numbered entries are painted over
				// later ones where they overlap, for example where an arrow reaches into the next
				// box.
				for (int mh = menuStrs.Length - 1; mh >= 0; mh--)
				{
					int mx = mh % menuCols;
					int my = mh / menuCols;
					if (menuCols == 1)
					{
						my = mh;
					}
					
					// With VIEW_W 240, menuW0 114 and menuW 118: (240 - 236 + 4) / 2 = 4, so
					// column 0 starts at x 4 and column 1 at x 122, ending at 236. Entry 3 falls
					// in column 1, row 1.
					int menuX = (VIEW_W - menuW * menuCols + (menuW - menuW0)) / 2 + mx * menuW;
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + my * menuH;
					
					int mw = Graph.Easing(1, menuW0, 5, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 5, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					int[] mbox = DrawMenuBox(g, menuX, menuY, mw, mh2);
					// bExplain false hides the entry behind a placeholder. num is the count drawn
					// in the bubble.
					bool bExplain = true;
					bool bNew = false;
					bool pointer = false;
					
					int num = 0;
					string text = menuStrs[mh];
					if (mh == 0)
					{
						// Entry 0 counts residents, and its arrow follows guide entries 10 and 11.
						num = apdat_.GetResidentNum();
						if (apdat_.yuudouTextData_[10].state_ == 1)
						{
							pointer = true;
						}
						if (apdat_.yuudouTextData_[11].state_ == 1)
						{
							pointer = true;
						}
					}
					if (mh == 1)
					{
						// Entry 1 gets the badge if any found customer in ary2_ has new_ set. It
						// is hidden completely while no customer has been found.
						num = apdat_.GetFindCustomerNum();
						for (int aary1 = 0; aary1 < ary2_.Size(); aary1++)
						{
							data.Character mp = (data.Character) ary2_.ElementAt(aary1);
							if (mp.new_)
							{
								bNew = true;
								break;
							}
						}
						if (apdat_.GetFindCustomerNum() == 0)
						{
							//お客さんがいない場合名前ヒントも表示しない
							bExplain = false;
						}
					}
					if (mh == 2)
					{
						// Entry 2 counts found fields and gets the badge from any new hatakeData_
						// entry with state_ 1.
						num = apdat_.GetFindHatakeNum();
						for (int af = 0; af < apdat_.hatakeData_.Length; af++)
						{
							if (apdat_.hatakeData_[af] == null)
							{
								continue;
							}
							if (apdat_.hatakeData_[af].state_ != 1)
							{
								continue;
							}
							if (apdat_.hatakeData_[af].new_)
							{
								bNew = true;
								break;
							}
						}
					}
					if (mh == 4)
					{
						// Entry 4 only counts combinations that pass Check(4) when deciding the
						// badge. Entry 3 has no count or badge check, so its num stays 0.
						num = apdat_.GetFindAisyouNum();
						for (int af = 0; af < apdat_.combinationData_.Length; af++)
						{
							if (apdat_.combinationData_[af] == null)
							{
								continue;
							}
							if (apdat_.combinationData_[af].state_ != 1)
							{
								continue;
							}
							if (!apdat_.combinationData_[af].Check(4))
							{
								continue;
							}
							if (apdat_.combinationData_[af].new_)
							{
								bNew = true;
								break;
							}
						}
					}
					if (mh == 5)
					{
						num = apdat_.GetFindSyouhinNum();
						for (int af = 0; af < apdat_.syouhinData_.Length; af++)
						{
							if (apdat_.syouhinData_[af] == null)
							{
								continue;
							}
							if (apdat_.syouhinData_[af].state_ != 1)
							{
								continue;
							}
							if (apdat_.syouhinData_[af].new_)
							{
								bNew = true;
								break;
							}
						}
					}
					
					// A hidden entry clears its badge, arrow and count and shows the placeholder
					// text.
					if (!bExplain)
					{
						bNew = false;
						pointer = false;
						num = 0;
						text = LT("？？？？？");
					}
					
					// Two clips are nested: the outer one is the box, and the inner one is 1 px in
					// from the left, 3 px narrower and 2 px shorter. The inner clip keeps the
					// figures off the border and is popped first; the outer clip stays in place
					// for the label and count.
					g.ClipRect(mbox[0], mbox[1], mbox[2], mbox[3], true);
					g.ClipRect(mbox[0] + 1, mbox[1], mbox[2] - 3, mbox[3] - 2, true);
					if (mh == 0)
					{
						// Up to three staff from ary1_ stand left to right, 14 px apart. Customers
						// from ary2_ are placed from the right edge leftward.
						for (int mq = 0; mq < ary1_.Size() && mq < 3; mq++)
						{
							Human h = (Human) ary1_.ElementAt(mq);
							int mqx = menuX + 10 + mq * 14;
							int mqy = menuY + menuH0 + 5;
							h.Draw(g, mqx, mqy, 9, 0, null);
						}
					}
					else if (mh == 1)
					{
						for (int mr = 0; mr < ary2_.Size() && mr < 3; mr++)
						{
							data.Character c = (data.Character) ary2_.ElementAt(mr);
							int mqx = menuX + menuW0 - 10 - mr * 14;
							int mqy = menuY + menuH0 + 5;
							
							c.Draw(g, mqx, mqy, 10, 0);
						}
					}
					else if (mh == 2)
					{
						int mqx = menuX - 10;
						int mqy = menuY + menuH0 - 16;
						
						data.ChipModel cm1 = apdat_.chipModels_[32];
						apdat_.resChip_.seb[cm1.seb_].DrawFrame(g, mqx, mqy, apdat_.resChip_.img, cm1.frame_, - 1);
						
						mqx = menuX - 10 + 12;
						mqy = menuY + menuH0 - 10;
						
						cm1 = apdat_.chipModels_[TYPE_HUKUSOU_SENTAKU2];
						apdat_.resChip_.seb[cm1.seb_].DrawFrame(g, mqx, mqy, apdat_.resChip_.img, cm1.frame_, - 1);
						
						mqx = menuX + menuW0 - 14;
						mqy = menuY + menuH0 + 6;
						apdat_.characters_[DLGID_TICKET_PATROL].Draw(g, mqx, mqy, 10, 0);
					}
					else if (mh == 3)
					{
						int mqx = menuX - 12;
						int mqy = menuY + menuH0 - 10;
						
						data.ChipModel cm1 = apdat_.chipModels_[109];
						apdat_.resChip_.seb[cm1.seb_].DrawFrame(g, mqx, mqy, apdat_.resChip_.img, 3, 0);
						
						cm1 = apdat_.chipModels_[128];
						mqx = menuX + menuW0 - 36;
						apdat_.resChip_.seb[cm1.seb_].DrawFrame(g, mqx, mqy, apdat_.resChip_.img, cm1.frame_, 0);
					}
					else if (mh == 5)
					{
						// In English the two icons move 4 px further apart, one toward each side.
						int x = 0;
						if (Language.English())
						{
							x = 4;
						}
						apdat_.resBody_.seb[206].DrawFrame(g, menuX + 6 - x, menuY + (menuH0 - 16) / 2, apdat_.resBody_.img, TYPE_RESIDENT_LIST, 0);
						apdat_.resBody_.seb[206].DrawFrame(g, menuX + menuW0 - 16 - 6 + x, menuY + (menuH0 - 16) / 2, apdat_.resBody_.img, TYPE_RESIDENT_LIST, 0);
					}
					g.PopClip();

					if (bNew)
					{
						apdat_.resCom_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, mbox[0] + 1, mbox[1] + 1, apdat_.resCom_.img, loopCounter_ / 10 % 2, - 1);
					}
					
					// Entries other than the last show a count bubble when num is positive. In
					// Japanese their label is moved left by half of TYPE_AISYOU_LIST to make room
					// for it. The last entry only gets a centred label.
					if (mh != menuStrs.Length - 1)
					{
						if (num > 0)
						{
							apdat_.resInterface_.seb[4].DrawFrame(g, menuX + menuW0 - 12, menuY + menuH0 / 2, apdat_.resInterface_.img, 0, - 1);
							apdat_.DrawNumImage(g, TYPE_ITEM_SHOP, string.Empty, num, string.Empty, menuX + menuW0 - 12, menuY + menuH0 / 2, 0, 34);
						}
						
						AppData.DrawStringShadow(g, text, menuX + (menuW0 - (Language.Japanese() ? (TYPE_AISYOU_LIST) : 0)) / 2, menuY + menuH0 / 2, AppData.COLOR_BLACK, AppData.COLOR_WHITE, 34);
					}
					else
					{
						AppData.DrawStringShadow(g, text, menuX + menuW0 / 2, menuY + menuH0 / 2, AppData.COLOR_BLACK, AppData.COLOR_WHITE, 34);
					}
					
					// This second PopClip removes the outer box clip pushed before the
					// illustrations.
					g.PopClip();
					
					if (frame_ >= 5 && pointer)
					{
						apdat_.resCom_.seb[0].Draw(g, mbox[0] + mbox[2], mbox[1] + mbox[3] / 2, apdat_.resCom_.img, - 1);
					}
					
					if (frame_ >= 5)
					{
						if (selectMenu_ == - 1)
						{
							surface.GameView.AddTouch(g, 32, mbox[0], mbox[1], mbox[2], mbox[3], 131072 | mh);
						}
					}
				}
			}
			else if (type_ == 50)
			{
				//現在高の表示
				apdat_.DrawZaikoNum3(g, (VIEW_W - 240) / 2, 0, 240, update_, true);
				// This menu has five entries. Entry 0 is a wide box across the top that spans both
				// columns; the other four sit in a 2 x 2 grid below it.
				int menuW0 = 114;
				int menuH0 = TYPE_TUUSAN_RAIJYOUSYASUU;
				// The wide width 232 equals menuW0 + menuW (114 + 118), so entry 0 lines up
				// exactly with both columns beneath it.
				int menuWideW = 232;
				
				string[] menuStrs = new string[]
				{
					LT("全体情報"),
					LT("実績"),
					LT("コンテスト"),
					LT("イベントコーナー"),
					LT("大会に出場する")
				};
				
				int menuCols = 2;
				// Five entries over two columns gives 5 / 2 + 1 = 3 rows: the wide row plus two
				// grid rows.
				int menuRows = menuStrs.Length / menuCols + 1;
				int menuW = menuW0 + 4;
				int menuH = menuH0 + 4;
				
				for (int mh = menuStrs.Length - 1; mh >= 0; mh--)
				{
					int mx;
					int my;
					// Every entry after 0 is shifted one grid slot: entry 1 goes to (0, 1), 2 to
					// (1, 1), 3 to (0, 2) and 4 to (1, 2). Slot (1, 0) is left for the right half
					// of the wide box.
					if (mh == 0)
					{
						mx = 0;
						my = 0;
					}
					else
					{
						mx = (mh + 1) % menuCols;
						my = (mh + 1) / menuCols;
					}
					int menuX = (VIEW_W - menuW * menuCols + (menuW - menuW0)) / 2 + mx * menuW;
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + my * menuH;
					
					int menuW1 = (mh == 0) ? (menuWideW) : (menuW0);
					
					int mw = Graph.Easing(1, menuW1, 5, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 5, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					int[] mbox = DrawMenuBox(g, menuX, menuY, mw, mh2);
					bool bVisible = true;
					bool bNew = false;
					bool pointer = false;
					
					int num = 0;
					string text = menuStrs[mh];
					if (mh == 0)
					{
						bNew = false;
					}
					else if (mh == 1)
					{
						num = 0;
						// Entry 1's count is the number of zissekiData_ entries with state_ 2. Any
						// such entry also turns the badge on.
						for (int af = 0; af < apdat_.zissekiData_.Length; af++)
						{
							if (apdat_.zissekiData_[af] == null)
							{
								continue;
							}
							if (apdat_.zissekiData_[af].state_ == 2)
							{
								num++;
							}
						}
						if (!apdat_.CheckAlreadyEvent(10))
						{
							bVisible = false;
						}
						if (apdat_.yuudouTextData_[6].state_ == 1)
						{
							pointer = true;
						}
						if (num > 0)
						{
							bNew = true;
						}
					}
					else if (mh == 2)
					{
						if (!apdat_.CheckAlreadyEvent(50))
						{
							bVisible = false;
						}
						if (apdat_.yuudouTextData_[9].state_ == 1)
						{
							pointer = true;
						}
						
						// The contest entry gets the badge for an open contest that is new or has
						// best_ equal to -1. While apdat_.contest_ is non-null, the label is
						// replaced and the badge is cleared.
						for (int af = 0; af < apdat_.contestData_.Length; af++)
						{
							if (apdat_.contestData_[af] == null)
							{
								continue;
							}
							if (apdat_.contestData_[af].state_ != 1)
							{
								continue;
							}
							if (apdat_.contestData_[af].new_)
							{
								bNew = true;
								break;
							}
							if (apdat_.contestData_[af].best_ == -1)
							{
								bNew = true;
								break;
							}
						}
						if (apdat_.contest_ != null)
						{
							//コンテストに参加中なら
							text = LT("参加中");
							bNew = false;
						}
					}
					else if (mh == 3)
					{
						if (!apdat_.CheckAlreadyEvent(105))
						{
							bVisible = false;
						}
						if (apdat_.yuudouTextData_[14].state_ == 1)
						{
							pointer = true;
						}
					}
					else if (mh == 4)
					{
						if (!apdat_.CheckAlreadyEvent(TAIKAI_LIST_W))
						{
							bVisible = false;
						}
						// The last entry gets the badge whenever any taikaiData_ entry has state_
						// 1. It stays hidden until CheckAlreadyEvent(TAIKAI_LIST_W) returns true.
						for (int af = 0; af < apdat_.taikaiData_.Length; af++)
						{
							if (apdat_.taikaiData_[af] == null)
							{
								continue;
							}
							if (apdat_.taikaiData_[af].state_ != 1)
							{
								continue;
							}
							bNew = true;
							break;
						}
						if (apdat_.yuudouTextData_[TYPE_RESIDENT_LIST].state_ == 1)
						{
							pointer = true;
						}
					}
					
					g.ClipRect(mbox[0], mbox[1], mbox[2], mbox[3], true);
					
					// A hidden entry uses frame 4 of the TYPE_BUILD_CONFIRM sprite set as its
					// background, plus an icon and the placeholder text.
					if (!bVisible)
					{
						num = 0;
						bNew = false;
						pointer = false;
						text = LT("？？？？？");
						apdat_.resInterface_.seb[TYPE_BUILD_CONFIRM].DrawFrame(g, menuX, menuY, apdat_.resInterface_.img, 4, - 1);
						apdat_.resCom_.seb[99].DrawFrame(g, menuX + 6 + 10, menuY + 12, apdat_.resCom_.img, 0, - 1);
						if (Language.Japanese())
						{
							TextLayout.Draw(g, text, menuX + 6 + 10 + 20, menuY + 2, menuW1 - 6 - 10 - 20, menuH0 - 4, AppData.COLOR_BLACK, 0, 33);
						}
						else
						{
							TextLayout.Draw(g, text, menuX, menuY + 2, menuW1, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
						}
					}
					else
					{
						if (mh == 0)
						{
							apdat_.resInterface_.seb[64].DrawFrame(g, menuX, menuY, apdat_.resInterface_.img, 0, - 1);
						}
						else
						{
							// Entries 1 to 4 use frames 0 to 3 of the same sprite set (mh - 1).
							// Entry 0 has its own sprite set.
							apdat_.resInterface_.seb[TYPE_BUILD_CONFIRM].DrawFrame(g, menuX, menuY, apdat_.resInterface_.img, mh - 1, - 1);
						}
						
						// Japanese labels go through TextLayout. Other languages are drawn as bold
						// strings centred in the box.
						if (Language.Japanese())
						{
							TextLayout.Draw(g, text, menuX + 2, menuY + 2, menuW1 - 4, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
						}
						else
						{
							g.SetColor(AppData.COLOR_BLACK);
							g.DrawStringBold(text, menuX + menuW1 / 2, menuY + menuH0 / 2, AppData.COLOR_WHITE, 34);
						}
					}
					if (num > 0)
					{
						apdat_.resInterface_.seb[4].DrawFrame(g, menuX + menuW0 - 12, menuY + menuH0 / 2, apdat_.resInterface_.img, 0, - 1);
						apdat_.DrawNumImage(g, TYPE_ITEM_SHOP, string.Empty, num, string.Empty, menuX + menuW0 - 12, menuY + menuH0 / 2, 0, 34);
					}
					
					if (bNew)
					{
						apdat_.resCom_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, mbox[0] + 1, mbox[1] + 1, apdat_.resCom_.img, loopCounter_ / 10 % 2, - 1);
					}
					g.PopClip();
					
					if (frame_ >= 5 && pointer)
					{
						apdat_.resCom_.seb[0].Draw(g, mbox[0] + mbox[2], mbox[1] + mbox[3] / 2, apdat_.resCom_.img, - 1);
					}
					
					if (frame_ >= 5 && bVisible)
					{
						if (selectMenu_ == - 1)
						{
							surface.GameView.AddTouch(g, 32, mbox[0], mbox[1], mbox[2], mbox[3], 131072 | mh);
						}
					}
				}
				
				// The high-score panel appears only when the score is positive. It is placed in
				// row 3, just below the three menu rows.
				if (apdat_.GetHighScore() > 0)
				{
					int w2 = 160;
					int h2 = TYPE_NEW_CUSTOMER;
					
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + 3 * menuH;
					int y2 = menuY;
					int x2 = (VIEW_W - w2) / 2;
					{
						int[] bounds = main.AppData.FillRect3(g, x2, y2, w2, h2, Graphics.GetColorOfRGB(128, 69, 0), Graphics.GetColorOfRGB(229, 136, 26), Graphics.GetColorOfRGB(255, 252, 174));
						g.SetColor(AppData.COLOR_WHITE);
						g.DrawStringBold(LT("ハイスコア"), bounds[0] + 10, bounds[1] + bounds[3] / 2, AppData.COLOR_BLACK, 32);

						apdat_.DrawNumImage(g, 0, string.Empty, apdat_.GetHighScore(), string.Empty, bounds[0] + bounds[2] - 16, bounds[1] + bounds[3] / 2, 0, 36);
						surface.GameView.AddTouch(g, 32, bounds[0], bounds[1], bounds[2], bounds[3], 786433);
					}
				}
			}
			else if (type_ == TYPE_RESIDENT_MENU)
			{
				// A two-entry plain menu. Unlike the menus above, its touch areas are added from
				// frame_ 5 onward whatever the value of selectMenu_.
				int menuW0 = 160;
				int menuH0 = TYPE_TUUSAN_RAIJYOUSYASUU;
				
				string[] menuStrs = new string[]
				{
					LT("引っ越し"),
					LT("お別れ")
				};
				
				int menuCols = 1;
				int menuRows = menuStrs.Length;
				int menuW = menuW0 + 10;
				int menuH = menuH0 + 4;
				
				for (int mh = 0; mh < menuStrs.Length; mh++)
				{
					int mx = mh % menuCols;
					int my = mh / menuCols;
					if (menuCols == 1)
					{
						my = mh;
					}
					
					int menuX = (VIEW_W - menuW * menuCols + (menuW - menuW0)) / 2 + mx * menuW;
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + my * menuH;
					
					int mw = Graph.Easing(1, menuW0, 5, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 5, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					int[] mbox = DrawMenuBox(g, menuX, menuY, mw, mh2);
					string text = menuStrs[mh];
					
					g.ClipRect(mbox[0], mbox[1], mbox[2], mbox[3], true);
					TextLayout.Draw(g, text, menuX + 2, menuY + 2, menuW0 - 4, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
					g.PopClip();
					
					if (frame_ >= 5)
					{
						surface.GameView.AddTouch(g, 32, mbox[0], mbox[1], mbox[2], mbox[3], 131072 | mh);
					}
				}
			}
			else if (type_ == TYPE_HUKUSOU_MENU)
			{
				// A three-entry plain menu that follows the same pattern as the two-entry one,
				// including touch areas that do not depend on selectMenu_.
				int menuW0 = 160;
				int menuH0 = TYPE_TUUSAN_RAIJYOUSYASUU;
				
				string[] menuStrs = new string[]
				{
					LT("名前を変更する"),
					LT("見た目を変更する"),
					LT("帽子を変更する")
				};
				
				int menuCols = 1;
				int menuRows = menuStrs.Length;
				int menuW = menuW0 + 10;
				int menuH = menuH0 + 4;
				
				for (int mh = 0; mh < menuStrs.Length; mh++)
				{
					int mx = mh % menuCols;
					int my = mh / menuCols;
					if (menuCols == 1)
					{
						my = mh;
					}
					
					int menuX = (VIEW_W - menuW * menuCols + (menuW - menuW0)) / 2 + mx * menuW;
					int menuY = (VIEW_H - menuH * menuRows + (menuH - menuH0)) / 2 + my * menuH;
					
					int mw = Graph.Easing(1, menuW0, 5, frame_, 80);
					int mh2 = Graph.Easing(1, menuH0, 5, frame_, 80);
					if (frame2_ > 0)
					{
						if (mh != selectMenu_)
						{
							mw = Graph.Easing(menuW0, 0, 5, frame2_, 80);
							mh2 = Graph.Easing(menuH0, 0, 5, frame2_, 80);
							if (mw <= 0)
							{
								continue;
							}
						}
					}
					
					int[] mbox = DrawMenuBox(g, menuX, menuY, mw, mh2);
					string text = menuStrs[mh];
					
					g.ClipRect(mbox[0], mbox[1], mbox[2], mbox[3], true);
					TextLayout.Draw(g, text, menuX + 2, menuY + 2, menuW0 - 4, menuH0 - 4, AppData.COLOR_BLACK, 0, 34);
					g.PopClip();
					
					if (frame_ >= 5)
					{
						surface.GameView.AddTouch(g, 32, mbox[0], mbox[1], mbox[2], mbox[3], 131072 | mh);
					}
				}
			}
			else if (type_ == 0)
			{
				// Type 0 is a talk box. The frame is centred like the message box, sub-sprite 0
				// gives the origin for the speaker's name and figure, and sub-sprite 1 gives where
				// textLay_ is drawn.
				data.Character c = apdat_.characters_[humanCharaIndex_];
				
				int boxH = apdat_.resInterface_.seb[TYPE_SOUBI_KAIHATSU_CONFIRM].GetBoundingRect()[3];
				apdat_.resInterface_.seb[TYPE_SOUBI_KAIHATSU_CONFIRM].DrawFrame(g, VIEW_W / 2, (VIEW_H - boxH) / 2, apdat_.resInterface_.img, 0, - 1);
				
				int[] sprites = apdat_.resInterface_.seb[TYPE_SOUBI_KAIHATSU_CONFIRM].GetSprite(0, 0);
				int x = VIEW_W / 2 + sprites[6];
				int y = (VIEW_H - boxH) / 2 + sprites[7];
				
				sprites = apdat_.resInterface_.seb[TYPE_SOUBI_KAIHATSU_CONFIRM].GetSprite(0, 1);
				textLay_.Draw(g, VIEW_W / 2 + sprites[6], (VIEW_H - boxH) / 2 + sprites[7]);
				
				// Once the text layout reports that it has finished, a marker is drawn at the
				// bottom-right corner of the text area.
				if (textLay_.IsEnd())
				{
					apdat_.resCom_.seb[8].Draw(g, VIEW_W / 2 + sprites[6] + sprites[4], (VIEW_H - boxH) / 2 + sprites[7] + sprites[5], apdat_.resCom_.img, - 1);
				}
				
				g.SetColor(Graphics.GetColorOfRGB(TYPE_NEW_CUSTOMER, 61, TYPE_BUILD_INFO2));
				// If human_ is set, it is shown as the speaker. Otherwise the character at
				// humanCharaIndex_ is used, falling back to characters_[0] when that slot is null.
				if (human_ != null)
				{
					int di = 1;
					g.DrawString(human_.GetName(), x + 134, y + boxH - 16 - 4, 66);
					human_.Draw(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16, di, 0, null);
				}
				else
				{
					if (c == null)
					{
						c = apdat_.characters_[0];
					}
					g.DrawString(LF("11,,"), c.GetName(), x + 134, y + boxH - 16 - 4, 66);
					// talk_ chooses the portrait. The values -2, -3 and -4 pick looping sprite
					// sets, with the frame given by loopCounter_ modulo the set's frame count. Any
					// other value except -1 goes to DrawCommonCharacter, and -1 draws the
					// character's own sprite.
					if (c.talk_ == -2)
					{
						apdat_.resCom_.seb[95]
							.DrawFrame(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16, 
							           apdat_.resCom_.img, 
							           loopCounter_ % apdat_.resCom_.seb[95].GetMaxFrame(), 
							           - 1);
					}
					else if (c.talk_ == -3)
					{
						apdat_.resCom_.seb[TAIKAI_LIST_W]
							.DrawFrame(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16,
							           apdat_.resCom_.img,
							           loopCounter_ % apdat_.resCom_.seb[TAIKAI_LIST_W].GetMaxFrame(),
							           - 1);
					}
					else if (c.talk_ == -4)
					{
						apdat_.resCom_.seb[118]
							.DrawFrame(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16,
							           apdat_.resCom_.img,
							           loopCounter_ % apdat_.resCom_.seb[118].GetMaxFrame(),
							           - 1);
					}
					else if (c.talk_ != -1)
					{
						apdat_.DrawCommonCharacter(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16, TYPE_CONTEST_RESULT, c.talk_);
					}
					else
					{
						c.Draw(g, x + TYPE_SOUBI_HENKOU, y + boxH - 16, 9, 0);
					}
				}
				// A touch with no rectangle and value 2 is registered.
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 3 || type_ == TYPE_EVENT_ZENGAMEN)
			{
				// The event shown comes from eventIds_[page_]. Ids 0 and 2 use a windowed picture
				// with text, and id 1 uses a full-screen scene.
				int eid = eventIds_[page_];
				
				if (eid == 0 || eid == 2)
				{
					// The windowed event draws only while this form is the top form, so nothing of
					// it appears, not even its touch, when another form covers it.
					if (!apdat_.IsTopForm(this))
					{
						return;
					}
					int[] window = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, LT("イベント"), 10, 122, 7,
					                          WNDFLAG_BOX);
					
					// anm switches between 0 and 1 every 10 update_ ticks. Layers 1 to 3 animate
					// inside a clip inset 1 px, while layers 0, 4 and 5 always use frame 0 and are
					// not clipped.
					int anm = update_ / 10 % 2;
					int[] sprites = resEvents_[eid].seb[0].GetSprite(anm, 0);
					int ex = window[WNDRET_LEFT] + 11;
					int ey = window[WNDRET_TOP] + TYPE_AISYOU_LIST;
					int ew = sprites[4];
					int eh = sprites[5];
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 0);
					
					g.ClipRect(ex + 1, ey + 1, ew - 2, eh - 2, true);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, anm, 1);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, anm, 2);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, anm, 3);
					g.PopClip();
					
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 4);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 5);
					
					//テキストの描画
					frame_++;
					// frame_ goes up once per draw call, and the visible text height is frame_ * 4
					// capped at TYPE_RESIDENT_MENU. The text is therefore revealed downward, with
					// frame_ 5 showing 20 px.
					int th = frame_ * 4;
					if (th >= TYPE_RESIDENT_MENU)
					{
						th = TYPE_RESIDENT_MENU;
					}
					g.ClipRect(window[WNDRET_BOX_LEFT] + 2, window[WNDRET_BOX_TOP] + 2, 220, th, true);
					TextLayout.Draw(g, eventTexts_[page_],
                        window[WNDRET_BOX_LEFT] + 2,
                        window[WNDRET_BOX_TOP] + 2,
                        window[WNDRET_BOX_WIDTH] - 4,
                        window[WNDRET_BOX_HEIGHT] - 4,
                        AppData.COLOR_BLACK, 4, 34);
					g.PopClip();
					
					// The continue marker appears from frame_ 70 onward.
					if (frame_ >= 70)
					{
						apdat_.resCom_.seb[8].Draw(g, window[WNDRET_BOX_LEFT] + window[WNDRET_BOX_WIDTH] - 8, window[WNDRET_BOX_TOP] + window[WNDRET_BOX_HEIGHT] - 5, apdat_.resCom_.img, - 1);
					}
					
					// Each event id has its own pair of offset tables. Values from both tables are
					// added to the y coordinate of different layers of the second sprite set.
					int[] xTbl, yTbl;
					if (eid == 0)
					{
						xTbl = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 2, 3, 4, 3, 2, 1, 0 
						};
						yTbl = new int[] { 5, 6, 7, 8, 9, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 1, 2, 3, 4, 5, 6, 6, 5, 4, 3, 2, 1, 0
 };
					}
					else
					{
						xTbl = new int[] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3
 };
						yTbl = new int[] { 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 0, 0, 1, 1, 2, 3, 4, 5, 6, 6, 5, 4, 3
 };
					}
					g.ClipRect(ex + 1, ey + 1, ew - 2, eh - 2, true);
					// Each table index is eventAnim_ / 2, so each value holds for two frames; past
					// the end the last value is kept, and a negative counter uses the first. The
					// break means only element 0 is drawn and advanced in each call.
					for (int i = 0; i < eventAnim_.Length; i++)
					{
						int px0 = xTbl[0];
						int py0 = yTbl[0];
						if (eventAnim_[i] >= 0)
						{
							if (xTbl.Length > eventAnim_[i] / 2)
							{
								px0 = xTbl[eventAnim_[i] / 2];
								py0 = yTbl[eventAnim_[i] / 2];
							}
							else
							{
								px0 = xTbl[xTbl.Length - 1];
								py0 = yTbl[yTbl.Length - 1];
							}
						}
						resEvents_[eid].seb[1].DrawFrame(g, VIEW_W / 2, ey + eh - 1 + py0, resEvents_[eid].img, 0, 1);
						resEvents_[eid].seb[1].DrawFrame(g, VIEW_W / 2, ey + eh - 1 + px0, resEvents_[eid].img, 0, 0);
						resEvents_[eid].seb[1].DrawFrame(g, VIEW_W / 2, ey + eh - 1 + px0, resEvents_[eid].img, 0, 2);
						
						eventAnim_[i]++;
						break;
					}
					g.PopClip();
				}
				else if (eid == 1)
				{
					// The full-screen scene fills the area above the bottom 400 px of the game
					// height, then draws the three scene layers from the bottom edge.
					g.SetColor(TYPE_ITEM_KOUKA_KODOMO, 162, 255);
					g.FillRect(0f, 0f, VIEW_W, view_.GetGameHeight() - 400);
					
					int x = (VIEW_W - 240) / 2;
					int ex = VIEW_W / 2;
					int ey = view_.GetGameHeight();
					
					int anm = update_ / 10 % 2;
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 0);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 1);
					resEvents_[eid].seb[0].DrawFrame(g, ex, ey, resEvents_[eid].img, 0, 2);
					apdat_.DrawSebScale(g, 0, 0, resEvents_[eid].seb[0], 1, VIEW_W, -1);
					
					int px, py;
					int eframe = -1;
					int eframe2 = 0;
					
					// The two side sprites share one frame, frame_ modulo the first set's frame
					// count, and sit TYPE_HUKUSOU_MENU px in from each side of the centred 240 px
					// area.
					eframe2 = frame_ % apdat_.resCom_.seb[59].GetMaxFrame();
					px = x + TYPE_HUKUSOU_MENU;
					py = ey - 67;
					apdat_.resCom_.seb[59].DrawFrame(g, px, py, apdat_.resCom_.img, eframe2, - 1);
					px = x + 240 - TYPE_HUKUSOU_MENU;
					apdat_.resCom_.seb[136].DrawFrame(g, px, py, apdat_.resCom_.img, eframe2, - 1);
					
					Human h = apdat_.GetFirstResident();
					eframe2 = 0;
					px = x + 120;
					py = ey - 66;
					eframe = 0;
					h.DrawHuman(g, px, py, 9, eframe2, eframe);
					
					int[][] points = new int[][]
					{
						new int[] { x + TYPE_SOUBI_HENKOU, ey - 51 },
						new int[] { x + 66, ey - TYPE_TUUSAN_RAIJYOUSYASUU },
						new int[] { x + 14, ey - TYPE_SOUBI_LIST },
						new int[] { x + TYPE_MANZOKU_LEVEL_UP, ey - 34 },
						new int[] { x + 240 - 26, ey - TYPE_CONTEST_CONFIRM },
						new int[] { x + 240 - TYPE_NENMATSU_RANKING, ey - 51 },
						new int[] { x + 240 - 14, ey - TYPE_SOUBI_KAIHATSU_CONFIRM },
						new int[] { x + 240 - TYPE_MANZOKU_LEVEL_UP, ey - 36 }
					};
					eframe2 = 0;
					// Eight figures stand at fixed points. Their ids cycle through three
					// characters (i % 3), the first four use direction 9 and the last four
					// direction 10.
					for (int i = 0; i < points.Length; i++)
					{
						int id = DLGID_TICKET_PATROL + i % 3;
						int dir = 9;
						if (i >= points.Length / 2)
						{
							dir = 10;
						}
						apdat_.characters_[id].Draw(g, points[i][0], points[i][1], dir, 0);
					}
					
					resEvents_[eid].seb[0].DrawFrame(g, x, 0f, resEvents_[eid].img, 2 + anm, - 1);
					
					// The text reveals at 3 px per frame_, capped at TYPE_TUUSAN_RAIJYOUSYASUU.
					// Unlike the windowed event, this branch does not advance frame_ itself.
					int ig = frame_ * 3;
					if (ig >= TYPE_TUUSAN_RAIJYOUSYASUU)
					{
						ig = TYPE_TUUSAN_RAIJYOUSYASUU;
					}
					resEvents_[eid].seb[1].DrawFrame(g, x + 120, 14f, resEvents_[eid].img, 0, 0);
					int[] sprites = resEvents_[eid].seb[1].GetSprite(0, 1);
					int tdx = x + 120 + sprites[6];
					int tdy = 14 + sprites[7];
					int tdw = sprites[4];
					int tdh = sprites[5];
					g.ClipRect(tdx, tdy, tdw, ig, true);
					TextLayout.Draw(g, eventTexts_[page_], tdx, tdy, tdw, tdh, AppData.COLOR_BLACK, 4, 34);
					g.PopClip();
					
					if (frame_ >= 70)
					{
						apdat_.resCom_.seb[8].Draw(g, tdx + tdw - 3, tdy + tdh - 1, apdat_.resCom_.img, - 1);
					}
				}
				
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 4)
			{
				// The settings panel draws one row per entry in CONFIG_NAMES. BGM and SE rows show
				// a number with step and drag touch areas; every other row shows its choices
				// spread evenly between b2x and b3x.
				int[] window = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT,
				                          LT("設定"), 16, 5, TYPE_NEW_HATAKE,
				                          WNDFLAG_BOX);
				int x = window[WNDRET_BOX_LEFT] + 10;
				int y = window[WNDRET_BOX_TOP] + 12;
				
				int sh = TYPE_NEW_CUSTOMER;
				
				int b2x = x + TYPE_BUILD_CONFIRM;
				int b3x = window[WNDRET_BOX_RIGHT] - TYPE_RESIDENT_LIST;
				
				int cy = y;
				
				for (int ck = 0; ck < CONFIG_NAMES.Length; ck++)
				{
					// cw sets the width of the row highlight. Non-Japanese layouts ignore it and
					// use 56 px.
					int cw = 36;
					if (ck == CONFIG_BGM || ck == CONFIG_SE)
					{
						cw = TYPE_NENMATSU_RANKING;
					}
					else if (ck == CONFIG_ORIENTATION)
					{
						cw = TYPE_TUUSAN_RAIJYOUSYASUU;
					}
					
					//ハイライト
					if (select_ == ck)
					{
						g.SetColor(159, 189, 255);
						if (Jp())
						{
							g.FillRect(x - 1, cy - 1, cw + 2, 14);
						}
						else
						{
							g.FillRect(x - 1, cy - 1, 56, 14);
						}
					}
					
					//値
					int dx = x + 30;
					
					// The row's touch area starts at x -120 and reaches dx, covering the whole
					// label side of the row.
					surface.GameView.AddTouch(g, 6, -120, cy - 6, 120 + dx, sh, 131072 | ck);
					g.SetColor(30, 30, 30);
					g.DrawString(CONFIG_NAMES[ck], x, cy);
					{
						//値の表示,タッチ
						int tv = GetTouchValue(CONFIG_VALUES[ck], 0);
						// Reversed settings turn a stored 0 or 1 into the opposite value ((tv + 1)
						// % 2) before it is shown or compared.
						if (CONFIG_VALUE_REVERSE[ck])
						{
							tv += 1;
							tv %= 2;
						}
						if (ck == CONFIG_BGM || ck == CONFIG_SE)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(tv, b2x - 12, cy, 4);
							// Volume rows get a left area and a right area with different
							// ExtendValues, plus a drag bar between them whose extent is taken
							// from the graphics origin and the bar width.
							surface.GameView.AddTouch(g, TYPE_ITEM_SHOP, dx, cy - 6, b2x + 20 - dx, sh, 131072 | ck, TouchOption.Create().ExtendValues(65552));
							surface.GameView.AddTouch(g, 20, b3x - 20, cy - 6, 240, sh, 131072 | ck, TouchOption.Create().ExtendValues(65554));
							surface.GameView.AddTouch(g, TYPE_GET_ITEM, b2x + TYPE_BUILD_INFO2, cy - 6, b3x - b2x - 50, sh, CONFIG_VALUES[ck], TouchOption.Drag(g.GetOriginX() + b2x + TYPE_BUILD_INFO2, g.GetOriginY(), b3x - b2x - 50, 0, 6, 0).Flag(4).ExtendValues(131072 | ck));
						}
						else
						{
							for (int cl = 0; cl < CONFIG_VALUE_NAMES[ck].Length; cl++)
							{
								// Each choice gets an equal share of the span between b2x and b3x,
								// with at least two divisions, so a row with one choice still uses
								// a half-width cell.
								int[] cr = apdat_.GetEvenlyDivisionArea(b2x, b3x, 2, cl, AppData.ClampMin(CONFIG_VALUE_NAMES[ck].Length, 2));
								
								//ハイライト
								bool bhl = false;
								// For orientation, choice 0 is highlighted when tv is -1 and
								// choice 1 for any other value. All other rows highlight the
								// choice whose index equals tv.
								if (ck == CONFIG_ORIENTATION)
								{
									if (cl == 0 && tv == -1)
									{
										bhl = true;
									}
									else if (cl == 1 && tv != -1)
									{
										bhl = true;
									}
								}
								else if (tv == cl)
								{
									bhl = true;
								}
								if (bhl)
								{
									int w = TYPE_TUUSAN_RAIJYOUSYASUU;
									//3この文字があるものは小さくする
									if (CONFIG_VALUE_NAMES[ck].Length == 3)
									{
										// The highlight is centred in the cell and is w + 6 px
										// wide. For example, w 24 on a three-choice row gives a 30
										// px bar starting 15 px left of the cell centre.
										w = 24;
									}
									g.SetColor(159, 189, 255);
									g.FillRect(cr[0] + (cr[1] - cr[0]) / 2 - (w + 4) / 2 - 1, cy - 1, w + 4 + 2, 14);
								}
								
								//値の文字
								g.SetColor(30, 30, 30);
								// While sysSave_.ints[11] is 0, the first speed choice is grayed
								// and gets no touch area, because of the continue that follows.
								if (ck == CONFIG_SPEED && cl == 0 && apdat_.sysSave_.ints[11] == 0)
								{
									g.SetColor(128, 128, 128);
								}
								// The first orientation choice is grayed when ADMOB_ENABLE and
								// TRIAL_VERSION are both set, but unlike the speed choice it still
								// gets a touch area.
								if ((ck == CONFIG_ORIENTATION) && cl == 0 && GameDefines.ADMOB_ENABLE
								    && Config.TRIAL_VERSION)
								{
									g.SetColor(128, 128, 128);
								}
								g.DrawString(CONFIG_VALUE_NAMES[ck][cl], cr[0] + (cr[1] - cr[0]) / 2, cy, 2);
								
								if (ck == CONFIG_SPEED && cl == 0 && apdat_.sysSave_.ints[11] == 0)
								{
									continue;
								}
								
								// bi is the value the touch sends: -1 for the first orientation
								// choice, the app's current orientation for other orientation
								// choices, and otherwise the choice index, flipped for reversed
								// settings.
								int bi;
								if (ck == CONFIG_ORIENTATION && cl == 0)
								{
									bi = -1;
								}
								else
								{
									if (ck == CONFIG_ORIENTATION)
									{
										bi = app_.GetOrientation();
									}
									else
									{
										bi = cl;
										if (CONFIG_VALUE_REVERSE[ck])
										{
											bi += 1;
											bi %= 2;
										}
									}
								}
								
								//値の文字のタッチ
								if (cl == 0)
								{
									// The first choice's area reaches left to dx, the last one
									// reaches 240 px to the right, and middle choices cover their
									// own cell plus 2 px on each side, so the row has no dead
									// gaps.
									surface.GameView.AddTouch(g, 6, dx, cy - 6, cr[1] + 2 - dx, sh, Tv(CONFIG_VALUES[ck], bi), TouchOption.Create().ExtendValues(131072 | ck));
								}
								else if (cl == CONFIG_VALUE_NAMES[ck].Length - 1)
								{
									surface.GameView.AddTouch(g, 6, cr[0] - 2, cy - 6, 240, sh, Tv(CONFIG_VALUES[ck], bi), TouchOption.Create().ExtendValues(131072 | ck));
								}
								else
								{
									surface.GameView.AddTouch(g, 6, cr[0] - 2, cy - 6, cr[1] - cr[0] + 4, sh, Tv(CONFIG_VALUES[ck], bi), TouchOption.Create().ExtendValues(131072 | ck));
								}
							}
							// The side arrows move outward by 0 to 3 px as loopCounter_ % 20 / 5
							// steps.
							apdat_.resCom_.DrawSeb(g, b2x - 7 - loopCounter_ % 20 / 5, cy + 4, 9, 3);
							apdat_.resCom_.DrawSeb(g, b3x + loopCounter_ % 20 / 5, cy + 4, 9, 1);
						}
					}
					cy += sh;
				}
				
				// The footer shows two lines of help for whichever setting select_ currently
				// points at.
				cy = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
				if (select_ == CONFIG_QUALITY)
				{
					g.SetColor(30, 30, 30);
					g.DrawString(LT("速度優先にすると一部の演出や"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy, TYPE_SHOP_MENU);
					g.DrawString(LT("表示が削除されます"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy + TYPE_BUILD_GROUP_LIST, TYPE_SHOP_MENU);
				}
				else if (select_ == CONFIG_SPEED)
				{
					g.SetColor(30, 30, 30);
					g.DrawString(LT("ゲームの動作速度を変更します"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy, TYPE_SHOP_MENU);
					g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
					g.DrawString(LT("ｹﾞｰﾑをｸﾘｱすると変更できます"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy + TYPE_BUILD_GROUP_LIST);
				}
				else if (select_ == CONFIG_BGM || select_ == CONFIG_SE)
				{
					g.SetColor(30, 30, 30);
					g.DrawString(LT("ゲーム中のボリュームを"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy, TYPE_SHOP_MENU);
					g.DrawString(LT("設定します"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy + TYPE_BUILD_GROUP_LIST, TYPE_SHOP_MENU);
				}
				else if (select_ == CONFIG_ORIENTATION)
				{
					if (Config.TRIAL_VERSION)
					{
						g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
						g.DrawString(LT("横画面モードは"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy, TYPE_SHOP_MENU);
						g.DrawString(LT("正式版でご利用頂けます!!"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy + TYPE_BUILD_GROUP_LIST, TYPE_SHOP_MENU);
					}
					else
					{
						g.SetColor(30, 30, 30);
						g.DrawString(LT("本体の向きに合わせて"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy, TYPE_SHOP_MENU);
						g.DrawString(LT("画面を回転するか設定します"), window[WNDRET_BOX_LEFT] + TYPE_RESIDENT_LIST, cy + TYPE_BUILD_GROUP_LIST, TYPE_SHOP_MENU);
					}
				}
			}
			else if (type_ == 5)  // 遊び方
			{
				int[] window = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT,
				                          LT("遊び方"), 16, 5, 9,
				                          WNDFLAG_BOX, page_, apdat_.manualTexts_.Length);
				
				// The last manual page is an about screen showing the title, the trial suffix when
				// it applies, and a picture from the first event. Every other page draws textLay_.
				if (page_ == apdat_.manualTexts_.Length - 1)
				{
					//このゲームについて
					g.SetColor(30, 30, 30);
					g.DrawString(LT("このゲームについて"), window[WNDRET_BOX_LEFT] + window[WNDRET_BOX_WIDTH] / 2, window[WNDRET_BOX_TOP] + 8, 2);
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LT("開園ピクセル牧場") + " " + (Config.TRIAL_VERSION ? 
					                                               LT("Lite版") : string.Empty), 
					             window[WNDRET_BOX_LEFT] + window[WNDRET_BOX_WIDTH] / 2, 
					             window[WNDRET_BOX_TOP] + 8 + 100, 
					             2);
					g.DrawString(LT("(C)サンプル工房"), window[WNDRET_BOX_LEFT] + window[WNDRET_BOX_WIDTH] / 2, window[WNDRET_BOX_TOP] + 8 + CORNER_LIST_SEASON_W, 2);
					
					int eid = eventIds_[0];
					resEvents_[eid].seb[0].DrawFrame(g, window[WNDRET_BOX_LEFT] + window[WNDRET_BOX_WIDTH] / 2, window[WNDRET_BOX_TOP] + TYPE_AISYOU_LIST, resEvents_[eid].img, 0, - 1);
				}
				else
				{
					textLay_.Draw(g, window[WNDRET_BOX_LEFT] + 8, window[WNDRET_BOX_TOP] + 14);
				}
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 7)
			{
				// The window, text box and page line are laid out around a fixed x of 120 rather
				// than VIEW_W.
				int winW = 196;
				int winH = 183;
				int winY = 120 - winH / 2;
				int winX = 120 - winW / 2;
				int uc0 = Graphics.GetColorOfRGB(34, 34, 34);
				int uc2 = Graphics.GetColorOfRGB(179, 179, 179);
				int uc1 = Graphics.GetColorOfRGB(0, 162, 24);
				AppData.FillRect3(g, winX, winY, winW, winH, uc0, uc2, uc1);
				AppData.DrawGradation(g, winX + 3, winY + 3, winW - 6, winH - 5, Graphics.GetColorOfRGB(0, TYPE_LOBI, TYPE_RESIDENT_LIST), Graphics.GetColorOfRGB(0, 151, TYPE_BUILD_INFO));
				int textW = 178;
				int textH = 164;
				int textX = 120 - textW / 2;
				int textY = winY + TYPE_BUILD_INFO;
				int textBottom = textY + textH;
				int tc0 = Graphics.GetColorOfRGB(96, 108, 105);
				int tc2 = Graphics.GetColorOfRGB(202, 214, 205);
				int tc1 = Graphics.GetColorOfRGB(247, 253, 247);
				int b1c = Graphics.GetColorOfRGB(TAIKAI_LIST_W, 134, 212);
				AppData.FillRect3(g, textX, textY, textW, textH, tc0, tc2, tc1);
				g.SetColor(b1c);
				g.DrawRect(textX + 5, textY + 3, textW - 10 - 1, textH - 6 - 2);
				// The page arrows and their touch areas appear only while this form is on top.
				// They move with frame_ % 20 / 5.
				if (apdat_.IsTopForm(this))
				{
					surface.GameView.AddTouch(g, 1, TYPE_MANZOKU_LEVEL_UP - frame_ % 20 / 5, winY + 35, apdat_.resCom_.seb[9], 3, 16);
					surface.GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5, winY + 35, apdat_.resCom_.seb[9], 1, TYPE_BUILD_GROUP_LIST);
				}
				g.SetColor(Graphics.GetColorOfRGB(246, 245, 243));
				// Every "<name>" in text_ is replaced with save_.strs[0] before the title is
				// drawn.
				g.DrawString(StringUtil.Replace(text_, "<name>", apdat_.save_.strs[0]), 120f, winY + TYPE_NEW_SOUBI, 2);

				// The third argument of the text layout grows by six times TYPE_BUILD_GROUP_LIST
				// for each page, so each page shows a later part of the same layout.
				textLay_.Draw(g, textX + 10, textY + 37, page_ * TYPE_BUILD_GROUP_LIST * 6);

				g.SetColor(Graphics.GetColorOfRGB(TYPE_SOUBI_LIST, TYPE_CONTEST_CONFIRM, TYPE_HUKUSOU_SENTAKU2));
				g.DrawString(JString.ValueOf(page_ + 1) + "/" + JString.ValueOf(pagesNum_), 120f, textBottom - 20, 2);

				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 8)
			{
				// 何も描画しない
			}
			else if (type_ == 10 || type_ == TYPE_BUILD_GROUP_LIST)
			{
				DrawWindowFull(g, null, 0, 0);

				int listY = 35;
				// The grid is centred using a 103 px column pitch. For example, with two columns
				// on a 240 px view: (240 - 198) / 2 - 5 = 16.
				int listX = (VIEW_W - (103 * numMaxViewW_ - 8)) / 2 - 5;
				int rh2 = 4;

				string[] cstrs = data.ChipModel.CATEGORY_NAME;
				int[] cwss = new int[]
				{
					0,
					1,
					2
				};
				// Category tabs split VIEW_W evenly by the number of categories and are drawn from
				// right to left. Tabs other than buildCategory_ use a different render mode, which
				// is reset straight after their box is drawn.
				int bw = VIEW_W / cstrs.Length;
				int bh = 30;
				for (int ce = cwss.Length - 1; ce >= 0; ce--)
				{
					int bx = ce * bw;
					int by = 0;

					if (ce != buildCategory_)
					{
						g.SetRenderMode(0, 128, 127);
					}
					int[] bounds = AppData.DrawGradationBox(g, bx, by, bw, bh, 
					                                    Graphics.GetColorOfRGB(63, TYPE_SOUBI_LIST, 16)
					                                    , Graphics.GetColorOfRGB(198, 115, 6)
					                                    , Graphics.GetColorOfRGB(207, 136, TYPE_EVENT_ZENGAMEN)
					                                    , Graphics.GetColorOfRGB(131, 86, TYPE_NEW_HATAKE),
					                                    0f);
					if (ce != buildCategory_)
					{
						g.SetRenderMode(0, 255, 0);
					}

					if (ce >= cstrs.Length)
					{
						continue;
					}
					
					// An empty category gets no touch area and shows a placeholder label.
					// Otherwise its tab sends 327680 OR'd with its index, and its entry count is
					// drawn at the right edge.
					if (buildList_[ce].Length > 0)
					{
						surface.GameView.AddTouch(g, 33, bounds[0], bounds[1], bounds[2], bounds[3], 327680 | ce, TouchOption.Create().Margin(0, 0, 0, 0));
					}
					
					int cc = main.AppData.COLOR_WHITE;
					if(ce != buildCategory_)
					{
						cc = main.AppData.COLOR_WHITE;
					}
					string str = cstrs[ce];
					if (buildList_[ce].Length == 0)
					{
						str = LT("？？？");
					}
					TextLayout.Draw(g, str, bounds[0] + 4 + 8, bounds[1] + 4, bounds[2] - 8 - 3, bounds[3] - 8 + 4, cc, 0, 34);

					apdat_.resCom_.seb[130].DrawFrame(g, bounds[0] + 4, bounds[1] + 7, apdat_.resCom_.img, ce, - 1);

					bool big = false;
					// In the build list (type 10) a tab shows the blinking badge when any
					// available chip model of that category is still new. The badge is visible for
					// 10 of every 20 loop ticks.
					if (type_ == 10)
					{
						for (int cd = 0; cd < apdat_.chipModels_.Length; cd++)
						{
							if (apdat_.chipModels_[cd] == null)
							{
								continue;
							}
							if (apdat_.chipModels_[cd].state_ != 1)
							{
								continue;
							}
							if (apdat_.chipModels_[cd].new_ 
							    && apdat_.chipModels_[cd].category_ == cwss[ce])
							{
								big = true;
								break;
							}
							if (big)
							{
								break;
							}
						}
					}
					
					if (big)
					{
						int id = 0;
						if (loopCounter_ % 20 / 10 == 0)
						{
							apdat_.resCom_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, bounds[0] + 1, bounds[1] + 1, apdat_.resCom_.img, id, - 1);
						}
					}
					
					if(buildList_[ce].Length > 0)
					{
						apdat_.DrawNumImage(g, 8, string.Empty, buildList_[ce].Length
							,string.Empty, bounds[0] + bw, bounds[1] + 1
							,0, 4);
					}
				}
				// Culling below uses numMaxViewW_ and numMaxViewH_, and a scroll bar appears only
				// when there are more elements than fit in that view.
				ScrollList(66, rh2, false, false);
				
				int listH = 0;
				int viewY = listViewH_;
				int ln = GetLinesNum();
				int maxH = ln * 70 - rh2;
				//スクロールマップ
				if (numElements_ > numMaxViewW_ * numMaxViewH_)
				{
					apdat_.DrawVerticalScroll00(g, listX + (numMaxViewW_ * 103 - 8) + 3, listY, 8
						,viewY + listH,- touchScroll_,maxH,viewY);
				}
				g.ClipRect(0, listY - 5, VIEW_W, listViewH_+5, true);
				// On a first touch the drag area covers a huge rectangle around the screen.
				// Otherwise it is limited to the list area.
				if(view_.CheckFirstTouch(TYPE_SHOP_MENU))
				{
					surface.GameView.AddTouch(g, TYPE_SHOP_MENU, - 1000, - 1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(32));
				}
				else
				{
					surface.GameView.AddTouch(g, TYPE_SHOP_MENU, listX, listY, 103 * numMaxViewW_ + 20, viewY, 0, TouchOption.Drag(1, 1).Flag(1));
				}
				string text0 = LT("2回ﾀｯﾁすると詳細が見れます");
				string text1 = string.Empty;
				for (int index = 0; index < numElements_; index++)
				{
					// Rows more than one row outside the window starting at scrollValue_ are
					// skipped, leaving a margin of one row above and below for partly visible
					// cells.
					if (index / numMaxViewW_ < scrollValue_ - 1)
					{
						continue;
					}
					if (index / numMaxViewW_ > scrollValue_ + numMaxViewH_ + 1)
					{
						continue;
					}
					// Cells are 103 px apart across and 70 px down, shifted by touchScroll_. For
					// example, with two columns, index 5 is in column 1 and row 2, at listX + 103
					// and listY + 140 + touchScroll_.
					int cx = listX + index % numMaxViewW_ * 103;
					int cy = listY + index / numMaxViewW_ * 70 + touchScroll_;
					int cx2 = cx;
					int cy2 = cy;
					
					if (index < buildList_[buildCategory_].Length)
					{
						int[] bs = buildList_[buildCategory_][index];

						int ttpx = -1;
				
						data.ChipModel cm = null;
						// A first value of -1 or -2 marks a special action cell rather than a chip
						// model. These cells get frames 1 and 0 of sprite set 24 and their own
						// name and explanation text.
						if (bs[0] == -1)
						{
							int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, true);
							int px = cy2 + TYPE_NEW_CUSTOMER;
							apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 1, - 1);
							if (select_ == index)
							{
								text0 = LT("撤去");
								text1 = LT("施設を撤去します。");
							}
						}
						else if (bs[0] == -2)
						{
							int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, true);
							int px = cy2 + TYPE_NEW_CUSTOMER;
							apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 0, - 1);
							if (select_ == index)
							{
								text0 = LT("配置換え");
								text1 = LT("施設を移動します。\n施設ごとに費用が異なります。");
							}
						}
						else
						{
							cm = apdat_.chipModels_[bs[1]];
							if (select_ == index)
							{
								text0 = cm.name_;
								text1 = cm.explain_;
							}
							
							//選択できない場合
							bool okSelect = true;
							// In the build list an entry cannot be chosen if it is a Check(64)
							// model with none owned, or if it costs more than the money available.
							// It is then drawn in the dimmed state.
							if (type_ == 10)
							{
								if (cm.Check(64))
								{
									int num = apdat_.haveChipModels_[bs[1]];
									if (num == 0)
									{
										okSelect = false;
									}
								}
								if (apdat_.GetMoney() < cm.GetPrice())
								{
									okSelect = false;
								}
							}
							
							// Certain model ids use fixed icon frames of sprite set 24, drawn in
							// the dimmed render mode when the entry cannot be chosen. All other
							// models use the standard chip panel.
							if (cm.id_ == TYPE_GET_ITEM)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 3, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else if (cm.id_ == TYPE_SHOP_MENU)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 4, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else if (cm.id_ == 266)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 9, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else if (cm.id_ == TYPE_BUILD_GROUP_LIST)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 5, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else if (cm.id_ == TYPE_BUILD_GROUP_HATAKE_LIST)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 6, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else if (cm.id_ == 1)
							{
								int[] bounds = apdat_.DrawBuildBack(g, cx2, cy2, 95, 58, select_ == index, okSelect);
								int px = cy2 + TYPE_NEW_CUSTOMER;
								if (!okSelect)
								{
									g.SetRenderMode(0, 128, 127);
								}
								apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO + 1, px, apdat_.resCom_.img, 2, - 1);
								if (!okSelect)
								{
									g.SetRenderMode(0, 255, 0);
								}
							}
							else
							{
								DrawChipModelPanel(g, cx2, cy2, 95, 58, cm.id_, - 1, true, okSelect, select_ == index, false);
								// Models with type_ 16 blink an overlay for 10 of every 20 update_
								// ticks.
								if (cm.type_ == 16)
								{
									if (update_ / 10 % 2 == 0)
									{
										apdat_.resCom_.seb[24].DrawFrame(g, cx2 + TYPE_BUILD_INFO, cy2 + 20, apdat_.resCom_.img, 7, - 1);
									}
								}
							}
							if (type_ == 10)
							{
								// The price uses number style 20, or TYPE_AISYOU_LIST when money
								// is short. Check(64) models also show an owned count, which
								// switches to style 9 when it reaches zero.
								int ce = 20;
								if (apdat_.GetMoney() < cm.GetPrice())
								{
									ce = TYPE_AISYOU_LIST;
								}
								apdat_.DrawNumMoneyImage(g, ce, string.Empty, cm.GetPrice(), string.Empty, cx2 + 95 + 3, cy2 - 2, 0, 4);
								if (cm.new_)
								{
									int id = 0;
									if (loopCounter_ % 20 / 10 == 0)
									{
										apdat_.resCom_.seb[TYPE_HATAKE_LEVEL_UP].DrawFrame(g, cx2 - 3, cy2 - 3, apdat_.resCom_.img, id, - 1);
									}
								}
								if (cm.Check(64))
								{
									int num = apdat_.haveChipModels_[bs[1]];
									ce = 4;
									if (num == 0)
									{
										ce = 9;
									}
									apdat_.DrawNumImage(g, ce, ":" + num, cx2 + 95 + 3, cy2 + 58 - 3 + 6, 0, TYPE_RESIDENT_MENU);
								}
								// The footprint shown is the larger of the width and height
								// counts, and only when it is above 1. The sprite after it moves
								// right by 9 px for each digit.
								ttpx = cm.GetWidthNum();
								if (cm.GetWidthNum() < cm.GetHeightNum())
								{
									ttpx = cm.GetHeightNum();
								}
								if (ttpx > 1)
								{
									apdat_.DrawNumImage(g, TYPE_AISYOU_DETAIL_LIST, string.Empty, ttpx, string.Empty
									                    , cx2 + 6 - 6, cy2 + 58 - 3 + 6
									                    , 0, TYPE_BUILD_CONFIRM);
									apdat_.resCom_.seb[122].DrawFrame(g, cx2 + 6 + 9 * AppData.GetFig(ttpx) - 6
										,cy2+58-12+6,apdat_.resCom_.img,0,-1);
								}
							}
							else if (type_ == TYPE_BUILD_GROUP_LIST)
							{
								// In the group list the cell's first value is inserted into a
								// localized template. Devices that report weak drawing get the
								// shadow style, and the rest get bold.
								int oy2 = bs[0];
								string tx1 = StringUtil.Replace(LT("設置<0>"), JString.ValueOf(oy2));

								if (AppData.IsWeakDrawDevice())
								{
									AppData.DrawStringShadow(g, tx1, cx2 + 95 + 5, cy2 - 2
									               , AppData.COLOR_BLACK,AppData.COLOR_WHITE
										,4,9);
								}
								else
								{
									AppData.DrawStringBold(g, tx1, cx2 + 95 + 5, cy2 - 2
									               , AppData.COLOR_BLACK,AppData.COLOR_WHITE
										,4,9);
								}
							}
						}
						
						// Only the first matching guide condition places the arrow. If no guide is
						// active, the arrow marks the selected cell instead. The guide-12 check
						// applies to both list types.
						if (type_ == 10 && apdat_.yuudouTextData_[0].state_ == 1)
						{
							if (cm != null && cm.id_ == TYPE_GET_ITEM)
							{
								apdat_.resCom_.seb[0].Draw(g, cx2 + 95, cy2 + TYPE_NEW_SOUBI + 6, apdat_.resCom_.img, - 1);
							}
						}
						else if (type_ == 10 && apdat_.yuudouTextData_[3].state_ == 1)
						{
							if (cm != null && cm.id_ == TYPE_SHOP_MENU)
							{
								apdat_.resCom_.seb[0].Draw(g, cx2 + 95, cy2 + TYPE_NEW_SOUBI + 6, apdat_.resCom_.img, - 1);
							}
						}
						else if (apdat_.yuudouTextData_[12].state_ == 1)
						{
							if (cm != null && cm.id_ == TYPE_BUILD_GROUP_LIST)
							{
								apdat_.resCom_.seb[0].Draw(g, cx2 + 95, cy2 + TYPE_NEW_SOUBI + 6, apdat_.resCom_.img, - 1);
							}
						}
						else if (type_ == 10 && apdat_.yuudouTextData_[5].state_ == 1)
						{
							if (cm != null && cm.type_ == 16)
							{
								apdat_.resCom_.seb[0].Draw(g, cx2 + 95, cy2 + TYPE_NEW_SOUBI + 6, apdat_.resCom_.img, - 1);
							}
						}
						else if (index == select_)
						{
							apdat_.resCom_.seb[0].Draw(g, cx2 + 95, cy2 + TYPE_NEW_SOUBI + 6, apdat_.resCom_.img, - 1);
						}
					}
					// Every index inside the window gets a scroll-list touch, even one past the
					// current category's length.
					AddScrollListTouch(g, cx2, cy2, 95, 58, listY, viewY, index, TYPE_ITEM_SHOP);
				}
				g.PopClip();
				
				// The title line is wrapped in colour markup, and the explanation follows on the
				// next line. When no cell is selected, the default hint stays with an empty
				// explanation.
				string text2 = "<co=0,0,255>" + text0 + "</co>" + "\n" + text1;
				int[] bbounds = apdat_.DrawBottomBox(g, (VIEW_W - 240) / 2 + 60, VIEW_H - 42 + 1);
				g.PushFont(8);
				TextLayout.Draw(g, text2, bbounds[0] + 3, bbounds[1] + 2
				                , bbounds[2] - 6, bbounds[3] - 4, AppData.COLOR_BLACK, 1, TYPE_SHOP_MENU);
				g.PopFont();
			}
			else
			{
				// Any type not handled above is drawn by _draw2.
				_draw2(g);
			}
		}
	}
}
