/*
 * Draws a full window of text, scroll lists and buttons for each remaining value of type_, and
 * registers every touch area in the same pass, so what is drawn and what can be pressed always
 * match. Presses come back through GameView's GetTouchDown: values whose high part is D3_CMD are
 * decoded by D3Command and acted on here (tab switches, menuCommand_, closing), while values built
 * on 131072 and plain small numbers pass through untouched. D3Rows shares the class's list fields
 * and touchScroll_ with its scrolling, and D3ResetList clears them whenever a tab changes page_.
 * Most screens read their content from ary1_, ary2_, list1_, qlist1_, page_ and the value fields
 * set before drawing.
 */
using System;

using bririlin.unity.ui;
using bririlin.unity.surface;

namespace form {
	public partial class SubForm : MyFormBase {
		// Touch command of _draw3's own tabs and commands: (20 << 16) | n. It sets no select_ and no
		// SELECT pulse; _draw3 reads it back from GetTouchDown on the press frame.
		private const int D3_CMD = 20 << 16;
		/// <summary>
		/// Top of the content area below the window title; lists and text start here, and tabs take
		/// its first 26 px.
		/// </summary>
		private const int D3_TOP = 40;
		/// <summary>
		/// Row of the bottom action buttons; the rows at 318 and 280 above it hold the secondary
		/// buttons.
		/// </summary>
		private const int D3_BTN_Y = 356;

		/// <summary>
		/// Draws the types that _draw and _draw2 leave over: a window with the title, the rows of
		/// the list Init built, the selection, and the touch buttons with the values the update
		/// branch of each type reads.
		/// </summary>
		private void _draw3(Graphics g) {
			// Read once before any branch, so a tab or menu press is applied before that branch
			// draws; -1 when no D3_CMD area was pressed this frame.
			int cmd = D3Command();
			if( type_==12 ){
				// Only a D3_CMD button sets menuCommand_, e.g. D3_CMD|32 stores 32, so a frame
				// without one keeps the earlier value.
				if( cmd!=-1 ){
					menuCommand_ = cmd;
				}
				D3Window(g, LT("スタッフ詳細"));
				int y = D3HumanInfo(g, human_, D3_TOP);
				// Position in ary1_ shown one-based: page_ 0 of 5 reads 1/5.
				D3Text(g, (page_+1)+"/"+ary1_.Size(), 200, D3_TOP+8);
				// value0_ picks the view: 0 lists the first three params and the salary, any other
				// value lists every equip slot.
				if( value0_==0 ){
					for( int i=0; i<3; i++ ){
						D3Text(g, data.Character.PARAM_NAME[i]+" "+human_.GetParam(i, true), 12, y);
						y += 20;
					}
					D3Text(g, LT("給料")+" "+human_.salary_, 12, y);
				}else{
					for( int i=0; i<human_.equip_.Length; i++ ){
						D3Text(g, LT("装備")+(i+1)+" "+D3EquipName(human_.equip_[i]), 12, y);
						y += 20;
					}
				}
				// 16, 18 and 19 are plain touch values with no D3_CMD part, so D3Command never
				// returns them; only the two D3_CMD buttons below set menuCommand_.
				D3Button(g, 8, 280, 72, 28, LT("前へ"), 16);
				D3Button(g, 84, 280, 72, 28, LT("表示切替"), 19);
				D3Button(g, 160, 280, 72, 28, LT("次へ"), 18);
				D3Button(g, 8, 318, 110, 28, LT("見た目"), D3_CMD|TYPE_SOUBI_HENKOU);
				D3Button(g, 122, 318, 110, 28, LT("メニュー"), D3_CMD|32);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("装備"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("ランクアップ"), 131072|101);
			}else if( type_==52 ){
				D3Window(g, LT("職業ランクアップ"));
				int y = D3HumanInfo(g, human_, D3_TOP);
				data.JobData job = human_.GetJobData();
				// The cost is shown only while jobRank_ still indexes cost_; past the last rank
				// only the money line is drawn.
				if( human_.jobRank_<job.cost_.Length ){
					D3Text(g, LT("費用")+" "+job.cost_[human_.jobRank_], 12, y);
				}
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, y+20);
				D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
				D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("挑戦する"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("戻る"), 131072|101);
			}else if( type_==14 ){
				D3Window(g, LT("スタッフ募集"));
				// page_ indexes both ary1_ for the candidate and list1_ for its fee, so the two
				// must stay the same length.
				game.Human h = (game.Human)ary1_.ElementAt(page_);
				int y = D3HumanInfo(g, h, D3_TOP);
				D3Text(g, (page_+1)+"/"+ary1_.Size(), 200, D3_TOP+8);
				D3Text(g, LT("契約金")+" "+list1_[page_], 12, y);
				D3Text(g, LT("給料")+" "+h.salary_, 12, y+20);
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, y+40);
				D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
				D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("雇う"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("やめる"), 131072|101);
			}else if( type_==TYPE_RESIDENT_LIST ){
				D3Window(g, LT("スタッフ一覧"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					game.Human h = (game.Human)ary1_.ElementAt(i);
					// View 0 the job, views 1-4 the four params.
					if( page_>0 ){
						// page_ 3, for example, shows PARAM_NAME[2] with GetParam(2, true).
						return h.GetName()+" "+data.Character.PARAM_NAME[page_-1]+" "+h.GetParam(page_-1, true);
					}
					return h.GetName()+" "+h.GetJobData().name_+" "+LT("ランク")+h.jobRank_;
				}, select_, null, true);
			}else if( type_==24 ){
				// page_ picks the category from ary1_; both views read that one entry.
				data.CharaCategoryData cat = (data.CharaCategoryData)ary1_.ElementAt(page_);
				D3Window(g, cat.name_);
				// View 0 the category's satisfaction, view 1 its customers (chara_ marked).
				if( value0_==0 ){
					D3Text(g, LT("満足Lv")+" "+cat.level_, 12, D3_TOP+10);
					for( int i=0; i<data.CharaCategoryData.CUSTOMER_PARAM_NAME.Length; i++ ){
						D3Text(g, data.CharaCategoryData.CUSTOMER_PARAM_NAME[i]+" "+cat.GetCustomerParam(i), 12, D3_TOP+30+i*20);
					}
				}else{
					// The marked row is chara_'s index in ary2_, or -1 (none marked) when chara_
					// is null.
					D3Rows(g, D3_TOP, 270, ary2_.Size(), i => {
						data.Character c = (data.Character)ary2_.ElementAt(i);
						// Characters whose state_ is not 1 are shown with a placeholder instead of
						// their name.
						return c.state_==1 ? c.name_ : LT("？？？");
					}, chara_!=null ? ary2_.IndexOf(chara_) : -1, null, false);
				}
				D3Button(g, 8, 318, 72, 28, LT("前へ"), 16);
				D3Button(g, 84, 318, 72, 28, LT("表示切替"), 19);
				D3Button(g, 160, 318, 72, 28, LT("次へ"), 18);
			}else if( type_==26 ){
				D3Window(g, LT("アイテム"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					data.ItemData item = (data.ItemData)ary1_.ElementAt(i);
					return item.name_+" x"+item.GetStock();
				}, select_, null, true);
			}else if( type_==30 ){
				// A tab press changes the page only when it indexes ary1_; the scroll and
				// selection then restart at the top.
				if( cmd!=-1 && cmd<ary1_.Size() ){
					page_ = cmd;
					D3ResetList();
				}
				D3Window(g, LT("実績"));
				// No tabs are drawn when ary1_ holds a single page (see D3Tabs).
				D3Tabs(g, ary1_.Size(), p => data.ZissekiData.CATEGORY_NAME[p]);
				// Each ary1_ entry is itself a list, the rows of one tab.
				java.util.Vector<data.ZissekiData> list = (java.util.Vector<data.ZissekiData>)ary1_.ElementAt(page_);
				D3Rows(g, D3_TOP+26, 284, list.Size(), i => {
					data.ZissekiData z = list.ElementAt(i);
					// Rows with state_ 2 get the achieved label in front of the name.
					return (z.state_==2 ? LT("達成!")+" " : "")+z.name_+" "+z.point_;
				}, select_, null, true);
				// Its value 131072|1000 shares the row prefix, so it differs from a row's touch
				// value only in the low part.
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("まとめて受け取る"), 131072|1000);
			}else if( type_==TYPE_ZISSEKI_GET ){
				D3Window(g, LT("実績報酬"));
				D3Text(g, D3ZaikoName(value0_)+" x"+value1_, 12, D3_TOP+10);
				D3Text(g, LT("手に入れました!!"), 12, D3_TOP+30);
				// A result screen: AddTouch(2) is registered without an area, as on the other
				// result screens here.
				surface.GameView.AddTouch(2);
			}else if( type_==32 || type_==53 ){
				if( cmd!=-1 && cmd<ary1_.Size() ){
					page_ = cmd;
					D3ResetList();
				}
				// Types 32 and 53 share one layout; 32 shows each row's price, 53 its buildNum_
				// count.
				D3Window(g, type_==32 ? LT("育てるモノを選ぶ") : LT("育てるモノ一覧"));
				D3Tabs(g, ary1_.Size(), p => LT("ページ")+(p+1));
				java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);
				D3Rows(g, D3_TOP+26, 310, list.Size(), i => {
					data.HatakeData hd = (data.HatakeData)list.ElementAt(i);
					string s = hd.new_ ? LT("NEW")+" "+hd.name_ : hd.name_;
					return type_==32 ? s+" "+hd.GetPrice() : s+" x"+hd.buildNum_;
				}, select_, null, true);
			}else if( type_==33 ){
				D3Window(g, LT("育てる確認"));
				// value1_ indexes hatakeData_, and num counts the buildings of the tapped chip's
				// hatake group, so a price of 120 with 3 buildings reads 120 x3.
				data.HatakeData hd = apdat_.hatakeData_[value1_];
				int num = mapchip_.GetBuilding().hatake_.buildings_.Size();
				D3Text(g, hd.name_, 12, D3_TOP+10);
				D3Text(g, LT("価格")+" "+hd.GetPrice()+" x"+num, 12, D3_TOP+30);
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, D3_TOP+50);
				D3Text(g, LT("周りのスタッフ"), 12, D3_TOP+70);
				// Nearby staff are listed 20 px apart below their heading.
				for( int i=0; i<ary1_.Size(); i++ ){
					D3Text(g, ((game.Human)ary1_.ElementAt(i)).GetName(), 24, D3_TOP+90+i*20);
				}
				D3Button(g, 8, 318, 224, 28, LT("選び直す"), 131072|100);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("決定"), 131072|1000);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("やめる"), 131072|1001);
			}else if( type_==34 || type_==35 ){
				D3Window(g, LT("育てるモノ"));
				int y = D3_TOP+10;
				// ary1_ may be null here, in which case the position line and the prev/next
				// buttons are left out.
				if( ary1_!=null ){
					// The one-based index of hatakedata_ within ary1_: the second entry of 7 reads
					// 2/7.
					D3Text(g, (ary1_.IndexOf(hatakedata_)+1)+"/"+ary1_.Size(), 200, y);
				}
				// Type 35 on page_ 1 replaces the info with ary2_'s rows, each an int pair of
				// combination id and count.
				if( type_==35 && page_==1 ){
					D3Text(g, LT("組み合わせ"), 12, y);
					D3Rows(g, y+14, 220, ary2_.Size(), i => {
						int[] c = (int[])ary2_.ElementAt(i);
						return apdat_.combinationData_[c[0]].name_+" x"+c[1];
					}, -1, null, false);
				}else{
					D3Text(g, hatakedata_.name_+" Lv"+hatakedata_.level_, 12, y);
					D3Text(g, LT("価格")+" "+hatakedata_.GetPrice(), 12, y+20);
					for( int i=0; i<5; i++ ){
						D3Text(g, data.HatakeData.PARAM_NAME[i]+" "+hatakedata_.GetParam(i), 12, y+40+i*20);
					}
				}
				if( type_==35 ){
					D3Button(g, 8, 280, 110, 28, LT("情報"), 17);
					D3Button(g, 122, 280, 110, 28, LT("組み合わせ"), 19);
				}
				if( ary1_!=null ){
					D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
					D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				}
				if( type_==34 ){
					D3Button(g, 8, D3_BTN_Y, 224, 28, LT("これにする"), 131072|1000);
				}else{
					// The left label depends on whether a chip is set, but both variants press
					// 131072|1000.
					D3Button(g, 8, D3_BTN_Y, 110, 28, mapchip_!=null ? LT("作り直す") : LT("閉じる"), 131072|1000);
					D3Button(g, 122, D3_BTN_Y, 110, 28, LT("これにする"), 131072|1001);
				}
			}else if( type_==36 ){
				D3Window(g, LT("成長結果"));
				// The values come from the static sKanseiValue array; hd only supplies the name
				// and level.
				data.HatakeData hd = mapchip_.GetBuilding().GetHatakeData();
				D3Text(g, hd.name_+" Lv"+hd.level_, 12, D3_TOP+10);
				for( int i=0; i<5; i++ ){
					D3Text(g, data.HatakeData.PARAM_NAME[i]+" "+data.HatakeData.sKanseiValue[i], 12, D3_TOP+30+i*20);
				}
				D3Text(g, LT("経験値")+" "+value1_, 12, D3_TOP+140);
				surface.GameView.AddTouch(2);
			}else if( type_==37 ){
				D3Window(g, LT("数を選ぶ"));
				D3Text(g, D3ZaikoName(value0_), 12, D3_TOP+10);
				// The upper figure is the stock from GetZaikoNum passed through ClampMax with 99.
				D3Text(g, LT("数")+" "+value1_+" / "+main.AppData.ClampMax(apdat_.GetZaikoNum(value0_, true), 99), 12, D3_TOP+30);
				D3Button(g, 8, 318, 110, 28, LT("－"), 16);
				D3Button(g, 122, 318, 110, 28, LT("＋"), 18);
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("決定"), 131072|100);
			}else if( type_==TYPE_SOUBI_HENKOU ){
				D3Window(g, LT("装備変更"));
				// Selection -1 marks no row, but the rows stay touchable as 131072|i.
				D3Rows(g, D3_TOP, 200, human_.equip_.Length, i => LT("装備")+(i+1)+" "+D3EquipName(human_.equip_[i]), -1, null, true);
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("戻る"), 131072|100);
			}else if( type_==TYPE_SOUBI_LIST ){
				D3Window(g, LT("装備一覧"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					data.EquipData ed = (data.EquipData)ary1_.ElementAt(i);
					return ed.name_+" Lv"+ed.level_+" "+LT("ランク")+ed.jobRank_;
				}, select_, null, true);
			}else if( type_==TYPE_SOUBI_KAIHATSU_CONFIRM ){
				D3Window(g, LT("装備開発"));
				// value1_ indexes equipData_; each zairyou_ entry holds a kind and a needed
				// amount, drawn with the stock GetZaikoNum reports in brackets.
				data.EquipData ed = apdat_.equipData_[value1_];
				D3Text(g, ed.name_, 12, D3_TOP+10);
				int y = D3_TOP+30;
				for( int i=0; i<ed.zairyou_.Length; i++ ){
					int kind = ed.zairyou_[i][0];
					D3Text(g, D3ZaikoName(kind)+" "+ed.zairyou_[i][1]+" ("+apdat_.GetZaikoNum(kind, false)+")", 12, y);
					y += 20;
				}
				// One button per qlist1_ slot, pressed as 131072|(10+i), so slot 2 gives
				// 131072|12; a slot whose kind is -1 shows the extra-material label instead.
				for( int i=0; i<qlist1_.Length; i++ ){
					string s = qlist1_[i][0]==-1 ? LT("追加素材") : D3ZaikoName(qlist1_[i][0])+" x"+qlist1_[i][1];
					D3Button(g, 8, y+4+i*32, 224, 28, s, 131072|(10+i));
				}
				D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
				D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("開発する"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("やめる"), 131072|101);
			}else if( type_==TYPE_SOUBI_KAIHATSU ){
				D3Window(g, LT("装備完成"));
				D3Text(g, apdat_.equipData_[value1_].name_, 12, D3_TOP+10);
				// One line per entry of the static sKanseiValue array, numbered from 1.
				int[] vals = data.EquipData.sKanseiValue;
				for( int i=0; i<vals.Length; i++ ){
					D3Text(g, LT("能力")+(i+1)+" "+vals[i], 12, D3_TOP+30+i*20);
				}
				surface.GameView.AddTouch(2);
			}else if( type_==42 ){
				D3Window(g, LT("装備の入れ替え"));
				// ary1_ holds the current equip at 0 and the new one at 1; D3EquipName turns a
				// null into the none label.
				D3Text(g, LT("今の装備")+" "+D3EquipName((game.Equip)ary1_.ElementAt(0)), 12, D3_TOP+10);
				D3Text(g, LT("新しい装備")+" "+D3EquipName((game.Equip)ary1_.ElementAt(1)), 12, D3_TOP+30);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("入れ替える"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("捨てる"), 131072|101);
			}else if( type_==60 ){
				if( cmd!=-1 && cmd<ary1_.Size() ){
					page_ = cmd;
					D3ResetList();
				}
				D3Window(g, LT("ふれあいショップ"));
				D3Tabs(g, ary1_.Size(), p => LT("ページ")+(p+1));
				// A tab press was handled above exactly as for type 30; each ary1_ entry is one
				// tab's shop list.
				java.util.Vector<data.ZissekiShopData> list = (java.util.Vector<data.ZissekiShopData>)ary1_.ElementAt(page_);
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, D3_TOP+34);
				D3Rows(g, D3_TOP+48, 262, list.Size(), i => {
					data.ZissekiShopData z = list.ElementAt(i);
					string s = z.name_;
					for( int j=0; j<z.price_.Length; j++ ){
						// A price kind of 4 is labeled with the money label, any other kind
						// through D3ZaikoName; GetPrice(j) supplies the amount.
						s += " "+(z.price_[j][0]==4 ? LT("お金") : D3ZaikoName(z.price_[j][0]))+" "+z.GetPrice(j);
					}
					return s;
				}, select_, null, true);
			}else if( type_==61 ){
				D3Window(g, LT("商品一覧"));
				D3Text(g, chipModel_.name_, 12, D3_TOP+10);
				// No selection and no row touch: this list is for display only.
				D3Rows(g, D3_TOP+24, 286, ary1_.Size(), i => ((data.SyouhinData)ary1_.ElementAt(i)).name_, -1, null, false);
			}else if( type_==TYPE_HANBAI_SHISETSU_LIST ){
				D3Window(g, LT("商品一覧"));
				// list1_[i] is drawn beside the i-th model, so list1_ must be at least as long as
				// ary1_.
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => ((data.ChipModel)ary1_.ElementAt(i)).name_+" "+list1_[i], select_, null, true);
			}else if( type_==64 ){
				D3Window(g, LT("素材を選ぶ"));
				// Rows come from the fixed TYPE_LIST2 kinds rather than ary1_, each with that
				// kind's stock.
				D3Rows(g, D3_TOP, 310, data.HatakeData.TYPE_LIST2.Length, i => {
					int kind = data.HatakeData.TYPE_LIST2[i];
					return D3ZaikoName(kind)+" "+apdat_.GetZaikoNum(kind, true);
				}, select_, null, true);
			}else if( type_==69 ){
				D3Window(g, LT("引っ越し"));
				// Either building may be null and is then shown with the none label.
				game.Building b0 = (game.Building)ary1_.ElementAt(0);
				game.Building b1 = (game.Building)ary1_.ElementAt(1);
				D3Text(g, human_.GetName(), 12, D3_TOP+10);
				D3Text(g, LT("今の家")+" "+(b0!=null ? b0.GetModel().name_ : LT("なし")), 12, D3_TOP+30);
				D3Text(g, LT("新しい家")+" "+(b1!=null ? b1.GetModel().name_ : LT("なし")), 12, D3_TOP+50);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("引っ越す"), 131072|100);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("やめる"), 131072|101);
			}else if( type_==70 ){
				D3Window(g, LT("アイテム効果"));
				// page_ 0 shows the notice only; any other page lists itemKouka_'s records.
				if( page_==0 ){
					D3Text(g, LT("アイテムの効果がありました!!"), 12, D3_TOP+10);
				}else{
					// One row per record: who, which param and by how much.
					D3Rows(g, D3_TOP, 310, itemKouka_.records_.Size(), i => {
						game.ItemKouka.ItemKoukaRecord r = (game.ItemKouka.ItemKoukaRecord)itemKouka_.records_.ElementAt(i);
						// A record with value 3 on param 1 reads the name, PARAM_NAME[1] and +3.
						return apdat_.GetHuman(r.humanId_).GetName()+" "+data.Character.PARAM_NAME[r.paramIndex_]+" +"+r.value_;
					}, -1, null, false);
				}
				surface.GameView.AddTouch(2);
			}else if( type_==TYPE_ITEM_KOUKA_KODOMO ){
				D3Window(g, LT("アイテム効果"));
				D3Text(g, LT("動物の子供が増えました!!"), 12, D3_TOP+10);
				surface.GameView.AddTouch(2);
			}else if( type_==TYPE_CORNER_LIST_SEASON ){
				D3Window(g, LT("イベントコーナー"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					data.CornerData c = (data.CornerData)ary1_.ElementAt(i);
					// A null entry is an empty slot, drawn with the vacant label and still
					// touchable.
					return LT("コーナー")+(i+1)+" "+(c!=null ? c.name_ : LT("空き"));
				}, select_, null, true);
			}else if( type_==TYPE_CORNER_LIST ){
				D3Window(g, LT("イベント"));
				// ids maps each row to its cornerData_ index in order: with cornerData_ {A, null,
				// B}, ids is {0, 2} and row 1 is touched as 131072|2.
				int[] ids = new int[ary1_.Size()];
				for( int i=0, n=0; i<apdat_.cornerData_.Length; i++ ){
					if( apdat_.cornerData_[i]!=null ){
						ids[n++] = i;
					}
				}
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, D3_TOP+10);
				// Passing ids makes the touch value and the ▶ mark use the cornerData_ index, so
				// select_ holds that index rather than the row number.
				D3Rows(g, D3_TOP+24, 286, ids.Length, i => apdat_.cornerData_[ids[i]].name_+" "+apdat_.cornerData_[ids[i]].price_, select_, ids, true);
			}else if( type_==74 ){
				D3Window(g, LT("合唱発表会"));
				// The line of the step Update2 is on (none before the first); ▼ once the line is out
				// (frame3_ 20), when OK goes on to the next.
				if( !string.IsNullOrEmpty(text_) ){
					TextLayout.Draw(g, text_, 12, D3_TOP+10, main.AppData.COLOR_BLACK, Graphics.LEFT);
				}
				if( frame3_>=20 ){
					D3Text(g, "▼", 220, D3_TOP+50);
				}
				surface.GameView.AddTouch(2);
			}else if( type_==TYPE_TAIKAI_LIST ){
				D3Window(g, LT("大会"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => ((data.TaikaiData)ary1_.ElementAt(i)).name_, select_, null, true);
			}else if( type_==76 ){
				D3Window(g, LT("大会に出場する"));
				// page_ stays -1 until a key picks a tournament when the list's OK had no row.
				if( page_>=0 ){
					D3Text(g, ((data.TaikaiData)ary1_.ElementAt(page_)).name_, 12, D3_TOP+10);
				}
				// With page_ -1 this reads 0/N and the name line above is skipped.
				D3Text(g, (page_+1)+"/"+ary1_.Size(), 200, D3_TOP+10);
				D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
				D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("参加する"), 131072|100);
			}else if( type_==TYPE_BOUSHI_SENTAKU || type_==TYPE_HUKUSOU_SENTAKU2 ){
				// The confirm button sets select_ to 100 as well; the chosen row (kept in value4_)
				// is put back before the release is handled.
				if( select_>=0 && select_<ary1_.Size() ){
					value4_ = select_;
				}else if( select_>=100 ){
					// Example: tapping row 2 stores 2 in value4_; the confirm then sets select_ to
					// 100, which this frame turns back into 2.
					select_ = value4_;
				}
				D3Window(g, type_==TYPE_BOUSHI_SENTAKU ? LT("帽子を選ぶ") : LT("見た目を選ぶ"));
				// The row type follows type_: hats are read as BoushiData, looks as Character.
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => type_==TYPE_BOUSHI_SENTAKU ? ((data.BoushiData)ary1_.ElementAt(i)).name_ : ((data.Character)ary1_.ElementAt(i)).name_, select_, null, true);
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("決定"), 131072|100);
			}else if( type_==80 || type_==TYPE_HUKUSOU_SENTAKU1 || type_==TYPE_CHARA_CATEGORY_LIST ){
				D3Window(g, type_==TYPE_CHARA_CATEGORY_LIST ? LT("お客さん一覧") : LT("種類を選ぶ"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					data.CharaCategoryData c = (data.CharaCategoryData)ary1_.ElementAt(i);
					// TYPE_HUKUSOU_SENTAKU1 adds each row's list1_ entry, the customer list adds
					// GetCustomerNum, and type 80 shows the name only.
					if( type_==TYPE_HUKUSOU_SENTAKU1 ){
						return c.name_+" "+list1_[i];
					}
					return type_==TYPE_CHARA_CATEGORY_LIST ? c.name_+" "+c.GetCustomerNum() : c.name_;
				}, select_, null, true);
			}else if( type_==TYPE_BUILD_GROUP_HATAKE_LIST ){
				if( cmd!=-1 && cmd<ary1_.Size() ){
					page_ = cmd;
					D3ResetList();
				}
				D3Window(g, chipModel_.name_);
				// The tab labels are fixed, so ary1_ may hold at most five pages.
				string[] tabs = new string[]{ LT("全て"), LT("春"), LT("夏"), LT("秋"), LT("冬") };
				D3Tabs(g, ary1_.Size(), p => tabs[p]);
				java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);
				D3Rows(g, D3_TOP+26, 284, list.Size(), i => {
					game.Hatake h = (game.Hatake)list.ElementAt(i);
					string s = h.data_!=null ? h.data_.name_ : LT("空き");
					// View 0 the four params the list is ranked by, view 1 the level and the place OK jumps to.
					if( value0_==1 ){
						// The grid place shown is that of the group's first building.
						game.Building b = h.buildings_.FirstElement();
						return s+(h.data_!=null ? " Lv"+h.data_.level_ : "")+" ("+b.xi_+","+b.yi_+")";
					}
					// View 0 appends params 0 to 3, each name directly followed by GetParam(j,
					// true) with no space.
					for( int j=0; j<4; j++ ){
						s += " "+data.HatakeData.PARAM_NAME[j]+h.GetParam(j, true);
					}
					return s;
				}, select_, null, true);
			}else if( type_==TYPE_BUILD_GROUP_BUILDING_LIST ){
				D3Window(g, chipModel_.name_);
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => {
					game.Building b = (game.Building)ary1_.ElementAt(i);
					// View 0 the place OK jumps to, view 1 the combinations found there.
					if( page_==1 ){
						return b.GetModel().name_+" "+LT("組み合わせ")+" "+b.combinations_.Size();
					}
					return b.GetModel().name_+" ("+b.xi_+","+b.yi_+")";
				}, select_, null, true);
			}else if( type_==85 ){
				D3Window(g, LT("はじめる準備"));
				// value0_ and value1_ index the look and hat lists, value2_ indexes jobData_, and
				// text2_ fills the first row.
				data.Character c = (data.Character)ary1_.ElementAt(value0_);
				data.BoushiData bo = (data.BoushiData)ary2_.ElementAt(value1_);
				string[] rows = new string[]{
					LT("牧場名")+" "+text2_,
					LT("見た目")+" "+c.name_,
					LT("名前")+" "+human_.name_,
					LT("帽子")+" "+bo.name_,
					LT("職業")+" "+apdat_.jobData_[value2_].name_,
				};
				D3Rows(g, D3_TOP, 150, rows.Length, i => rows[i], select_, null, true);
				// Only rows 1, 3 and 4, the ones drawn from c, bo and jobData_, get prev/next
				// buttons.
				if( select_==1 || select_==3 || select_==4 ){
					D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
					D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				}
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("決定"), 131072|100);
			}else if( type_==TYPE_CLEARPOINT ){
				D3Window(g, LT("クリアポイント"));
				string[] names = new string[]{ LT("実績"), LT("コンテスト"), LT("大会") };
				// Each qlist1_ row is drawn as [1]/[0] followed by [2] points; names has three
				// entries, so qlist1_ may hold at most three rows.
				for( int i=0; i<qlist1_.Length; i++ ){
					D3Text(g, names[i]+" "+qlist1_[i][1]+"/"+qlist1_[i][0]+" "+qlist1_[i][2]+"pt", 12, D3_TOP+10+i*20);
				}
				D3Text(g, LT("合計")+" "+value0_+"pt", 12, D3_TOP+80);
				D3Text(g, LT("ランク")+" "+value1_, 12, D3_TOP+100);
				surface.GameView.AddTouch(2);
			}else if( type_==TYPE_HIKITSUGI ){
				D3Window(g, LT("引継ぎ"));
				D3Text(g, LT("クリアポイント")+" "+value0_, 12, D3_TOP+10);
				// A list2_ value of 1 puts a circle in front; otherwise full-width spaces keep the
				// names aligned.
				D3Rows(g, D3_TOP+24, 286, ary1_.Size(), i => (list2_[i]==1 ? "○ " : "　 ")+(string)ary1_.ElementAt(i)+" "+list1_[i], select_, null, true);
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("決定"), 131072|100);
			}else if( type_==TYPE_BUILD_INFO || type_==TYPE_BUILD_INFO2 || type_==TYPE_BUILD_CONFIRM ){
				D3BuildInfo(g);
			}else if( type_==TYPE_ITEM_SHOP ){
				D3Window(g, LT("アイテムショップ"));
				// value2_ 1 adds a purchase notice above the list.
				if( value2_==1 ){
					D3Text(g, LT("購入しました!!"), 12, D3_TOP+10);
				}
				D3Rows(g, D3_TOP+24, 286, ary1_.Size(), i => {
					data.ItemData item = (data.ItemData)ary1_.ElementAt(i);
					string s = item.name_;
					for( int j=0; j<item.price_.Length; j++ ){
						s += " "+D3ZaikoName(item.price_[j][0])+" "+item.GetPrice(j);
					}
					return s;
				}, select_, null, true);
			}else if( type_==TYPE_AISYOU_LIST ){
				D3Window(g, LT("スポット辞典"));
				D3Rows(g, D3_TOP, 310, ary1_.Size(), i => ((data.CombinationData)ary1_.ElementAt(i)).name_, select_, null, true);
			}else if( type_==TYPE_AISYOU_DETAIL_LIST ){
				// One 92-px card per found combination; Init scrolls the chosen one (value1_) to the top.
				D3Window(g, LT("スポット辞典"));
				// Cards are clipped to the same 310 px view the lists use.
				g.ClipRect(0, D3_TOP, VIEW_W, 310, true);
				for( int i=0; i<ary1_.Size(); i++ ){
					// Card i sits 92 px below card i-1, shifted by touchScroll_: with touchScroll_
					// -184, card 2 starts at D3_TOP.
					int y = D3_TOP+i*92+touchScroll_;
					// Cards wholly above or below the view are skipped; partly visible ones are
					// drawn and clipped.
					if( y+92<D3_TOP || y>D3_TOP+310 ){
						continue;
					}
					data.CombinationData c = (data.CombinationData)ary1_.ElementAt(i);
					DrawListRow(g, 8, y, 224, AISYOU_DETAIL_LIST_H);
					D3Text(g, (c.new_ ? LT("NEW")+" " : "")+c.name_, 12, y+14);
					D3Text(g, data.HatakeData.TYPE_NAME[c.hatakeType_]+" × "+apdat_.chipModels_[c.chip_].name_, 12, y+40);
					D3Text(g, data.HatakeData.PARAM_NAME[c.hatakeParamType_]+" +"+c.hatakeValue_, 12, y+66);
				}
				g.PopClip();
			}else if( type_==TYPE_NEW_SOUBI ){
				D3Window(g, LT("新しい装備"));
				D3Text(g, apdat_.equipData_[value2_].name_, 12, D3_TOP+10);
				D3Text(g, LT("新しい装備を作れるようになりました!!"), 12, D3_TOP+30);
				surface.GameView.AddTouch(2);
			}else{
				// 59 and TYPE_LOBI: a plain window (TYPE_LOBI pops on its first update).
				D3Window(g, null);
			}
		}

		// The building screens: model, price and, for a placed building, products or combinations.
		private void D3BuildInfo(Graphics g) {
			// 閉じる (D3_CMD|3) closes the window as soft label 3 does; an OK here may mean recruit.
			if( D3Command()==3 && Active() ){
				// Returning right after Pop keeps this frame from drawing a screen that has just
				// been closed.
				Pop();
				return;
			}
			// b is null when no chip is set, which hides every placed-building part below.
			game.Building b = mapchip_!=null ? mapchip_.GetBuilding() : null;
			D3Window(g, type_==TYPE_BUILD_CONFIRM ? LT("建築確認") : LT("施設情報"));
			D3Text(g, chipModel_.name_, 12, D3_TOP+10);
			D3Text(g, chipModel_.explain_, 12, D3_TOP+30);
			if( type_==TYPE_BUILD_CONFIRM ){
				D3Text(g, LT("価格")+" "+chipModel_.GetPrice(), 12, D3_TOP+50);
				D3Text(g, LT("所持金")+" "+apdat_.GetMoney(), 12, D3_TOP+70);
				// The owned count is shown only for models where Check(64) holds.
				if( chipModel_.Check(64) ){
					D3Text(g, LT("所持数")+" "+apdat_.haveChipModels_[chipModel_.id_], 12, D3_TOP+90);
				}
				D3Button(g, 8, 318, 110, 28, LT("前へ"), 16);
				D3Button(g, 122, 318, 110, 28, LT("次へ"), 18);
				D3Button(g, 8, D3_BTN_Y, 110, 28, LT("建てる"), 131072|1000);
				D3Button(g, 122, D3_BTN_Y, 110, 28, LT("やめる"), 131072|1001);
				// The confirm screen ends here; the rest serves the info screens.
				return;
			}
			if( type_==TYPE_BUILD_INFO && b!=null ){
				// page_ 0 shows the crop of a hatake building or the product list of any other
				// building; other pages show ary2_'s combinations.
				if( page_==0 && b.IsHatake() ){
					data.HatakeData hd = b.GetHatakeData();
					D3Text(g, LT("育てるモノ")+" "+(hd!=null ? hd.name_+" Lv"+hd.level_ : LT("まだ何も育てていません")), 12, D3_TOP+50);
				}else if( page_==0 ){
					D3Text(g, LT("商品"), 12, D3_TOP+50);
					D3Rows(g, D3_TOP+64, 180, b.syouhin_.Size(), i => apdat_.syouhinData_[b.syouhin_.ElementAt(i)[0]].name_, -1, null, false);
				}else{
					D3Text(g, LT("組み合わせ"), 12, D3_TOP+50);
					D3Rows(g, D3_TOP+64, 180, ary2_.Size(), i => {
						int[] c = (int[])ary2_.ElementAt(i);
						return apdat_.combinationData_[c[0]].name_+" x"+c[1];
					}, -1, null, false);
				}
				// The page buttons 17 and 19 are hidden while the building is under construction.
				if( !b.IsConstructing() ){
					D3Button(g, 8, 280, 110, 28, LT("商品"), 17);
					D3Button(g, 122, 280, 110, 28, LT("組み合わせ"), 19);
				}
			}
			// At most one middle button is drawn, chosen in order: the crop choice for a hatake,
			// then recruiting for a type 16 model with no home resident, then the product list for
			// sales facilities.
			if( type_==TYPE_BUILD_INFO && b!=null && b.IsHatake() ){
				D3Button(g, 8, 318, 224, 28, LT("育てるモノを選ぶ"), 131072|100);
			}else if( type_==TYPE_BUILD_INFO && b!=null && chipModel_.type_==16 && b.GetHomeResident()==null ){
				D3Button(g, 8, 318, 224, 28, LT("スタッフを募集する"), 131072|1001);
			}else if( chipModel_.IsHanbaiShisetsu() ){
				D3Button(g, 8, 318, 224, 28, LT("商品一覧"), 131072|1000);
			}
			// Hatake info screens get no close button; every other case gets D3_CMD|3, handled at
			// the top of this method.
			if( !(type_==TYPE_BUILD_INFO && b!=null && b.IsHatake()) ){
				D3Button(g, 8, D3_BTN_Y, 224, 28, LT("閉じる"), D3_CMD|3);
			}
		}

		// The low 16 bits of a D3_CMD area pressed this frame, else -1.
		private int D3Command() {
			// Example: (20 << 16) | 3 is 1310723, giving 3; 131072|100 has high part 131072, not
			// 1310720, so it gives -1.
			int v = surface.GameView.GetInstance().GetTouchDown();
			if( v!=-1 && (v & ~0xFFFF)==D3_CMD ){
				return v & 0xFFFF;
			}
			return -1;
		}

		// After a tab change the list starts again at its top.
		private void D3ResetList() {
			select_ = -1;
			touchScroll_ = 0;
		}

		private void D3Window(Graphics g, string title) {
			DrawWindowFull(g, title, 0, 0);
		}

		private void D3Text(Graphics g, string s, int x, int y) {
			g.SetColor(main.AppData.COLOR_BLACK);
			g.DrawString(s, x, y, Graphics.LEFT|Graphics.VCENTER);
		}

		private void D3Button(Graphics g, int x, int y, int w, int h, string label, int value) {
			// The row background is drawn first, then the centred label, then a touch area over
			// the same rectangle carrying value.
			DrawListRow(g, x, y, w, h);
			g.SetColor(main.AppData.COLOR_BLACK);
			g.DrawString(label, x+w/2, y+h/2, Graphics.HCENTER|Graphics.VCENTER);
			surface.GameView.AddTouch(g, 1, x, y, w, h, value);
		}

		// One tab a page along the top, pressed as D3_CMD | page.
		private void D3Tabs(Graphics g, int n, Func<int, string> label) {
			// A single page gets no tabs, which also keeps 224/n from running with n 0 or 1.
			if( n<=1 ){
				return;
			}
			// Tabs split 224 px evenly: n 5 gives w 44, so tab 2 sits at x 96, 42 wide, with 2 px
			// between tabs.
			int w = 224/n;
			for( int p=0; p<n; p++ ){
				// The current page is shown in brackets.
				string s = p==page_ ? "["+label(p)+"]" : label(p);
				D3Button(g, 8+p*w, D3_TOP, w-2, 22, s, D3_CMD|p);
			}
		}

		// A scrolling list of 24-px rows from y top, viewH high. Row i is touched as 131072 | i
		// (or 131072 | ids[i]); rows cut by the view edge get no touch.
		private void D3Rows(Graphics g, int top, int viewH, int count, Func<int, string> text, int selected, int[] ids, bool touch) {
			// These list fields are shared with the class's other lists and overwritten on every
			// call before ScrollList runs.
			numElements_ = numMaxElements_ = count;
			numMaxViewW_ = 1;
			listViewH_ = viewH;
			// viewH 310 gives 12 whole rows, 286 gives 11.
			numMaxViewH_ = viewH/24;
			listBoxHeight_ = 24;
			space_ = 0;
			ScrollList(24, 0, false, false);
			g.ClipRect(0, top, VIEW_W, viewH, true);
			// A drag area is added only when the rows overflow: 13 rows need 312 px, more than
			// 310, while 12 rows (288) fit.
			if( count*24>viewH ){
				// While CheckFirstTouch(TYPE_SHOP_MENU) holds, the drag area is a 2000 px square
				// around the screen; otherwise it covers only the list box.
				if( view_.CheckFirstTouch(TYPE_SHOP_MENU) ){
					surface.GameView.AddTouch(g, TYPE_SHOP_MENU, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1,1).Flag(32));
				}else{
					surface.GameView.AddTouch(g, TYPE_SHOP_MENU, 8, top, 224, viewH, 0, TouchOption.Drag(1,1).Flag(1));
				}
			}
			for( int i=0; i<count; i++ ){
				int y = top+i*24+touchScroll_;
				// Rows wholly outside the view are skipped; a row partly outside is drawn and
				// clipped.
				if( y+24<top || y>top+viewH ){
					continue;
				}
				DrawListRow(g, 8, y, 224, 23);
				// v is both the low part of the touch value and what selected is compared to, so
				// selected must be given as an ids value when ids is set.
				int v = ids!=null ? ids[i] : i;
				D3Text(g, (v==selected ? "▶" : "")+text(i), 12, y+12);
				// With top 40 and viewH 310, a row at y 330 ends at 354, past 350, so it is drawn
				// but gets no touch.
				if( touch && y>=top && y+24<=top+viewH ){
					surface.GameView.AddTouch(g, 5, 8, y, 224, 23, 131072|v);
				}
			}
			g.PopClip();
		}

		private int D3HumanInfo(Graphics g, game.Human h, int y) {
			D3Text(g, h.GetName(), 12, y+8);
			D3Text(g, h.GetJobData().name_+" "+LT("ランク")+h.jobRank_, 12, y+28);
			D3Text(g, LT("見た目")+" "+h.GetCharacter().name_, 12, y+48);
			// accessory_ indexes boushiData_.
			D3Text(g, LT("帽子")+" "+apdat_.boushiData_[h.accessory_].name_, 12, y+68);
			return y+88;
		}

		private string D3EquipName(game.Equip e) {
			// A null equip reads as the none label.
			return e!=null ? e.equipData_.name_ : LT("なし");
		}

		private string D3ZaikoName(int kind) {
			// The kind number is appended to one fixed label.
			return LT("写真")+kind;
		}
	}
}
