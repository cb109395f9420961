/*
 * Runs one update step of a SubForm, choosing its behaviour by the numeric form kind in type_ and
 * handing kinds not listed here to Update2. Most menu kinds share a pattern: the confirm key
 * copies the cursor into selectMenu_, frame2_ then counts updates, and once it reaches 10 the
 * chosen child form is pushed and the menus are cleared. Confirmation dialogs are pushed and also
 * kept in dialog_, and the next update after they close reads their result_ to finish the action.
 * Branches that end without returning share the trailing soft-label checks, which close the form
 * or push a TYPE_AISYOU_LIST form.
 */
using Vector = java.util.Vector;

using System;
using game;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using lobi;
using main;
using data;
using bririlin.unity;
using system.panel;

namespace form {
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// Returns the bool from whichever Push, Pop or form-manager call ends the step, or true
		/// when nothing ends it early. One call runs one branch once, so counters such as frame_
		/// advance by one per update.
		/// </summary>
		public bool Update1() {
			FormManager fm = FormManager.GetInstance();
			// Kinds 1 and 9 are choice messages: the cursor wraps over selectButtons_, and
			// confirming stores the index in result_ before popping so the parent can read it.
			if(type_ == 1 || type_ == 9) {  // message
				if(dialog_ != null) {
					// Any stored dialog is dropped, because this branch does not read a child
					// result.
					dialog_ = null;
				}
				if(canvas_.CheckKeyRepeat(262144)) {
					// The cursor wraps with modulo. With 3 buttons, select_ 2 goes to 0, and the
					// backward branch adds Length first so 0 goes to 2 instead of -1.
					select_ = (select_ + 1) % selectButtons_.Length;
				} else if(canvas_.CheckKeyRepeat(65536)) {
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				} else if(canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					result_ = select_;
					fm.Pop();
					// Kind 9 also opens the external site when button 0 is chosen and site opening
					// is enabled.
					if(type_ == 9 && result_ == 0 && GameDefines.isOpenSite) { // site
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
				} else if(apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			} else if(type_ == TYPE_SHOP_MENU) {  // subshop
				// The modulo keeps the counter from overflowing into negative values.
				frame_ = (frame_ + 1) % int.MaxValue;
				// Event 0 fires once, after at least 5 updates in this form, and is skipped if it
				// has already run.
				if(!apdat_.CheckAlreadyEvent(0) && frame_ >= 5) {
					apdat_.ExecEvent(0);
				}
				// A selectMenu_ of -1 means nothing is chosen yet. Once it is set, frame2_ must
				// count 10 updates before the choice takes effect.
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						// Sub-forms are cleared before the chosen shop is pushed, and the menu
						// forms are cleared afterwards. The returned bool comes from that last
						// call.
						apdat_.RemoveAllSubForms();
						if(select_ == 0) {
							Push(new SubForm(10));
						} else if(select_ == 1) {
							Push(new SubForm(TYPE_ITEM_SHOP));
						} else if(select_ == 2) {
							Push(new SubForm(60));
						}
						return apdat_.RemoveAllMenuForms();
					}
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					// A nonzero select2_ selects the extra entry. It is reset to 0 so one press is
					// handled once, and selectMenu_ is left unset.
					if(select2_ != 0) {
						select2_ = 0;
						// isInstall holds the negation of CheckInstallAppli, so the reward branch
						// runs when that call returns true.
						bool isInstall = !main.AppData.CheckInstallAppli("net.welmelia.android.kairoclub");
						// The reward pushes a get-item message for 5 of item 8 and adds that
						// stock. It pushes two notices for chip models 9 and 10, sets both models
						// to state 1, raises their owned counts by one and sets save slot 51 to 1.
						if(!isInstall) {
							SubForm dlg = new SubForm(TYPE_GET_ITEM);
							dlg.value1_ = 8;
							dlg.value2_ = 5;
							Push(dlg);
							apdat_.itemData_[8].AddStock(5);
							
							dlg = new SubForm(11);
							dlg.chipModel_ = apdat_.chipModels_[9];
							dlg.value1_ = 1;
							Push(dlg);
							dlg = new SubForm(11);
							dlg.chipModel_ = apdat_.chipModels_[10];
							dlg.value1_ = 1;
							Push(dlg);
							apdat_.chipModels_[9].ChangeState(1);
							apdat_.chipModels_[10].ChangeState(1);
							apdat_.haveChipModels_[9]++;
							apdat_.haveChipModels_[10]++;
							apdat_.save_.ints[51] = 1;
							return true;
						} else {
							// Otherwise the site is opened if allowed. Either way the press is
							// consumed.
							if(GameDefines.isOpenSite) { // site
								Canvas.OpenBrowser(GameDefines.URL_SITE);
							}
							return true;
						}
					}
					// Records the choice that the countdown above acts on in later updates.
					selectMenu_ = select_;
				}
			} else if(type_ == TYPE_INFO_MENU) {  // info
				frame_ = (frame_ + 1) % int.MaxValue;
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						apdat_.RemoveAllSubForms();
						if(select_ == 0) {
							Push(new SubForm(TYPE_RESIDENT_LIST));
						} else if(select_ == 1) {
							Push(new SubForm(TYPE_CHARA_CATEGORY_LIST));
						} else if(select_ == 2) {
							Push(new SubForm(53));
						} else if(select_ == 3) {
							Push(new SubForm(TYPE_BUILD_GROUP_LIST));
						} else if(select_ == 4) {
							Push(new SubForm(TYPE_AISYOU_LIST));
						} else if(select_ == 5) {
							Push(new SubForm(TYPE_HANBAI_SHISETSU_LIST));
						}
						return apdat_.RemoveAllMenuForms();
					}
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					selectMenu_ = select_;
				}
			} else if(type_ == 50) {  // other
				frame_ = (frame_ + 1) % int.MaxValue;
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						apdat_.RemoveAllSubForms();
						if(select_ == 0) {
							Push(new SubForm(51));
						} else if(select_ == 1) {
							Push(new SubForm(30));
						} else if(select_ == 2) {
							Push(new SubForm(TYPE_CONTEST_LIST));
						} else if(select_ == 3) {
							Push(new SubForm(TYPE_CORNER_LIST_SEASON));
						} else if(select_ == 4) {
							Push(new SubForm(TYPE_TAIKAI_LIST));
						}
						return apdat_.RemoveAllMenuForms();
					}
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select2_ != 0) {
						select2_ = 0;
						// The shortcut pops this menu, then pushes the save form (kind 6) and the
						// ranking form, leaving the ranking form on top.
						Pop();
						Push(new SubForm(6));
						return Push(CreateLobi(1, MyLobi.RANKING_NUMBER_PLAY_POINT));
					}
					selectMenu_ = select_;
				}
				// Here TYPE_NEW_HATAKE is used as a soft-label index, not as a form kind.
				if(apdat_.IsPushSoftLabel(TYPE_NEW_HATAKE)) {
					if(GameDefines.isOpenSite) { // site
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
					return true;
				}
			} else if(type_ == TYPE_RESIDENT_MENU) {  // resident menu
				// The resident menu uses dialog_ in two stages. A dialogId_ of TYPE_CONTEST_RESULT
				// marks the event form, after which a yes/no dialog is pushed. A result_ of 0 from
				// that dialog dismisses the resident.
				if(dialog_ != null) {
					if(dialog_.dialogId_ == TYPE_CONTEST_RESULT) {
						// <0> in the text is replaced by the resident's name.
						string msg = StringUtil.Replace(LT("<0>さんと\nお別れしますか？"), human_.GetName());
						dialog_ = MakeDialog(msg, BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					} else if(dialog_.result_ == 0) {
						// Event 58 runs with the resident id before Dismissal, and result_ 0 tells
						// the parent that a dismissal happened.
						apdat_.ExecEvent(58, null, new int[]{human_.id_});
						human_.Dismissal();
						result_ = 0;
						apdat_.RemoveAllSubForms();
						return true;
					} else {
						// Any other answer resets the menu state so the list can be used again.
						dialog_ = null;
						selectMenu_ = -1;
						frame2_ = 0;
						frame_ = 0;
					}
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						// Unlike the top-level menus, this menu resets its own counters so it
						// stays usable after a choice.
						selectMenu_ = -1;
						frame2_ = 0;
						frame_ = 0;
						if(select_ == 0) {
							apdat_.frmGame_.HikkoshiMode(human_);
							return apdat_.RemoveAllSubForms();
						} else if(select_ == 1) {
							// The first resident cannot be dismissed. An info dialog is pushed
							// instead and dialog_ is not set.
							if(human_ == apdat_.GetFirstResident()) {
								return Push(MakeDialog(LT("最初のスタッフとは\nお別れできません。")));
							}
							// The event form is stored and tagged so the next update, seeing
							// dialogId_ TYPE_CONTEST_RESULT, moves on to the yes/no question.
							dialog_ = apdat_.ExecEvent(TYPE_CONTEST_RESULT, null, new int[]{human_.id_});
							dialog_.dialogId_ = TYPE_CONTEST_RESULT;
						}
					}
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					selectMenu_ = select_;
				}
			} else if(type_ == TYPE_HUKUSOU_MENU) {
				// A stored dialog means a picker has closed. Its result is applied unless it is
				// -1, which leaves the old value, and the step ends with Pop.
				if(dialog_ != null) {
					if(dialog_.type_ == TYPE_BOUSHI_SENTAKU) {
						if(dialog_.result_ != -1) {
							human_.accessory_ = dialog_.result_;
						}
						return Pop();
					}
					if(dialog_.type_ == TYPE_HUKUSOU_SENTAKU1) {
						if(dialog_.result_ != -1) {
							human_.characterIndex_ = dialog_.result_;
						}
						return Pop();
					}
					return Pop();
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						selectMenu_ = -1;
						frame2_ = 0;
						frame_ = 0;
						if(select_ == 0) {
							text_ = human_.GetName();
							// The callback below runs when the panel returns text, after this
							// update has already returned true.
							InputPanel panel = new InputPanel(system.BririlinText.LT("名前(全角7文字)"),text_, 14, 2);
							panel.SetItemName(system.BririlinText.LT("名前(全角7文字)").Trim());
							panel.Show(canvas_, delegate(string ret) {  // for closure
								try{
								// Null or empty input keeps the old text_. A banned word also
								// keeps it, and a notice is pushed.
								if(ret != null && java.lang.StringEx.Length(ret)>0){
									// 检验输入文字是否合格
									data.StreamingData streamingData = data.StreamingData.GetInstance();
									if(streamingData.CheckIfHaveBanWord(ret)){
										Push("不可使用禁用词，请重试");
									}else{
										text_ = ret;
									}
								}
								
								// Blank or unregistrable names leave human_.name_ unchanged. The
								// early returns still run the finally block.
								if(java.lang.StringEx.Length(text_.Trim()) == 0) {
									Push(MakeDialog(system.BririlinText.LT("空白以外で入力してください")));
									return;
								}
								if(!system.friend.ui.FriendData.IsEffectiveRegistName(text_)) {
									Push(MakeDialog(system.BririlinText.LT("利用できない文字があります")));
									return;
								}
								human_.name_ = text_;
								}finally{
									// The finally block restores this kind's soft labels from
									// configData_ on every exit path of the callback.
									int menuIdx = configData_[type_][0];
									int okIdx = configData_[type_][1];
									SetSoftLabel(AppData.softLabels_[menuIdx], AppData.softLabels_[okIdx]);
								}
							});
							return true;
						} else if(select_ == 1) {
							// The picker gets the current value as its starting point and is kept
							// in dialog_, so its result is applied when it closes.
							dialog_ = new SubForm(TYPE_HUKUSOU_SENTAKU1);
							dialog_.value0_ = human_.characterIndex_;
							return Push(dialog_);
						} else if(select_ == 2) {
							dialog_ = new SubForm(TYPE_BOUSHI_SENTAKU);
							dialog_.chara_ = human_.GetCharacter();
							dialog_.value0_ = human_.accessory_;
							return Push(dialog_);
						}
					}
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					selectMenu_ = select_;
				}
			} else if(type_ == 2) {  // basemenu
				// The base menu reads its choice from FrameMenu. dialogId_ 99 and 100 tag the site
				// and return-to-title confirmations.
				if(dialog_ != null) {
					// Only result_ 0 acts. An untagged dialog, such as the end-game confirmation,
					// ends by removing all forms.
					if(dialog_.result_ == 0) {
						if(dialog_.dialogId_ == 99) { // site
							dialog_ = null;
							if(GameDefines.isOpenSite) {
								Canvas.OpenBrowser(GameDefines.URL_SITE);
							}
						} else if(dialog_.dialogId_ == 100) { // return to title without saving the game
							// Only system data is saved, since SaveGame is not called here. A
							// fresh GameForm replaces the old one before switching to the title
							// form. Debug builds also load the slot held in sysSave_.ints[10].
							apdat_.SaveSystem();
							if(Config.DEBUG) {
								apdat_.LoadGame(apdat_.sysSave_.ints[10]);
							}
							dialog_ = null;
							apdat_.frmGame_ = new GameForm();
							return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
						} else {
							return formMan_.RemoveAllForms();
						}
					} else {
						dialog_ = null;
					}
				}
				if(apdat_.IsPushSoftLabel(11)) { // site
					if(GameDefines.isOpenSite) {
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
					return true;
				}
				// FrameMenu returns null until a choice is made. Element 0 is used as the entry
				// index.
				int[] select = FrameMenu();
				if(select != null) {
					int menuIdx = select[0];
					if(menuIdx == 1) { // save
						// Save, config and manual push their form and then also reach the
						// RemoveAllMenuForms call below. Indices without a branch only reach that
						// call.
						Push(new SubForm(6));
					} else if(menuIdx == 2) { // config
						Push(new SubForm(4));
					} else if(menuIdx == 3) { // manual
						Push(new SubForm(5));
					} else if(menuIdx == 5) { // end
						// When this flag is set, quitting goes through the SDK call and no dialog
						// is shown.
						if(GameDefines.B_NeedCallSDKQuit) {
							TalkingDataGA.DoSDKCallQuit();
							return true;
						}
						dialog_ = MakeDialog(LT("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					} else if(menuIdx == 6) { // return to title
						dialog_ = MakeDialog(En() ? "Return to the title screen without saving?" : LT("ゲームを保存せず\nタイトルへ戻りますか？"), BUTTONSTR_HAI_IIE, 1);
						dialog_.dialogId_ = 100;
						return Push(dialog_);
					}
					return apdat_.RemoveAllMenuForms();
				}
			} else if(type_ == 63) {
				// Kind 63 offers three save-data choices. Choice 0 pops at once with result_ 0.
				// Choices 1 and 2 ask first and keep result_ set for the parent.
				if(dialog_ != null) {
					// A yes pops with the pending result_. Any other answer resets result_ to -1
					// and clears the menu state.
					if(dialog_.result_ == 0) {
						return Pop();
					} else {
						dialog_ = null;
						selectMenu_ = -1;
						result_ = -1;
						frame_ = 0;
						frame2_ = 0;
					}
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if(selectMenu_ != -1) {
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if(frame2_ >= 10) {
						if(select_ == 0) {
							result_ = 0;
							return Pop();
						} else if(select_ == 1) {
							result_ = 1;
							dialog_ = MakeDialog(LT("今のセーブデータに\n上書きされます"), BUTTONSTR_HAI_IIE, 1);
							return Push(dialog_);
						} else if(select_ == 2) {
							result_ = 2;
							dialog_ = MakeDialog(LT("今のセーブデータは\n消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
							return Push(dialog_);
						}
						return apdat_.RemoveAllMenuForms();
					}
				}
				// frame2_ is reset on each press so the 10-update delay counts from the latest
				// choice.
				if(canvas_.CheckKeyPulse(1048576)) {
					selectMenu_ = select_;
					frame2_ = 0;
				}
			} else if(type_ == 0) {  // event
				textLay_.Frame();
				apdat_.resCom_.seb[8].Frame();
				if(canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					if(textLay_.IsEnd()) {
						textIdx_++;
						if(textIdx_ < textAry_.Length) {
							textLay_.SetText(textAry_[textIdx_]);
						} else {
							if(nextIndex_ == -1) {
								return Pop();
							} else {
								// Each talk entry is tab-separated: field 0 is a character index,
								// field 1 is the next talk index (-1 ends the talk), and the rest
								// are pages. For example, "-1\t-1\tA\tB" takes its index from
								// save_.ints[8], falling back to 0 if that is also -1, and yields
								// two pages.
								string text = AppData.talks_[nextIndex_];
								if(talkArg_ != null) {
									text = StringUtil.Replace(text, talkArg_);
								}
								string[] split = StringUtil.Split(text, "\t");
								int idx = java.lang.JInteger.ParseInt(split[0]);
								if(idx == -1) {
									idx = apdat_.save_.ints[8];
								}
								if(idx == -1) {
									idx = 0;
								}
								humanCharaIndex_ = idx;
								nextIndex_ = java.lang.JInteger.ParseInt(split[1]);
								// An entry needs at least one page after the two header fields,
								// because textAry_[0] is read at once.
								textAry_ = new string[split.Length - 2];
								java.lang.JSystem.Arraycopy(split, 2, textAry_, 0, split.Length - 2);
								textIdx_ = 0;
								textLay_.SetText(textAry_[textIdx_]);
							}
						}
					} else {
						textLay_.Flush();
					}
				}
			} else if(type_ == 3 || type_ == TYPE_EVENT_ZENGAMEN) {  // window
				// Window kinds count to 70 updates before confirm advances the page. Before that,
				// a press only jumps frame_ to 70, and the debug key forces it to 700.
				frame_ = (frame_ + 1) % int.MaxValue;
				if(Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					frame_ = 700;
				}
				if(frame_ >= 70) {
					apdat_.resCom_.seb[8].Frame();
					if(canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
						page_++;
						if(page_ < eventIds_.Length) {
							// If SetEvent throws, the form closes instead of passing the exception
							// on.
							try{
								SetEvent(page_);
							}catch(Exception e) {
								if(Config.PRINT) {
									Log.Info(e);
								}
								return Pop();
							}
						} else {
							return Pop();
						}
					}
				} else if(canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					frame_ = 70;
				}
			} else if(type_ == 4) {  // config
				// Left and right keys wrap the row and up and down keys wrap the value. Rows
				// marked in CONFIG_VALUE_REVERSE store 0 and 1 swapped, so the value is flipped on
				// read and flipped back before writing.
				frame_ = (frame_ + 1) % 20;
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
				}
				int value = GetTouchValue(CONFIG_VALUES[select_]);
				if(CONFIG_VALUE_REVERSE[select_]) {
					value = (value + 1) % 2;
				}
				// Orientation is stored as -1 or as an orientation code. It is shown as 0 or 1 and
				// written back as -1 or as app_.GetOrientation().
				if(select_ == CONFIG_ORIENTATION) {
					if(value == -1) value = 0;
					else value = 1;
				}
				int temp = value;
				// The speed row can only be changed while sysSave_.ints[11] is nonzero.
				if(select_ != CONFIG_SPEED || apdat_.sysSave_.ints[11] != 0) {
					if(canvas_.CheckKeyRepeat(65536)) {
						// For example, with a maximum of 3, value 0 steps back to 2.
						value = (value - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					}
					if(canvas_.CheckKeyRepeat(262144)) {
						value = (value + 1) % CONFIG_VALUE_MAX[select_];
					}
				}
				if(temp != value) {
					if(CONFIG_VALUE_REVERSE[select_]) {
						value = (value + 1) % 2;
					}
					if(select_ == CONFIG_ORIENTATION) {
						if(value == 0) {
							value = -1;
						} else {
							value = app_.GetOrientation();
						}
					}
					SetTouchValue(CONFIG_VALUES[select_], value);
				}
				// System data is saved on close. A failure is logged only when Config.PRINT is
				// set, and the form still closes.
				if(apdat_.IsPushSoftLabel(3)) {
					try {
						apdat_.SaveSystem();
					} catch (Exception e) {
						if(Config.PRINT) {
							Log.Info(e);
						}
					}
					return Pop();
				}
			} else if(type_ == 5) {  // manual
				frame_ = (frame_ + 1) % 20;
				frame2_ = (frame2_ + 1) % int.MaxValue;
				// Manual pages wrap in both directions. The text is reset only when the page
				// changes, with 26 passed as the replacement argument, and the layout is flushed.
				int temp = page_;
				if(canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % apdat_.manualTexts_.Length;
				}
				if(canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
				}
				if(temp != page_) {
					textLay_.SetText(StringUtil.Replace(apdat_.manualTexts_[page_], java.lang.JString.ValueOf(26)));
					textLay_.Flush();
				}
				
				if(apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if(type_ == 6) {  // save
				// Saving takes three updates: state 0 only advances, state 1 saves and sets the
				// message, and state 2 waits for soft label 3 or confirm.
				if(saveState_ == 0) {
					saveState_ = 1;
				} else if(saveState_ == 1) {
					try {
						apdat_.SaveGame(false);
						text_ = LT("ゲームセーブ完了");
					} catch(Exception e) {
						if(Config.PRINT) {
							Log.Info(e);
						}
						// On failure, the message joins the error text, apdat_.saveLine_ and the
						// exception as tab-separated arguments.
						text_ = LT("<0>【<1>】<2>", LT("セーブに失敗しました") + "\t" + apdat_.saveLine_ + "\t" + e);
					}
					saveState_ = 2;
				} else if(saveState_ == 2 && apdat_.IsPushSoftLabel(3, 1048576)) {
					return Pop();
				}
			} else if(type_ == 7) {  // otoiawase
				// Left and right keys wrap the pages, while confirm only moves forward and closes
				// after the last page.
				frame_ = (frame_ + 1) % 20;
				if(canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}
				if(canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}
				if(canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					page_++;
					if(page_ >= pagesNum_) {
						return Pop();
					}
				}
			} else if(type_ == 8) {  // fadeout
				// Kind 8 pops once value1_ counts down to 0. A start value of 1 or less pops on
				// the first update.
				value1_--;
				if(value1_ <= 0) {
					return Pop();
				}
			} else if(type_ == 10) { // mise
				// Kind 10 lists buildList_ for the current category. Entries whose first field is
				// -1 or -2 switch to the game form in destruct or chip mode. Other entries open a
				// confirm form that browses every non-negative entry.
				if(!apdat_.CheckAlreadyEvent(1)) {
					apdat_.ExecEvent(1);
				}
				// A non-null dialog_ here is taken as a finished build, so the list is rebuilt.
				if(dialog_ != null) { // build (complete)
					InitBuild();
					dialog_ = null;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ < buildList_[buildCategory_].Length) {
						int[] list = buildList_[buildCategory_][select_];
						if(list[0] == -1) { // destruction
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							apdat_.frmGame_.DestructMode();
							return true;
						}
						if(list[0] == -2) { // change mode
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							apdat_.frmGame_.ChangeChipMode();
							return true;
						}
						Vector ary = new Vector();
						for(int i = 0; i < buildList_[buildCategory_].Length; i++) {
							int[] list2 = buildList_[buildCategory_][i];
							if(list2[0] < 0) {
								continue;
							}
							ary.AddElement(apdat_.chipModels_[list2[1]]);
						}
						SubForm dlg = new SubForm(TYPE_BUILD_CONFIRM);
						dlg.ary1_ = ary;
						// The confirm form starts at the chosen model's position in that list, or
						// at 0 if the model is not found.
						dlg.select_ = ary.IndexOf(apdat_.chipModels_[list[1]]);
						dlg.chipModel_ = apdat_.chipModels_[list[1]];
						if(dlg.select_ < 0) {
							dlg.select_ = 0;
						}
						return Push(dlg);
					}
				} else if(apdat_.IsPushSoftLabel(12)) {
					SubForm dlg = new SubForm(TYPE_BUILD_INFO);
					dlg.chipModel_ = apdat_.chipModels_[buildList_[buildCategory_][select_][1]];
					return Push(dlg);
				}
				if(apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if(type_ == TYPE_BUILD_GROUP_LIST) { // mise
				if(canvas_.CheckKeyPulse(1048576)) {
					// Model type 4 opens a TYPE_BUILD_GROUP_HATAKE_LIST form. Type 16 replaces
					// this form with a resident list flagged by value0_ 1. Other types open a
					// building list.
					ChipModel cm = apdat_.chipModels_[buildList_[buildCategory_][select_][1]];
					if(cm.type_ == 4) {
						SubForm dlg = new SubForm(TYPE_BUILD_GROUP_HATAKE_LIST);
						dlg.chipModel_ = cm;
						return Push(dlg);
					} else if(cm.type_ == 16) {
						Pop();
                        SubForm dlg = new SubForm(TYPE_RESIDENT_LIST);
                        dlg.value0_ = 1;
						return Push(dlg);
					} else {
						SubForm dlg = new SubForm(TYPE_BUILD_GROUP_BUILDING_LIST);
						dlg.chipModel_ = cm;
						return Push(dlg);
					}
				}
			} else if(type_ == TYPE_BUILD_INFO) {
                // b is null when there is no map cell. mx counts the info pages: 0 with no
                // building, 1 while constructing, otherwise 2.
                Building b = null;
                if (mapchip_ != null)
                {
					b = mapchip_.GetBuilding();
				}
				if(dialog_ != null) {
					// A closed child with any result other than -1 also closes this form.
					int result = dialog_.result_;
					dialog_ = null;
					if(result != -1) {
						return Pop();
					}
				}
				// Event 153 fires once, when a building exists and the model type is not 16.
				if(b != null && !apdat_.CheckAlreadyEvent(153)) {
					if(chipModel_.type_ != 16) {
						apdat_.ExecEvent(153);
					}
				}
				frame_ = (frame_ + 1) % 20;
				int mx = 2;
				if(b != null && b.IsConstructing()) {
					mx = 1;
				}
				if(b == null) {
					mx = 0;
				}
				int temp = page_;
				if(mx > 0 && canvas_.CheckKeyPulse(131072)) {
					page_ = (page_ - 1 + mx) % mx;
				} else if(mx > 0 && canvas_.CheckKeyPulse(524288)) {
					page_ = (page_ + 1 + mx) % mx;
				}
				// Switching pages resizes the list. Page 0 lists b.syouhin_ in rows 12 high. Page
				// 1 lists ary2_ in rows 16 high within a 114-high view, which gives 7 visible
				// rows.
				if(page_ != temp && mapchip_ != null) {
					if(page_ == 0) {
						listViewH_ = TYPE_TUUSAN_RAIJYOUSYASUU;
						numElements_ = numMaxElements_ = b.syouhin_.Size();
						numMaxViewW_ = 1;
						numMaxViewH_ = listViewH_ / 12;
						listBoxHeight_ = 12;
						space_ = 0;
					} else {
						listViewH_ = 114;
						numElements_ = numMaxElements_ = ary2_.Size();
						numMaxViewW_ = 1;
						numMaxViewH_ = listViewH_ / 16;
						listBoxHeight_ = 16;
						space_ = 0;
					}
				}
				// A type 16 building without a home resident opens form 14 on confirm. If
				// michiganai_ is set, a road notice is pushed instead.
				if(mapchip_ != null && b != null && b.GetHomeResident() == null && chipModel_.type_ == 16) {
					if(canvas_.CheckKeyPulse(1048576)) {
						if(b.michiganai_) {
							return Push(MakeDialog(LT("道がつながっていません。\n道を設置しましょう。")));
						} else {
							Pop();
							SubForm dlg = new SubForm(14);
							dlg.mapchip_ = mapchip_;
							return Push(dlg);
						}
					}
				} else if(mapchip_ != null && b != null && chipModel_.type_ == 16) {
					if(canvas_.CheckKeyPulse(1048576)) {
						return Pop();
					}
				} else if(b != null && b.IsHatake()) {
					if(canvas_.CheckKeyPulse(1048576)) {
						// On a field building, confirm opens form 32 unless select2_ is -1. In
						// that case the press is only absorbed.
						if(select2_ != -1) {
							SubForm dlg = new SubForm(32);
							dlg.mapchip_ = mapchip_;
							return Push(dlg);
						}
						select2_ = -1;
					}
				} else if(b != null && chipModel_.Check(134217728)) {
					Pop();
					return Push(new SubForm(TYPE_CORNER_LIST_SEASON));
				} else if(canvas_.CheckKeyPulse(1048576)) {
					if(chipModel_.IsHanbaiShisetsu()) {
						// When IsHanbaiShisetsu is true, select_ 1000 opens form 61 for this
						// model. Any other selection closes this form.
						if(select_ == 1000) {
							SubForm dlg = new SubForm(61);
							dlg.chipModel_ = chipModel_;
							dlg.mapchip_ = mapchip_;
							return Push(dlg);
						} else {
							return Pop();
						}
					} else {
						return Pop();
					}
				}
				if(apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
				if(apdat_.IsPushSoftLabel(TYPE_SOUBI_KAIHATSU)) {
					return Push(new SubForm(TYPE_AISYOU_LIST));
				}
			} else if(type_ == TYPE_BUILD_INFO2) {
				if(canvas_.CheckKeyPulse(1048576)) {
					if(chipModel_.IsHanbaiShisetsu()) {
						if(select_ == 1000) {
							SubForm dlg = new SubForm(61);
							dlg.chipModel_ = chipModel_;
							dlg.mapchip_ = mapchip_;
							return Push(dlg);
						} else {
							return Pop();
						}
					} else {
						return Pop();
					}
				}
			} else if(type_ == TYPE_BUILD_CONFIRM) {
				if(canvas_.CheckKeyRepeat(65536)) {
					if(ary1_ != null) {
						select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
						chipModel_ = (ChipModel) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyRepeat(262144)) {
					if(ary1_ != null) {
						select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
						chipModel_ = (ChipModel) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 1000) {
						ChipModel cm = chipModel_;
						int price = cm.GetPrice();
						// select_ 1000 is the accept value. Models flagged 64 need an owned count
						// above 0, and a positive price must not exceed the money.
						if(cm.Check(64) && apdat_.haveChipModels_[cm.id_] <= 0) {
							Pop();
							return Push(MakeDialog(LT("数が足りません\n既存の設置物を撤去して下さい")));
						} else if(price > 0 && price > apdat_.GetMoney()) {
							Pop();
							return Push(MakeDialog(LT("資金が足りません")));
						} else {
							// The success path does not return, so it falls through to the shared
							// soft-label checks and returns true.
							apdat_.RemoveAllSubForms();
							apdat_.frmGame_.buildEffectWait_ = 0;
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							apdat_.frmGame_.buildRotate_ = 0;
							apdat_.frmGame_.BuildMode(cm.id_, -1);
						}
					} else {
						return Pop();
					}
				}
			} else if(type_ == 34) {  // shokutaku
				// Kind 34 browses ary1_ as HatakeData with wrapping. On 1000 it returns the chosen
				// id_ in result_.
				if(canvas_.CheckKeyRepeat(65536)) {
					if(ary1_ != null) {
						select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
						hatakedata_ = (HatakeData) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyRepeat(262144)) {
					if(ary1_ != null) {
						select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
						hatakedata_ = (HatakeData) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 1000) {
						result_ = hatakedata_.id_;
						return Pop();
					}
				}
			} else if(type_ == 35) {
				// Event 155 fires once, only after event 8 has run and when the building's hatake_
				// state is 5.
				if(mapchip_ != null && apdat_.CheckAlreadyEvent(8) && mapchip_.GetBuilding().hatake_.state_ == 5 && !apdat_.CheckAlreadyEvent(155)) {
					apdat_.ExecEvent(155);
				}
				int mx = 2;
				// mx is fixed at 2 here, so left and right toggle page_ between 0 and 1. The up
				// and down branches run only when neither is pressed.
				if(canvas_.CheckKeyPulse(131072)) {
					page_ = (page_ - 1 + mx) % mx;
				} else if(canvas_.CheckKeyPulse(524288)) {
					page_ = (page_ + 1 + mx) % mx;
				} else if(canvas_.CheckKeyRepeat(65536)) {
					if(ary1_ != null) {
						select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
						hatakedata_ = (HatakeData) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyRepeat(262144)) {
					if(ary1_ != null) {
						select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
						hatakedata_ = (HatakeData) ary1_.ElementAt(select_);
					}
				} else if(canvas_.CheckKeyPulse(1048576)) {
					// Selection 1000 rebuilds through form 33 with the chosen id, which is refused
					// while GetKenkou() is 1. Selection 1001 returns the id to the parent.
					if(select_ == 1000) {
						if(mapchip_ != null) {
							if(mapchip_.GetBuilding().hatake_.GetKenkou() == 1) {
								return Push(MakeDialog(LT("病気中は作り直せません。")));
							}
							SubForm dlg = new SubForm(33);
							dlg.mapchip_ = mapchip_;
							dlg.value1_ = hatakedata_.id_;
							return Push(dlg);
						} else {
							return Pop();
						}
					} else if(select_ == 1001) {
						result_ = hatakedata_.id_;
						return Pop();
					}
				}
			} else {
				// Update2 handles every other kind, and its result skips the shared checks below.
				return Update2();
			}
			// These checks are shared by every branch above that did not return.
			if(apdat_.IsPushSoftLabel(3)) {
				return Pop();
			}
			if(apdat_.IsPushSoftLabel(TYPE_SOUBI_KAIHATSU)) {
				return Push(new SubForm(TYPE_AISYOU_LIST));
			}
			return true;
		}

	}
}
