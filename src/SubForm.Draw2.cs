/*
 * Draws one frame of the sub-form's modal screens, choosing a layout from type_ and passing any
 * type not handled here to _draw3. Most branches follow the same path: DrawWindow returns a layout
 * array read through the WNDRET_* indices, the first sprite of the event resource
 * resEvents_[eventIds_[0]] fills a panel, DrawBox2UVWH gives a message box, and frame_ drives
 * staged effects and a top-down text reveal. The form state read here is set elsewhere before
 * drawing: value0_, value1_, value2_, page_, frame2_, step_, update_, loopCounter_ and the lists
 * ary1_, ary2_, list1_ and list2_. Branches register their touch regions through
 * surface.GameView.AddTouch on every frame, so a touch target exists only while its branch is
 * drawing.
 */
using System.Linq;

using bririlin;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.graph;
using bririlin.unity.util;

using data;

using main;

namespace form {
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Draws and does not change form state. It does change graphics state, the clip stack, one
        /// sprite's frame through Frame() and the touch list. Within each branch, every ClipRect
        /// push is matched by a PopClip, and every SetClip is ended by a ClearClip. Render modes
        /// are set back to RM_NORMAL 255,0 after each tinted draw, and later code depends on that.
        /// Any edit needs to keep these pairs balanced.
        /// </summary>
        private void _draw2(Graphics g) {
			// True only when save data exists and its ints[10] is non-zero. The null check comes
			// first, so a missing save is never indexed. Only the type 20 branch reads this flag,
			// to decide whether to draw a translucent white layer over the whole game area behind
			// its window.
			bool useBlend = apdat_.save_!=null && apdat_.save_.ints[10]!=0;
			// Announcement that chipModel_ has become placeable or can be placed more times.
			// value1_ 1 together with model flag 64 chooses the "more placements" wording and
			// sprite, and mapchip_ supplies the live animation frame when it exists.
			if( type_==11 ){
				string title = LT("新しい施設");
				// ret is the window layout. Everything below reads it only through WNDRET_LEFT,
				// WNDRET_TOP and WNDRET_WIDTH, so the panel follows the window if WINDOW_WIDTH or
				// WINDOW_HEIGHT change.
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 0, 0, 0, 0);
				// The panel size comes from the bounding rect of the first event sprite, using
				// entries 2 and 3 as width and height. The panel is centred horizontally in the
				// window: a window width of 224 and an ew of 200 place it 12 pixels right of
				// WNDRET_LEFT. fr holds x, y, w, h, and every later position in this branch is
				// derived from it.
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				// ClipRect pushes a clip so the event art cannot draw outside the panel rectangle.
				// PopClip right after it restores the previous clip before the message box is
				// drawn.
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();
				
				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				// The message box is placed 2 pixels below the panel and has the panel's width. gr
				// holds its x, y, w, h as DrawBox2UVWH reports them, and it bounds both the text
				// reveal and the corner sprite further down.
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				int BUILD_PIC_W = 120;
				int BUILD_PIC_H = 64;
				// Centres the 120x64 picture area inside the panel. A 200x100 panel gives offsets
				// of 40 and 18 from its top-left corner.
				int bdy = fr[1]+(fr[3]-BUILD_PIC_H)/2;
				int bdx = fr[0]+(fr[2]-BUILD_PIC_W)/2;
				// Starts from the model's own frame_, which ClampMin keeps at 0 or above. It
				// switches to mapchip_.GetFrame() when a placed map chip exists, so the picture
				// stays in step with the chip on the map.
				int chpFrame = main.AppData.ClampMin(chipModel_.frame_,0);
				if( mapchip_!=null ){
					chpFrame = mapchip_.GetFrame();
				}
				int[] gdr = null;
				// For model types 4 and 16 the model itself is not drawn. An empty panel is drawn
				// instead (-1 in place of the model), and frame fr1 of sprite 24 is overlaid on
				// it. fr1 is chosen by comparing the model id with four constants, and it stays 0
				// for any other id.
				if( chipModel_.type_!=4 && chipModel_.type_!=16 ){
					gdr = DrawChipModelPanel(g,bdx, bdy, BUILD_PIC_W, BUILD_PIC_H, chipModel_, chpFrame, false);
				}else{
					gdr = DrawChipModelPanel(g,bdx, bdy, BUILD_PIC_W, BUILD_PIC_H, -1, chpFrame, false,true,false,false);
					int fr1=0;
					if( chipModel_.id_==TYPE_BUILD_GROUP_HATAKE_LIST ){ fr1=6; }
					if( chipModel_.id_==TYPE_GET_ITEM ){ fr1=3; }
					if( chipModel_.id_==TYPE_SHOP_MENU ){ fr1=4; }
					if( chipModel_.id_==TYPE_BUILD_GROUP_LIST ){ fr1=5; }
					apdat_.resCom_.seb[24].DrawFrame(g, bdx+(BUILD_PIC_W-TYPE_RESIDENT_MENU)/2+1,bdy+32, apdat_.resCom_.img, fr1, -1);
				}
				
				// gdr is the panel rectangle as DrawChipModelPanel reports it. The three sparkle
				// positions below are offsets from its corners, so they follow the panel's actual
				// size and not BUILD_PIC_W/H.
				int bdy1 = gdr[1];
				int bdx1 = gdr[0];
				// Three copies of one looping sprite share a loop but start 0, 3 and 6 frames
				// apart, so they never show the same frame together. With a 10-frame loop and
				// frame_ 8 they show frames 8, 1 and 4.
				int frame1 = frame_%(apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].GetMaxFrame());
				apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].DrawFrame(g, bdx1+TYPE_AISYOU_LIST,bdy1+TYPE_GET_ITEM, apdat_.resCom_.img, frame1, -1);
				
				frame1 = (frame_+3)%(apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].GetMaxFrame());
				apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].DrawFrame(g, bdx1+TYPE_ZISSEKI_GET,bdy1+gdr[3]-TYPE_RESIDENT_LIST, apdat_.resCom_.img, frame1, -1);
				
				frame1 = (frame_+6)%(apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].GetMaxFrame());
				apdat_.resCom_.seb[TYPE_NEW_CUSTOMER].DrawFrame(g, bdx1+gdr[2]-TYPE_AISYOU_LIST,bdy1+TYPE_NEW_SOUBI, apdat_.resCom_.img, frame1, -1);
				
				// cof is the frame at which the reveal starts. Before frame_ 30 only the panel,
				// the model and the sparkles are drawn, and the side sprites stay on their first
				// frame.
				int cof = 30;
				// Sprite 60 plays exactly once. It starts at frame_ 30 and is dropped after its
				// last frame, because the upper bound keeps frame0 below GetMaxFrame and frame0 is
				// never wrapped.
				if( frame_>=cof && frame_<cof+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame0 = frame_-cof;
					apdat_.resCom_.seb[60].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]+gdr[3]/2, apdat_.resCom_.img, frame0, -1);
				}
				// From eight frames after the burst, a looping sprite appears 12 pixels above the
				// panel. The same condition as the message text chooses TYPE_HIKITSUGI or
				// TYPE_LOBI, so the picture and the wording always match.
				if( frame_>=cof+8 ){
					int frame0 = frame_-(cof+8);
					if( value1_==1 && chipModel_.Check(64) ){
						frame0%=apdat_.resCom_.seb[TYPE_HIKITSUGI].GetMaxFrame();
						apdat_.resCom_.seb[TYPE_HIKITSUGI].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]-12, apdat_.resCom_.img, frame0, -1);
					}else{
						frame0%=apdat_.resCom_.seb[TYPE_LOBI].GetMaxFrame();
						apdat_.resCom_.seb[TYPE_LOBI].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]-12, apdat_.resCom_.img, frame0, -1);
					}
				}
				
				// x0 holds a y coordinate: both side sprites are placed 110 pixels below the panel
				// top, 24 pixels in from either panel edge.
				int x0 = fr[1]+110;
				// C# % keeps the sign of the dividend, so before cof the remainder is zero or
				// negative. Clamping it to 0 holds the side sprites on their first frame until
				// frame_ 30. For example, frame_ 10 with an 8-frame loop gives -20 % 8 = -4, which
				// is drawn as frame 0.
				int cfr = (frame_-cof)%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				if( cfr<0 ){ cfr=0; }
				apdat_.DrawSebScale2(g, fr[0]+24,x0, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],cfr,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24,x0, apdat_.resCom_.seb[42],cfr,100, null,null,null);

				// The text reveal also starts at frame_ 30. textFrame is clamped at 0, so earlier
				// frames pass 0 to Graph.Easing, and the eased value between 0 and gr[3] becomes
				// the visible height of the message box. The text is uncovered from the top down.
				int textFrame = frame_-cof; 
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				// SetClip replaces the clip instead of pushing one, so ClearClip ends it below. A
				// PopClip here would remove an outer clip instead.
				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				string txt = null;
				// Uses the same test as the looping sprite above. The <0> placeholder in the
				// localized text is replaced with the model name, and the co tag colours that
				// name.
				if( value1_==1 && chipModel_.Check(64) ){
					txt = bririlin.unity.util.StringUtil.Replace(LT("<co=003CFF>『<0>』</co>の\n設置できる数が\n増えました!!"), chipModel_.name_);
				}else{
					txt = bririlin.unity.util.StringUtil.Replace(LT("<co=003CFF>『<0>』</co>が\n設置可能になりました!!"), chipModel_.name_);
				}
				// The text area is inset by 2 pixels on each side of the box, so the layout wraps
				// inside the box border. The reveal clip above still limits how much of it shows.
				TextLayout.Draw(g, txt,
					gr[0]+2, gr[1]+2,gr[2]-4,gr[3]-4,
					AppData.COLOR_BLACK,
					4,34
				);

				g.ClearClip();

				// From frame_ 80, sprite 8 is drawn just inside the bottom-right corner of the
				// message box, which is well after the reveal has started at 30.
				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				// Registers touch entry 2 on every frame this branch draws. Each announcement
				// branch below registers the same entry, and how the form reacts to it is decided
				// outside this method.
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_NEW_HATAKE ){
				string title = StringUtil.Replace(LT("新しい<0>"), data.HatakeData.TYPE_NAME[hatakedata_.type_]);
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 0, 0, 0, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();
				int cof = 30;

				// In this branch the side sprites are placed TYPE_NEW_SOUBI below the panel's
				// bottom edge and clipped to the panel interior, inset by 1 pixel. Only the part
				// that overlaps the panel shows. Their sixth argument is DLGID_TICKET_PATROL,
				// where other branches pass 100.
				int x0 = fr[1]+fr[3]+TYPE_NEW_SOUBI;
				int cfr = (frame_-cof)%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				if( cfr<0 ){ cfr=0; }
				g.ClipRect(fr[0]+1,fr[1]+1, fr[2]-2,fr[3]-2, true);
				apdat_.DrawSebScale2(g, fr[0]+36,x0, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],cfr,DLGID_TICKET_PATROL, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-36,x0, apdat_.resCom_.seb[42],cfr,DLGID_TICKET_PATROL, null,null,null);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				int BUILD_PIC_W = 64;
				int BUILD_PIC_H = 64;
				int bdy = fr[1]+(fr[3]-BUILD_PIC_H)/2;
				int bdx = fr[0]+(fr[2]-BUILD_PIC_W)/2;
				// A 64x64 gradient backdrop is centred in the panel. gdr is the rectangle it
				// reports, and the field sprite, burst and loop sprite are positioned from it.
				int[] gdr = apdat_.DrawBuildBackGradation2(g, bdx, bdy, BUILD_PIC_W, BUILD_PIC_H);

				// The default placement is centred horizontally, using lvlw 24 with lvlh 12, and
				// sits near the bottom: lvly works out to gdr bottom minus 3. A sizeHeight_ of 1
				// moves the sprite to the vertical centre, and 2 moves it to 24 pixels above the
				// bottom. Both of these shift x left by the full lvlw.
				int lvlw = 24;
				int lvlh = lvlw/2;
				int lvlx = gdr[0]+gdr[2]/2-lvlw/2;
				int lvly = gdr[1]+gdr[3]-lvlh-3+12;

				data.ChipModel cModel = hatakedata_.GetChipModel();
				if( cModel.sizeHeight_==1 ){
					lvlx = gdr[0]+gdr[2]/2-lvlw;
					lvly = gdr[1]+gdr[3]/2;
				}else if( cModel.sizeHeight_==2 ){
					lvlx = gdr[0]+gdr[2]/2-lvlw;
					lvly = gdr[1]+gdr[3]-lvlh*2;
				}

				// The field sprite is clipped 3 pixels inside the gradient box so it cannot cover
				// the backdrop's border. The matching PopClip follows the draw.
				g.ClipRect(gdr[0]+3,gdr[1]+3, gdr[2]-6,gdr[3]-6, true);
				hatakedata_.Draw(g, lvlx ,lvly);
				g.PopClip();
				
				// Uses the same one-shot burst at frame_ 30 and the same loop from frame_ 38 as
				// the facility branch. This branch has no alternate sprite, so TYPE_LOBI is always
				// used.
				if( frame_>=cof && frame_<cof+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame0 = frame_-cof;
					apdat_.resCom_.seb[60].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]+gdr[3]/2, apdat_.resCom_.img, frame0, -1);
				}
				if( frame_>=cof+8 ){
					int frame0 = frame_-(cof+8);
					frame0%=apdat_.resCom_.seb[TYPE_LOBI].GetMaxFrame();
					apdat_.resCom_.seb[TYPE_LOBI].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]-12, apdat_.resCom_.img, frame0, -1);
				}

				int textFrame = frame_-cof; 
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				// The field name fills <0>. This text area uses the whole box with no inset,
				// unlike the facility message.
				string txt = bririlin.unity.util.StringUtil.Replace(LT("<co=003CFF>『<0>』</co>を\n育てられるようになりました!!"), hatakedata_.name_);
				TextLayout.Draw(g, txt,
					gr[0], gr[1],gr[2],gr[3],
					AppData.COLOR_BLACK,
					4,34
				);

				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_NEW_CUSTOMER ){
				string title = LT("新しい買い物客");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 0, 0, 0, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				// The figure stands at the horizontal centre of the panel, 92 pixels below its
				// top. The bubble and the burst are positioned relative to this point.
				int cx = fr[0]+fr[2]/2;
				int cy = fr[1]+100-8;
				apdat_.characters_[value1_].Draw(g, cx, cy,10,0);
				if( frame_>=80 ){
					// frame_/10%2 switches between 0 and 1 every 10 frames, so the bubble bobs by
					// one pixel: frame_ 85 gives 0 and frame_ 95 gives 1. The bubble only appears
					// from frame_ 80.
					apdat_.DrawFukidashi(g, cx, cy-TYPE_BUILD_INFO2+frame_/10%2,0);
				}
				int cof = 30;
				if( frame_>=cof && frame_<cof+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame0 = frame_-cof;
					apdat_.resCom_.seb[60].DrawFrame(g, cx,cy-TYPE_BUILD_GROUP_LIST, apdat_.resCom_.img, frame0, -1);
				}
				if( frame_>=cof+8 ){
					int frame0 = frame_-(cof+8);
					frame0%=apdat_.resCom_.seb[TYPE_LOBI].GetMaxFrame();
					apdat_.resCom_.seb[TYPE_LOBI].DrawFrame(g, cx,ret[WNDRET_TOP]+16+24, apdat_.resCom_.img, frame0, -1);
				}

				// Four side sprites, two on each side spaced 20 pixels apart, share one frame that
				// wraps on TYPE_SOUBI_KAIHATSU's length. The outer pair uses sprite
				// TYPE_NEW_HATAKE.
				int x0 = fr[1]+100;
				int cfr = (frame_-cof)%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				if( cfr<0 ){ cfr=0; }
				apdat_.DrawSebScale2(g, fr[0]+24,x0, apdat_.resCom_.seb[TYPE_NEW_HATAKE],cfr,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+24+20,x0, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],cfr,100, null,null,null);

				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24-20,x0, apdat_.resCom_.seb[42],cfr,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24,x0, apdat_.resCom_.seb[TYPE_NEW_HATAKE],cfr,100, null,null,null);
				
				int textFrame = frame_-cof; 
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				// The character's name fills <0>. The text starts 16 pixels lower than usual to
				// leave room for the category line drawn inside the same reveal clip.
				string txt = bririlin.unity.util.StringUtil.Replace(LT("<co=003CFF>『<0>』</co>が\n訪れるようになりました!!"), apdat_.characters_[value1_].name_);
				TextLayout.Draw(g, txt,
					gr[0], gr[1]+16,gr[2],gr[3]-16,
					AppData.COLOR_BLACK,
					4,34
				);
				
				// The category name is centred together with a 16-pixel gender icon.
				// (gr[2]-sw-16)/2 is the left margin of icon plus text; the icon goes there and
				// the text starts 16 pixels further right. With gr[2] 200 and sw 64, the icon
				// starts 60 pixels in and the text 76.
				data.CharaCategoryData cData = apdat_.characters_[value1_].GetCharaCategory();
				g.SetColor(AppData.COLOR_BLUE);
				int sw = g.StringWidth(cData.name_);
				int fmx = gr[0]+(gr[2]-sw-16)/2+16;
				g.DrawString(cData.name_,fmx,gr[1]+10, Graphics.LEFT);
				apdat_.resCom_.seb[199].DrawFrame(g, gr[0]+(gr[2]-sw-16)/2,gr[1]+10-1, apdat_.resCom_.img, cData.gender_,-1);

				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				g.ClearClip();
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==16 ){
				string title = LT("新しい帽子");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 0, 0, 0, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				int cof = 30;
				int frame0 = frame_-cof;
				int cx = fr[0]+fr[2]/2;
				int cy = fr[1]+100-8;
				int hat=0;
				int frame1=TYPE_BUILD_GROUP_LIST;
				int hatx=human_.GetClothAccessory1();
				// At frame0 12 the worn accessory switches to value0_. For frames 12 to 15 the
				// body is drawn 1 pixel lower, as if it lands.
				if( frame0>=0 ){
					frame1=50;
				}
				if( frame0>=12 && frame0<16 ){
					hat=1;
				}
				if( frame0>=12 ){
					hatx=value0_;
				}
				apdat_.DrawCharacter(g, human_.characterIndex_,cx,cy+hat, frame1,0,0,human_.GetClothBody(),hatx,-1, 100);
				// During the first 12 frames of the sequence, a second figure with body -1 and
				// accessory value0_ is drawn. It eases from 60 pixels above the character down to
				// its position, so it appears to fall onto the character.
				if( frame0>=0 && frame0<12 ){
					int yn = cy;
					yn+=Graph.Easing(-60, 0, 12, frame0, -50);
					apdat_.DrawCharacter(g, human_.characterIndex_,cx,yn, 50,0,0,-1,value0_,-1, 100);
				}
				if( frame_>=cof && frame_<cof+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame2 = frame_-cof;
					apdat_.resCom_.seb[60].DrawFrame(g, cx,cy-60-TYPE_BUILD_GROUP_LIST, apdat_.resCom_.img, frame2, -1);
				}
				if( frame_>=cof+8 ){
					int frame2 = frame_-(cof+8);
					frame2%=apdat_.resCom_.seb[TYPE_LOBI].GetMaxFrame();
					apdat_.resCom_.seb[TYPE_LOBI].DrawFrame(g, cx,ret[WNDRET_TOP]+16+24, apdat_.resCom_.img, frame2, -1);
				}
				if( frame_>=80 ){
					apdat_.DrawFukidashi(g, cx, cy-TYPE_BUILD_INFO2+frame_/10%2,14);
				}

				// frame0 is reused for the text reveal and clamped at 0, as textFrame is in the
				// other branches. This is only safe because the hat animation above no longer
				// needs it.
				frame0 = frame_-cof; 
				if( frame0<0 ){ frame0=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, frame0, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				string txt = bririlin.unity.util.StringUtil.Replace(LT("新しい帽子を\n手に入れました!!"), apdat_.characters_[value1_].name_);
				TextLayout.Draw(g, txt,
					gr[0], gr[1],gr[2],gr[3],
					AppData.COLOR_BLACK,
					4,34
				);

				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				g.ClearClip();
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==66 ){
				string title = LT("お金GET!!");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 16, 5, 5, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				int BUILD_PIC_W = 80;
				int BUILD_PIC_H = 80;
				int bdy = fr[1]+(fr[3]-BUILD_PIC_H)/2;
				int bdx = fr[0]+(fr[2]-BUILD_PIC_W)/2;
				int[] gdr = apdat_.DrawBuildBackGradation2(g, bdx, bdy, BUILD_PIC_W, BUILD_PIC_H);

				// The amount is drawn at the centre of the 80x80 gradient box, using number style
				// 20 and alignment 34.
				apdat_.DrawNumMoneyImage(g, 20, string.Empty, value1_, string.Empty, gdr[0]+gdr[2]/2,gdr[1]+gdr[3]/2, 0,34);

				int cof = 30;
				if( frame_>=cof && frame_<cof+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame0 = frame_-cof;
					apdat_.resCom_.seb[60].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]+gdr[3]/2, apdat_.resCom_.img, frame0, -1);
				}
				if( frame_>=cof+8 ){
					int frame0 = frame_-(cof+8);
					// This branch always loops TYPE_HIKITSUGI above the box, starting eight frames
					// after the burst.
					frame0%=apdat_.resCom_.seb[TYPE_HIKITSUGI].GetMaxFrame();
					apdat_.resCom_.seb[TYPE_HIKITSUGI].DrawFrame(g, gdr[0]+gdr[2]/2,gdr[1]-10, apdat_.resCom_.img, frame0, -1);
				}
				
				int x0 = fr[1]+100;
				int cfr = (frame_-cof)%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				if( cfr<0 ){ cfr=0; }
				apdat_.DrawSebScale2(g, fr[0]+24,x0, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],cfr,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24,x0, apdat_.resCom_.seb[42],cfr,100, null,null,null);
				
				int textFrame = frame_-cof; 
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				string txt = LT("お金を手にいれました!!");
				TextLayout.Draw(g, txt,
					gr[0], gr[1],gr[2],gr[3],
					AppData.COLOR_BLACK,
					4,34
				);
				
				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				g.ClearClip();
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_TUUSAN_RAIJYOUSYASUU ){
				string title = LT("イベント");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 16, 5, 5, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				
				// From frame_ 10, a white banner widens from 1 pixel to the panel's inner width
				// over 20 frames. It is drawn with RM_STRETCH_COLOR_MUL 128,127 and then set back
				// to RM_NORMAL 255,0. The banner text is clipped to the same growing width, so it
				// appears from the centre outward.
				int x0 = 10;
				if( frame_>=x0 ){
					int frame0 = frame_-x0;
					g.SetRenderMode(Graphics.RM_STRETCH_COLOR_MUL,128,127);
					int n = Graph.Easing(1, fr[2]-2, 20, frame0, 80);
					g.SetColor(main.AppData.COLOR_WHITE);
					g.FillRect(fr[0]+(fr[2]-n)/2,fr[1]+1,n,15);
					g.SetRenderMode(Graphics.RM_NORMAL,255,0);
					
					// value1_ is converted to text by string concatenation before filling <0>, so
					// the count appears exactly as the integer's decimal form.
					string eventStr = StringUtil.Replace(LT("祝!!<0>人目"),""+value1_);
					g.SetColor(main.AppData.COLOR_BLACK);
					g.ClipRect(fr[0]+(fr[2]-n)/2,fr[1]+1,n,15, true);
					TextLayout.Draw(g, eventStr,
						fr[0]+1, fr[1]+1,fr[2]-2,15,
						main.AppData.COLOR_BLACK,
						0,34
					);
					g.PopClip();
				}

				// Crowd animation choice. While update_ is below 20, TYPE_BUILD_GROUP_LIST loops.
				// After that, TYPE_HUKUSOU_MENU plays once from its start, and when it ends the
				// first animation loops again on update_. With a 12-frame TYPE_HUKUSOU_MENU,
				// update_ 25 shows its frame 5 and update_ 40 goes back to the loop.
				int resBodyFrame0 = TYPE_BUILD_GROUP_LIST;
				int resBodyFrame1 = 0;
				int resBodyFrame2 = 0;
				if( update_<20 ){
					resBodyFrame1 = update_%apdat_.resBody_.seb[resBodyFrame0].GetMaxFrame();
				}else if( update_-20<apdat_.resBody_.seb[TYPE_HUKUSOU_MENU].GetMaxFrame() ){ 
					resBodyFrame0 = TYPE_HUKUSOU_MENU;
					resBodyFrame1 = (update_-20)%apdat_.resBody_.seb[resBodyFrame0].GetMaxFrame();
				}else{
					resBodyFrame1 = update_%apdat_.resBody_.seb[resBodyFrame0].GetMaxFrame();
				}

				// At most three humans from ary1_ are drawn, 20 pixels apart, starting 60 pixels
				// left of the panel's right edge. Only the first of them gets a bubble, and only
				// while update_ is below TYPE_SOUBI_KAIHATSU_CONFIRM.
				for( int xi=0; xi<ary1_.Size() && xi<3; xi++ ){
					game.Human human2 = (game.Human)ary1_.ElementAt(xi);
					int cx1 = fr[0]+fr[2]-60+xi*20;
					int cy1 = fr[1]+100-8;
					human2.Draw(g, cx1,cy1,resBodyFrame0,resBodyFrame1,resBodyFrame2,null);
					if( xi==0 && update_<TYPE_SOUBI_KAIHATSU_CONFIRM ){
						int cx = cx1;
						apdat_.DrawFukidashi(g, cx, cy1-TYPE_BUILD_INFO2,6);
					}
				}
				// Three characters starting at index DLGID_TICKET_PATROL are drawn on the left,
				// stepping 20 pixels further left each. They share one frame, which loops update_
				// over sprite TYPE_SHOP_MENU of resBodyAnimal_. apdat_.characters_ must therefore
				// reach index DLGID_TICKET_PATROL+2.
				for( int xi=0; xi<3; xi++ ){
					data.Character charaFace = apdat_.characters_[DLGID_TICKET_PATROL+xi];
					int facex = fr[0]+60-xi*20;
					int facey = fr[1]+100-8;
					int faceFrame1 = update_%(apdat_.resBodyAnimal_.seb[TYPE_SHOP_MENU].GetMaxFrame());
					charaFace.Draw(g,facex,facey,TYPE_SHOP_MENU,faceFrame1);
				}
				
				// human_ walks along its script using animation 1 and its own frame_. Once the
				// script is empty and frame_ is past 10, it switches to TYPE_INFO_MENU driven by
				// the form's frame_. With an empty script at frame_ 10 or earlier it holds frame
				// 0.
				float cy = fr[1]+100;
				float humanX = human_.x_;
				int bodyAnime = 1;
				int frame1 = human_.frame_%apdat_.resBody_.seb[bodyAnime].GetMaxFrame();
				if( human_.script_.Size()==0 && frame_>x0 ){
					bodyAnime = TYPE_INFO_MENU;
					frame1 = frame_%apdat_.resBody_.seb[bodyAnime].GetMaxFrame();
				}else if( human_.script_.Size()==0 ){
					frame1=0;
				}
				g.ClipRect(fr[0]+1,fr[1]+1, fr[2]-2,fr[3]-2,true);
				// (VIEW_W-240)/2 shifts a position given in a 240-wide layout to the centre of the
				// actual view. The bubble and burst below use the same shift so they stay over the
				// human.
				human_.DrawHuman(g, humanX+(VIEW_W-240)/2, cy, bodyAnime, frame1);
				g.PopClip();

				if( frame_>=x0 ){
					apdat_.DrawFukidashi(g, humanX+(VIEW_W-240)/2, cy-25+frame_/10%2,14);
				}
				if( frame_>=x0 && frame_<x0+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame2 = frame_-x0;
					apdat_.resCom_.seb[60].DrawFrame(g, humanX+(VIEW_W-240)/2, cy-18, apdat_.resCom_.img, frame2, -1);
				}

				// On page 1 the reveal restarts from frame2_, so the second message unrolls from
				// the top again after page_ changes. On page 0 it starts at frame_ 10.
				int textFrame = frame_ - x0; 
				if( page_==1 ){
					textFrame = frame2_;
				}
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				string txt = null;
				// On page 0, a value1_ of 1 gives the first-visitor message, which names
				// save_.strs[0]; any other count uses the milestone text. Page 1 fills <0> and <1>
				// from value1_ and human_'s name joined by a tab. Any other page_ leaves txt null.
				if( page_==0 ){
					if( value1_==1 ){
						txt = StringUtil.Replace(LT("<co=25,85,255><0></co>に\n初めてお客さんが\n来場しました!!"), apdat_.save_.strs[0]);
					}else{
						txt = StringUtil.Replace(LT("通算来場者数が\n<0>人を突破しました!!"), ""+value1_);
					}
				}else if( page_==1 ){
					txt = StringUtil.Replace(LT("<0>人目になった\n<1>\n記念にレベルアップ!!"), ""+value1_+"\t"+human_.GetName());
				}
				TextLayout.Draw(g, txt,
					gr[0], gr[1],gr[2],gr[3],
					AppData.COLOR_BLACK,
					4,34
				);
				
				g.ClearClip();

				// The corner marker appears 20 frames after the banner starts, which is earlier
				// than the 80 used by the other announcements.
				if( frame_>=x0+20 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				g.ClearClip();
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_MANZOKU_LEVEL_UP ){
				string title = LT("満足Lvアップ!!");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 16, 5, 5, 0);
				int spUi = eventIds_[0];
				int ew = resEvents_[spUi].seb[0].GetBoundingRect()[2];
				int eh = resEvents_[spUi].seb[0].GetBoundingRect()[3];
				int[] fr = new int[]{ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-ew)/2,ret[WNDRET_TOP]+TYPE_AISYOU_LIST,ew,eh};
				g.ClipRect(fr[0],fr[1],fr[2],fr[3],true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0],fr[1], resEvents_[spUi].img, 0, -1);
				g.PopClip();

				int r_w = ew;
				int msg_h = TYPE_BUILD_CONFIRM;
				int[] gr = apdat_.DrawBox2UVWH(g, fr[0],fr[1]+fr[3]+2,r_w, msg_h, 0);

				g.SetColor(main.AppData.COLOR_BLACK);
				
				int x0 = 30;

				int BUILD_PIC_W = 100;
				int BUILD_PIC_H = 80;
				// This picture is placed from the WNDRET_BOX_* entries and not from the event
				// panel. It is centred in the box and offset TYPE_BUILD_INFO2 below the box top.
				int bdy = ret[WNDRET_BOX_TOP]+TYPE_BUILD_INFO2;
				int bdx = ret[WNDRET_BOX_LEFT]+(ret[WNDRET_BOX_WIDTH]-BUILD_PIC_W)/2;
				int[] gdr = DrawChipModelPanel(g,bdx, bdy, BUILD_PIC_W, BUILD_PIC_H, -1, 0, false,true,false,false);
				g.ClipRect(gdr[0]+3,gdr[1]+3, gdr[2]-6,gdr[3]-6, true);
				
				// Characters in ary2_ fill a grid six to a row, 12 pixels apart. The bottom row
				// sits 66 pixels below gdr's top, each higher row 11 pixels up, and odd rows are
				// shifted 7 pixels right. The loop draws from the last index down, so lower
				// indices, which sit in lower rows, are painted on top.
				int line = (ary2_.Size()/6);
				int cw = 12;
				int ch = 11;
				for( int xi=ary2_.Size()-1; xi>=0; xi-- ){
					// When line exceeds 4, that is, 30 or more characters, the whole grid moves
					// one row down so the top rows stay inside the clip.
					int cy = gdr[1]+66+(line>4?ch:0)-xi/6*ch;
					int cx = gdr[0]+TYPE_SHOP_MENU+(xi%6)*cw+(xi/6%2)*7;
					// With fewer than six characters, the x start becomes gdr[2]/(count+1). For
					// three characters in a 100-wide panel that is 25 pixels in, followed by
					// 12-pixel steps.
					if( ary2_.Size()<6 ){
						cx = gdr[0]+gdr[2]/ (ary2_.Size()+1)+(xi%6)*cw+(xi/6%2)*7;
					}
					data.Character c1 = (data.Character)ary2_.ElementAt(xi);
					int frame0 = 9;
					int frame1 = 0;
					int frame2 = -1;
					// Characters with state_ 1 switch to TYPE_INFO_MENU four frames after the
					// reveal starts. All other characters keep animation 9 and are tinted through
					// PushBlendMode. Each push is popped right after the draw, so the tint never
					// leaks to the next character.
					if( c1.state_==1 && frame_>=x0+4 ){
						frame0 = TYPE_INFO_MENU;
						frame1 = frame_-(x0+4);
						frame2 = 0;
					}
					frame1%=apdat_.resBody_.seb[frame0].GetMaxFrame();
					if( c1.state_!=1 ){
						g.PushBlendMode(1,130,148,154,255);
					}
					c1.Draw(g, cx,cy, frame0,frame1,frame2);
					if( c1.state_!=1 ){
						g.PopBlendMode();
					}
				}
				g.PopClip();
				
				// Until frame_ 34 the number shows level_ minus one, so the increase appears four
				// frames after the burst at 30. For frames 30 to 33, frame11 moves the digits down
				// 1 pixel as a small jolt.
				data.CharaCategoryData cData0 = chara_.GetCharaCategory();
				int frame00 = cData0.level_;
				int frame11 = 0;
				if( frame_<x0+4 ){
					frame00--;
				}
				if( frame_>=x0 && frame_<x0+4 ){
					frame11=1;
				}
				int dx1 = gdr[0]+gdr[2]/2;
				int dy0 = gdr[1];
				apdat_.resCom_.seb[190].DrawFrame(g, dx1-26,dy0-TYPE_RESIDENT_LIST+1, apdat_.resCom_.img, 0,-1);
				apdat_.resCom_.seb[131].DrawFrame(g, dx1-26+TYPE_AISYOU_DETAIL_LIST,dy0-TYPE_RESIDENT_LIST+4, apdat_.resCom_.img, 0,-1);
				// The number's x is built from the two sprites to its left. isSC() adds 2 pixels,
				// and the hatake level-up screen applies a similar per-language correction.
				apdat_.DrawNumImage(g, 7, string.Empty, frame00, string.Empty, dx1-26+TYPE_AISYOU_DETAIL_LIST+TYPE_BUILD_INFO+(apdat_.isSC()?2:0),dy0-TYPE_RESIDENT_LIST+3+frame11, 0, 1);
				if( frame_>=x0 && frame_<x0+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame22 = frame_-x0;
					apdat_.resCom_.seb[60].DrawFrame(g, dx1,dy0-7, apdat_.resCom_.img, frame22, -1);
				}

				// Before frame_ 30 the four side sprites use ids 107, 96, TAIKAI_LIST_STEP_X and
				// TAIKAI_LIST_W. From frame_ 30 they switch to 139, 58, 140 and 137. All four
				// share one frame, which wraps on the liney sprite's length and is clamped at 0
				// before cof.
				int liney = 107;
				int linex = 96;
				int linexx = TAIKAI_LIST_STEP_X;
				int lineww = TAIKAI_LIST_W;
				if( frame_>=x0 ){
					liney = 139;
					linex = 58;
					linexx = 140;
					lineww = 137;
				}
				int yy1 = fr[1]+100;
				int frameee = (frame_-x0)%apdat_.resCom_.seb[liney].GetMaxFrame();
				if( frameee<0 ){ frameee=0; }
				apdat_.DrawSebScale2(g, fr[0]+24,yy1, apdat_.resCom_.seb[linexx],frameee,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+24+20,yy1, apdat_.resCom_.seb[lineww],frameee,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24-20,yy1, apdat_.resCom_.seb[linex],frameee,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24,yy1, apdat_.resCom_.seb[liney],frameee,100, null,null,null);
				
				int textFrame = frame_-x0; 
				if( textFrame<0 ){ textFrame=0; }
				int clpy = Graph.Easing(0, gr[3], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(gr[0],gr[1], gr[2],clpy);
				
				// txt carries a colour tag, while txt0 is the same text without it. The width is
				// measured on txt0 so that the gender icon plus text can be centred; the icon is
				// placed at the left margin and the text 16 pixels to its right.
				data.CharaCategoryData cData = chara_.GetCharaCategory();
				string txt = bririlin.unity.util.StringUtil.Replace(LT("<co=25,85,255><0></co>のお客さんたち"), cData.name_);
				string txt0 = bririlin.unity.util.StringUtil.Replace(LT("<0>のお客さんたち"), cData.name_);
				int sw = g.StringWidth(txt0);
				apdat_.resCom_.seb[199].DrawFrame(g,gr[0]+(gr[2]-sw-16)/2,gr[1]+16, apdat_.resCom_.img, cData.gender_,-1);
				TextLayout.Draw(g, txt,
					gr[0]+(gr[2]-sw-16)/2+16, gr[1]+16+2,
					AppData.COLOR_BLACK,
					bririlin.unity.ui.Graphics.LEFT
				);
				txt = LT("の満足Lvがアップしました!!");
				g.SetColor(main.AppData.COLOR_BLACK);
				// The second sentence is drawn centred on the box 36 pixels below its top. It is
				// still inside the reveal clip, so it appears only once the clip height reaches
				// it.
				g.DrawString(txt, gr[0]+gr[2]/2,gr[1]+36, Graphics.HCENTER);
				
				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8,gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}

				g.ClearClip();
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==58 ){
				string title = LT("ﾊﾟﾜｰｱｯﾌﾟしたい項目を選択して下さい");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 16, 5, 5, 0);
				int w = 216;
				int INTERVAL_H = 34;
				int h1 = INTERVAL_H+1;
				data.CharaCategoryData cData = chara_.GetCharaCategory();
				for( int xi=0; xi<data.CharaCategoryData.CUSTOMER_PARAM_NAME.Length; xi++ ){
					// Rows are 216 wide and 34 high, stepping 35 so that adjacent frames leave a
					// 1-pixel gap. Row 2, for example, starts 70 pixels below the first.
					int bx = ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-w)/2;
					int by = ret[WNDRET_TOP]+TYPE_NOTES+h1*xi;
					int[] dr = AppData.FillRect3(g,bx,by,w,INTERVAL_H,
						Graphics.GetColorOfRGB(198,115,6),Graphics.GetColorOfRGB(130,86,TYPE_NEW_HATAKE),Graphics.GetColorOfRGB(236,193,115));
					g.SetColor(207,136,TYPE_EVENT_ZENGAMEN);
					g.FillRect(dr[0]+2,dr[1]+TYPE_BUILD_GROUP_LIST,dr[2]-4,14);
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString(data.CharaCategoryData.CUSTOMER_PARAM_NAME[xi],dr[0]+6,dr[1]+4);
					g.DrawString(data.CharaCategoryData.CUSTOMER_PARAM_EXPLAIN[xi],dr[0]+6,dr[1]+20);
					
					// The category's current value for this parameter selects the frame of sprite
					// 124 drawn at the right of the row, so values beyond that sprite's frames are
					// not handled here.
					int frame0 = cData.GetCustomerParam(xi);
					apdat_.resCom_.seb[124].DrawFrame(g, dr[0]+115,dr[1]+3, apdat_.resCom_.img, frame0,-1);
					
					// Each row registers touch entry 32 with the value 131072|xi over the full
					// rectangle that FillRect3 reports. The low bits carry the row index to the
					// touch handler.
					surface.GameView.AddTouch(g,32,dr[0],dr[1],dr[2],dr[3],131072|xi,TouchOption.Create(16).Margin(0,0,0,0));
				}
			}else if( type_==TYPE_HATAKE_LEVEL_UP ){
				int spUi = eventIds_[0];
				int wg = 210;
				// vdy centres a 210-pixel block vertically in the game height less the current y
				// origin. All later y positions are offsets from vdy+30.
				int vdy = (view_.GetGameHeight()-g.GetOriginY()-wg)/2;
				
				// Everything in the branch is clipped to a width that eases from 2 to VIEW_W over
				// 10 frames, centred on the view, so the screen opens out from a vertical slit.
				// This clip is popped only at the end of the branch.
				int w0 = Graph.Easing(2, VIEW_W, 10, frame_, 80);
				g.ClipRect((VIEW_W-w0)/2, 0, w0, VIEW_H,true);
				
				int frame0 = GetAnimationFrame(frame_,10,1);
				// frame1 loops over frames 10 to 59 of event sprite 2, so its first ten frames are
				// never used in this loop.
				int frame1 = 10 + frame0%(50);
				resEvents_[spUi].seb[2].DrawFrame(g, (VIEW_W-154)/2, vdy+30, resEvents_[spUi].img, frame1, -1);
				g.SetColor(3,TYPE_BUILD_GROUP_BUILDING_LIST,255);
				g.FillRect(0,vdy+30, VIEW_W, 2);
				AppData.DrawGradation(g, 0,vdy+30+2, VIEW_W, 64, Graphics.GetColorOfRGB(3,120,255),Graphics.GetColorOfRGB(153,207,251));
				g.SetColor(3,TYPE_BUILD_GROUP_BUILDING_LIST,255);
				g.FillRect(0,vdy+30+2+64, VIEW_W, 2);
				// A second clip confines the field sprite to the 64-pixel gradient band. It is
				// popped right after the draw, leaving the outer slit clip in place.
				g.ClipRect((VIEW_W-w0)/2,vdy+30+2, w0,64, true);
				hatakedata_.Draw(g, VIEW_W/2-24,vdy+30+2+64-TYPE_AISYOU_DETAIL_LIST-2);
				g.PopClip();
				
				// From stage 2 the level shown changes from level_-1 to level_. While the stage 2
				// frame is between 1 and 4, the number is drawn 1 pixel higher, and sprite 60
				// plays once from that point.
				int frame2 = GetAnimationFrame(frame_,10,2);
				int ramex=0;
				int levelx = hatakedata_.level_-1;
				if( frame2>0 ){
					levelx = hatakedata_.level_;
				}
				if( frame2>0 && frame2<5 ){
					ramex = -1;
				}
				int nx1 = apdat_.DrawNumImage(g, 7, string.Empty, levelx, string.Empty, VIEW_W/2,vdy+30+4+ramex, 0, 1);
				int corx = 1;
				if( apdat_.isSC() ){
					corx++;
				}
				apdat_.resCom_.seb[131].DrawFrame(g, nx1-corx,vdy+30+5, apdat_.resCom_.img, 2,-1);
				if( frame2>0 && frame2<apdat_.resCom_.seb[60].GetMaxFrame() ){
					apdat_.resCom_.seb[60].DrawFrame(g, VIEW_W/2,vdy+30+12, apdat_.resCom_.img, frame2, -1);
				}

				int[] gr = apdat_.DrawBox2UVWH(g, (VIEW_W-238)/2, vdy+30+2+64+2+2, 238, TAIKAI_LIST_STEP_X, 0);
				g.SetColor(main.AppData.COLOR_BLACK);
				
				int valueBefor;
				int valueCurr;
				int param_ = 0;
				// The increases appear one after another. The check valueFrame-10*plusAnime>0 lets
				// a parameter show its new value only after 10 more stage frames for each earlier
				// parameter that actually changed. For example, at valueFrame 5, parameter 0
				// changes and plusAnime becomes 1, so parameter 1's check (5-10) fails and it
				// keeps its old value.
				int valueFrame = GetAnimationFrame(frame_,10,3);
				int valueCurrent = 0;
				int plusAnime = 0;
				
				apdat_.resCom_.seb[166].DrawFrame(g, gr[0]+5+TYPE_BUILD_INFO,gr[1]+8, apdat_.resCom_.img, 0, -1);
				g.DrawString(data.HatakeData.PARAM_NAME[0],gr[0]+5+TYPE_BUILD_INFO+TYPE_SHOP_MENU,gr[1]+8+2);
				// valueBefor and valueCurr both start at the previous level's value, so param_ is
				// 0 until this parameter's turn comes. A parameter that does not change never
				// increases plusAnime and never shows a +number.
				valueBefor = hatakedata_.GetParam(0,hatakedata_.level_-1);
				valueCurr = hatakedata_.GetParam(0,hatakedata_.level_-1);
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = hatakedata_.GetParam(0,hatakedata_.level_);
					if( valueCurr != hatakedata_.GetParam(0,hatakedata_.level_-1) ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					// The vertical offset comes from AppData.QuadraticFunction, using the frames
					// elapsed since this parameter's turn capped at 4. The +number therefore
					// settles into a fixed position after four frames.
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, string.Empty, gr[0]+5+TYPE_CLEARPOINT-12, gr[1]+8+4+valueCurrent, 0,2);
				}
				
				// The same sequence is repeated for parameters 1 to 4 in a two-column layout. The
				// order of these blocks sets the order of the pops, because plusAnime carries over
				// from one block to the next.
				apdat_.resCom_.seb[166].DrawFrame(g, gr[0]+122+TYPE_BUILD_INFO,gr[1]+8, apdat_.resCom_.img, 1, -1);
				g.DrawString(data.HatakeData.PARAM_NAME[1],gr[0]+122+TYPE_BUILD_INFO+TYPE_SHOP_MENU,gr[1]+8+2);
				valueBefor = hatakedata_.GetParam(1,hatakedata_.level_-1);
				valueCurr = hatakedata_.GetParam(1,hatakedata_.level_-1);
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = hatakedata_.GetParam(1,hatakedata_.level_);
					if( valueCurr != hatakedata_.GetParam(1,hatakedata_.level_-1) ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, string.Empty, gr[0]+122+TYPE_CLEARPOINT-12, gr[1]+8+4+valueCurrent, 0,2);
				}
				
				apdat_.resCom_.seb[166].DrawFrame(g, gr[0]+5+TYPE_BUILD_INFO,gr[1]+20+8, apdat_.resCom_.img, 2, -1);
				g.DrawString(data.HatakeData.PARAM_NAME[2],gr[0]+5+TYPE_BUILD_INFO+TYPE_SHOP_MENU,gr[1]+20+8+2);
				valueBefor = hatakedata_.GetParam(2,hatakedata_.level_-1);
				valueCurr = hatakedata_.GetParam(2,hatakedata_.level_-1);
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = hatakedata_.GetParam(2,hatakedata_.level_);
					if( valueCurr != hatakedata_.GetParam(2,hatakedata_.level_-1) ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, string.Empty, gr[0]+5+TYPE_CLEARPOINT-12, gr[1]+20+8+4+valueCurrent, 0,2);
				}
				
				apdat_.resCom_.seb[166].DrawFrame(g, gr[0]+122+TYPE_BUILD_INFO,gr[1]+20+8, apdat_.resCom_.img, 3, -1);
				g.DrawString(data.HatakeData.PARAM_NAME[3],gr[0]+122+TYPE_BUILD_INFO+TYPE_SHOP_MENU,gr[1]+20+8+2);
				valueBefor = hatakedata_.GetParam(3,hatakedata_.level_-1);
				valueCurr = hatakedata_.GetParam(3,hatakedata_.level_-1);
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = hatakedata_.GetParam(3,hatakedata_.level_);
					if( valueCurr != hatakedata_.GetParam(3,hatakedata_.level_-1) ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, string.Empty, gr[0]+122+TYPE_CLEARPOINT-12, gr[1]+20+8+4+valueCurrent, 0,2);
				}
				
				apdat_.resCom_.seb[166].DrawFrame(g, gr[0]+37,gr[1]+TYPE_SOUBI_KAIHATSU_CONFIRM+8, apdat_.resCom_.img, 4, -1);
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(data.HatakeData.PARAM_NAME[4],gr[0]+37+TYPE_SHOP_MENU,gr[1]+TYPE_SOUBI_KAIHATSU_CONFIRM+8+2);
				valueBefor = hatakedata_.GetParam(4,hatakedata_.level_-1);
				valueCurr = hatakedata_.GetParam(4,hatakedata_.level_-1);
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = hatakedata_.GetParam(4,hatakedata_.level_);
					if( valueCurr != hatakedata_.GetParam(4,hatakedata_.level_-1) ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					// Parameter 4 is drawn with DrawNumMoneyImage and a different x anchor, while
					// parameters 0 to 3 use DrawNumImage.
					apdat_.DrawNumMoneyImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, string.Empty, gr[0]+37+SOUBI_LIST3_W-30, gr[1]+TYPE_SOUBI_KAIHATSU_CONFIRM+8+4+valueCurrent, 0,2);
				}

				apdat_.resCom_.seb[177].DrawFrame(g, gr[0]+37-4,gr[1]+60+6, apdat_.resCom_.img, hatakedata_.category_,-1);
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(LT("最大数"),gr[0]+37+TYPE_SHOP_MENU,gr[1]+60+8+2);
				// The stock limit row treats the value as having risen by exactly 5. Before this
				// row's turn, both values are the limit minus 5. After it, valueCurr is the full
				// limit, so param_ is 5 and "+5" is shown with the NUM_KO suffix.
				valueBefor = apdat_.GetZaikoLimit(hatakedata_.type_)-5;
				valueCurr = apdat_.GetZaikoLimit(hatakedata_.type_)-5;
				
				if( valueFrame-10*plusAnime>0 ){
					valueCurr = apdat_.GetZaikoLimit(hatakedata_.type_);
					if( valueCurr != apdat_.GetZaikoLimit(hatakedata_.type_)-1 ){
						plusAnime++;
					}
				}
				param_ = valueCurr-valueBefor;
				valueCurrent = 0;
				if( param_>0 ){
					int functionValue = (int)AppData.QuadraticFunction(1,AppData.ClampMax(valueFrame-10*(plusAnime-1),4),2,-4);
					valueCurrent = functionValue;
				}
				if( param_>0 ){
					apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, param_, AppData.NUM_KO, gr[0]+37+SOUBI_LIST3_W-30, gr[1]+60+8+4, 0,2);
				}

				string txt = bririlin.unity.util.StringUtil.Replace(LT("<co=3,79,255><0></co>のレベルが上がりました!!"), hatakedata_.name_);
				TextLayout.Draw(g, txt,
					gr[0]+1, gr[1]+80+8+2,gr[2]-2,12,
					main.AppData.COLOR_BLACK,
					0,2+64
				);
				
				// The corner marker waits until frame_ 100 because this screen's staged pops run
				// longer than the 80 frames used in the other announcements.
				if( frame_>=100 ){
					apdat_.resCom_.seb[8].Draw(g, gr[0]+gr[2]-8, gr[1]+gr[3]-5, apdat_.resCom_.img, -1);
				}
				// Pops the slit clip pushed at the start of the branch. Without it, the clip would
				// stay on the stack after the window is drawn.
				g.PopClip();
				
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_JOB_RANKUP ){
				int spUi = eventIds_[0];
				int wg = 240;
				int hg = 131;
				int vdy = (view_.GetGameHeight()-g.GetOriginY()-hg)/2;
				int[] fr = AppData.FillRect(g, (VIEW_W-wg)/2,vdy, wg, hg, Graphics.GetColorOfRGB(85, 80, 154));
				g.ClipRect(fr[0]+1,fr[1]+1, fr[2]-2,fr[3]-2, true);
				resEvents_[spUi].seb[0].DrawFrame(g, fr[0]+1,fr[1]+fr[3]-1, resEvents_[spUi].img, 0, -1);
				g.PopClip();
				int x0 = 20;
				// The title sprite's height eases from 0 to 64 starting at frame_ 10. It is kept
				// centred in a 64-pixel band by (64-h0)/2, so it appears to unfold vertically.
				int h0 = Graph.Easing(0, 64, 10, frame_-10, 80);
				apdat_.DrawSebScale(g, fr[0]+fr[2]/2,fr[1]+(64-h0)/2, resEvents_[spUi].seb[1], 0,-1,h0);
				int[] dz = AppData.DrawGradationBox(g, fr[0]+(fr[2]-100)/2, fr[1]+TYPE_BUILD_INFO2, 100, 32, Graphics.GetColorOfRGB(3,TYPE_BUILD_GROUP_BUILDING_LIST,255), Graphics.GetColorOfRGB(3,120,255), Graphics.GetColorOfRGB(SOUBI_LIST3_W,205,251), 0);
				AppData.DrawStringShadow(g, human_.GetJobData().name_,dz[0]+dz[2]/2,dz[1]+3, AppData.COLOR_WHITE, AppData.COLOR_BLACK,Graphics.HCENTER);
				// The rank sprite frame is 8 plus the rank. From frame_ 20 it shows jobRank_+1,
				// and it is raised 1 pixel for the first 4 frames of the change.
				int frame3 = human_.jobRank_;
				int anix = 0;
				if( frame_>=x0 ){
					frame3 = human_.jobRank_+1;
				}
				if( frame_>=x0 && frame_<x0+4 ){
					anix=-1;
				}
				apdat_.resCom_.seb[30].DrawFrame(g, dz[0]+dz[2]/2, dz[1]+TYPE_SHOP_MENU+anix, apdat_.resCom_.img, 8+frame3,-1);
				
				// Before frame_ 20 the human uses animation 9 with -1 as the last argument. From
				// frame_ 20 it uses TYPE_INFO_MENU with 0. In both cases the frame loops frame_
				// over the chosen animation's length.
				int frame0 = 9;
				int frame1 = -1;
				int frame2 = 0;
				int cx = fr[0]+fr[2]/2;
				int cy = fr[1]+105;
				if( frame_>=x0 ){
					frame0 = TYPE_INFO_MENU;
					frame1 = 0;
				}
				frame2 = frame_%apdat_.resBody_.seb[frame0].GetMaxFrame();
				human_.Draw(g, cx, cy, frame0, frame2, frame1, null);
				apdat_.DrawFukidashi(g, cx, cy-TYPE_BUILD_INFO2, 14);
				if( frame_>=x0 && frame_<x0+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int effectFrame = frame_-x0;
					apdat_.resCom_.seb[60].DrawFrame(g, dz[0]+dz[2]/2,dz[1]+dz[3]/2, apdat_.resCom_.img, effectFrame, -1);
				}

				// The side sprite ids switch at frame_ 20 from 96 and TAIKAI_LIST_W to 58 and 137.
				// Their shared frame wraps on liney's length and is clamped at 0 before the
				// switch.
				int liney = 96;
				int linex = TAIKAI_LIST_W;
				if( frame_>=x0 ){
					liney = 58;
					linex = 137;
				}
				int yy1 = fr[1]+107;
				int lineFrame = (frame_-x0)%apdat_.resCom_.seb[liney].GetMaxFrame();
				if( lineFrame<0 ){ lineFrame=0; }
				apdat_.DrawSebScale2(g, fr[0]+24,yy1, apdat_.resCom_.seb[linex],lineFrame,100, null,null,null);
				apdat_.DrawSebScale2(g, fr[0]+fr[2]-24,yy1, apdat_.resCom_.seb[liney],lineFrame,100, null,null,null);

				// A translucent white bar covers the bottom 20 pixels of the box. The render mode
				// is set back to RM_NORMAL straight after the fill, so the text is drawn opaque.
				g.SetRenderMode(Graphics.RM_STRETCH_COLOR_MUL,128,127);
				int[] nz = AppData.FillRect(g, fr[0]+1,fr[1]+fr[3]-20, fr[2]-2, 19, main.AppData.COLOR_WHITE);
				g.SetRenderMode(Graphics.RM_NORMAL,255,0);
				string txt = bririlin.unity.util.StringUtil.Replace(LT("<co=3,79,255><0></co>の職業ランクUP!!"), human_.GetName());
				// The text is uncovered left to right, with clpx easing from 0 to the bar width
				// starting at frame_ 20. On page 1, clpy moves the text up by as much as the bar
				// height as frame2_ grows, making room for the parameter row. When frame2_ is 0,
				// clpy is forced to 0.
				int clpx = Graph.Easing(0,nz[2],TYPE_SOUBI_KAIHATSU_CONFIRM,frame_-x0,0);
				int clpy = -Graph.Easing(0,nz[3],20,frame2_,0);
				if( frame2_==0 ){
					clpy = 0;
				}
				g.ClipRect(nz[0],nz[1],clpx,nz[3],true);
				
				TextLayout.Draw(g, txt,
					nz[0],nz[1]+clpy,nz[2],nz[3], AppData.COLOR_BLACK, 0, 34
				);
				
				// On page 1, three entries each showing +3 are drawn side by side,
				// TYPE_BUILD_GROUP_HATAKE_LIST apart and centred on the view. The English layout
				// adds 4 pixels to the third number. The text clip is still active while they are
				// drawn, so both branches pop it.
				if( page_==1 ){
					int sw = TYPE_BUILD_GROUP_HATAKE_LIST;
					int bw = nz[1]+nz[3]+2+clpy;
					for( int wi=0; wi<3; wi++ ){
						int bx = (VIEW_W-sw*3)/2+wi*sw;
						apdat_.resCom_.seb[164].DrawFrame(g, bx, bw, apdat_.resCom_.img,wi, -1);
						g.DrawString(LF("9,,+2"), data.Character.PARAM_NAME[wi],bx+TYPE_SHOP_MENU,bw+2);
						int exxx = 0;
						if( Language.English() && wi==2 ){
							exxx+=4;
						}
						apdat_.DrawNumImage(g,TYPE_ITEM_SHOP, AppData.NUM_PLUS, 3, string.Empty, bx+TYPE_TUUSAN_RAIJYOUSYASUU+exxx, bw+2+1, 0,1);
					}
					g.PopClip();
					apdat_.resCom_.seb[102].DrawFrame(g, nz[0]+1,bw-11, apdat_.resCom_.img,0, -1);
				}else{
					g.PopClip();
				}

				// The corner marker appears TYPE_SOUBI_KAIHATSU_CONFIRM frames after the rank
				// change, at the bar's bottom-right corner.
				if( frame_>=x0+TYPE_SOUBI_KAIHATSU_CONFIRM ){
					apdat_.resCom_.seb[8].Draw(g, nz[0]+nz[2]-4, nz[1]+nz[3]-5, apdat_.resCom_.img, -1);
				}

				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==51 ){
				string title = LT("全体情報");
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, title, 0, 0, 0, 0, page_, 3);
				int spUi = eventIds_[0];

				g.SetColor(main.AppData.COLOR_BLUE);
				g.DrawString(apdat_.save_.strs[0],ret[WNDRET_LEFT]+ret[WNDRET_WIDTH]/2,ret[WNDRET_TOP]+24, Graphics.HCENTER);

				int msg_y = ret[WNDRET_TOP]+TYPE_AISYOU_LIST+TYPE_SHOP_MENU;

				// Page 0 has a sales chart and a table with a label column and two value columns,
				// this month and this year. Row 0 holds the column headers, and its label cell is
				// left empty.
				if( page_==0 ){
					int r_w = 184;
					int r_x = ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-r_w)/2;
					resEvents_[spUi].seb[0].DrawFrame(g, r_x+1,msg_y, resEvents_[spUi].img, 0, -1);
					DrawMonthlySales(g,r_x+1,msg_y,apdat_.save_.ints[1],1,int.MaxValue);

					string[] lt = new string[]{string.Empty, LT("売上"),LT("来場者数"),LT("満足")};
					for( int yi=0; yi<4; yi++ ){
						int yi1 = ret[WNDRET_LEFT]+6;
						// Rows step 16 pixels while cells are 17 high, so adjacent cells share a
						// 1-pixel border. The same spacing is used in the value columns below.
						int yi2 = msg_y+69+16*yi;
						int[] cm = main.AppData.FillRect2(g,yi1,yi2,67,17,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
						if( yi!=0 ){
							TextLayout.Draw(g, lt[yi],
								cm[0]+1, cm[1]+1,cm[2]-2,cm[3]-2,
								AppData.COLOR_WHITE,
								0,34
							);
						}
					}

					string[] lt1 = new string[]{LT("今月"),LT("今年")};

					for( int yi=0; yi<4; yi++ ){
						for( int yi1=0; yi1<2; yi1++ ){
							// Each value column starts 1 pixel left of the 67-wide label column's
							// right edge, so the borders overlap. The second column is
							// TYPE_CHARA_CATEGORY_LIST further right.
							int x1 = ret[WNDRET_LEFT]+6+67-1+yi1*TYPE_CHARA_CATEGORY_LIST;
							int y1 = msg_y+69+16*yi;
							int[] cm;
							if( yi==0 ){
								cm = main.AppData.FillRect2(g,x1,y1,82,17,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
							}else{
								cm = main.AppData.FillRect2(g,x1,y1,82,17,Graphics.GetColorOfRGB(241,213,177),AppData.COLOR_WHITE);
							}
							if( yi==0 ){
								TextLayout.Draw(g, lt1[yi1],
									cm[0]+1, cm[1]+1,cm[2]-2,cm[3]-2,
									AppData.COLOR_WHITE,
									0,34
								);
							}
							// Rows 1 to 3 show sales, customers and satisfaction, with yi1
							// choosing between the month and year getters. Sales are drawn with
							// the money style, and the other two rows use DrawNumConnmaImage.
							if( yi==1 ){
								long sales;
								if( yi1==0 ){
									sales = apdat_.GetMonthSales();
								}else{
									sales = apdat_.GetYearSales();
								}
								apdat_.DrawNumMoneyImage(g,20, string.Empty, sales, string.Empty, cm[0]+cm[2]/2, cm[1]+cm[3]/2+1, 0,34);
							}else if( yi==2 ){
								long customerNum;
								if( yi1==0 ){
									customerNum = apdat_.GetMonthCustomerNum();
								}else{
									customerNum = apdat_.GetYearCustomerNum();
								}
								apdat_.DrawNumConnmaImage(g,TYPE_ITEM_SHOP, string.Empty, customerNum, AppData.NUM_NIN, cm[0]+cm[2]/2, cm[1]+cm[3]/2+1, 0,34);
							}else if( yi==3 ){
								long manzokuNum;
								if( yi1==0 ){
									manzokuNum = apdat_.GetMonthManzokuNum();
								}else{
									manzokuNum = apdat_.GetYearManzokuNum();
								}
								apdat_.DrawNumConnmaImage(g,TYPE_ITEM_SHOP, string.Empty, manzokuNum, string.Empty, cm[0]+cm[2]/2, cm[1]+cm[3]/2+1, 0,34);
							}
						}
					}
					
					// Two summary lines each have a 180-pixel rule drawn 11 pixels below their
					// label: total visitors and monthly upkeep. The second line is
					// TYPE_RESIDENT_LIST lower than the first.
					g.SetColor(193,147,98);
					g.FillRect((VIEW_W-180)/2, msg_y+TYPE_SHOP_MENU+70+51+11, 180,1);
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawString(LT("累計来場者数"),ret[WNDRET_LEFT]+80,msg_y+TYPE_SHOP_MENU+70+51, Graphics.HCENTER);
					apdat_.DrawNumConnmaImage(g, TYPE_ITEM_SHOP, string.Empty, apdat_.GetTotalCustomerNum(), AppData.NUM_NIN, ret[WNDRET_LEFT]+160,msg_y+TYPE_SHOP_MENU+70+51+1, 0,2);

					g.SetColor(193,147,98);
					g.FillRect((VIEW_W-180)/2, msg_y+TYPE_SHOP_MENU+70+51+TYPE_RESIDENT_LIST+11, 180,1);
					g.SetColor(AppData.COLOR_RED);
					g.DrawString(LT("維持費/月"),ret[WNDRET_LEFT]+80,msg_y+TYPE_SHOP_MENU+70+51+TYPE_RESIDENT_LIST, Graphics.HCENTER);
					apdat_.DrawNumMoneyImage(g, TYPE_AISYOU_LIST, string.Empty, apdat_.GetIzihi(), string.Empty, ret[WNDRET_LEFT]+160,msg_y+TYPE_SHOP_MENU+70+51+TYPE_RESIDENT_LIST+1, 0,2);
				}else if( page_==1 ){
					game.Map map = apdat_.scene_.GetTownMap();
					int[] gr = apdat_.DrawBox2UVWH(g, (VIEW_W-210)/2, msg_y, 210, 102, 0);
					int[] ds = main.AppData.FillRect(g,gr[0]+2,gr[1]+2,gr[2]-4,16,Graphics.GetColorOfRGB(233,134,95));
					TextLayout.Draw(g, LT("育てるモノの全体情報"),
						ds[0], ds[1],ds[2],ds[3],
						AppData.COLOR_WHITE,
						0,34
					);

					int bw = TYPE_NEW_HATAKE;

					// One icon and count per entry of HatakeData.TYPE_LIST2, each column bw wide.
					// Index 0 reads GetHatakeTypeNum(0), index 1 reads type 1, index 2 reads type
					// 3, and any later index reads GetAnimalNum with the NUM_HIKI suffix.
					for( int xi=0; xi<HatakeData.TYPE_LIST2.Length; xi++ ){
						int xx = gr[0]+8+xi*bw;
						int yy = gr[1]+TYPE_AISYOU_LIST;
						int hatakeType = xi;
						if( hatakeType==0 ){
							apdat_.resCom_.seb[24].DrawFrame(g, xx, yy, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(0), AppData.NUM_KO, xx+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, yy+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else if( hatakeType==1 ){
							apdat_.resCom_.seb[24].DrawFrame(g, xx, yy, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(1), AppData.NUM_KO, xx+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, yy+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else if( hatakeType==2 ){
							apdat_.resCom_.seb[24].DrawFrame(g, xx, yy, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(3), AppData.NUM_KO, xx+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, yy+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else{
							apdat_.resCom_.seb[24].DrawFrame(g, xx, yy, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetAnimalNum(), AppData.NUM_HIKI, xx+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, yy+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}
					}

					// A 2x2 grid of the four raised-item parameters. paramType = xi + yi*2 gives 0
					// and 1 on the first row and 2 and 3 on the second, and it indexes both the
					// icon frame and PARAM_NAME.
					for( int yi=0; yi<2; yi++ ){
						for( int xi=0; xi<2; xi++ ){
							int xx = gr[0]+6+xi*ZISSEKI_SHOP_LIST_STEP_X;
							int yy = gr[1]+TYPE_SOUBI_KAIHATSU_CONFIRM+yi*TYPE_GET_ITEM+20;
							int paramType = xi+yi*2;
							apdat_.resCom_.seb[166].DrawFrame(g, xx,yy, apdat_.resCom_.img, paramType,-1);
							g.SetColor(main.AppData.COLOR_BLACK);
							g.DrawString(HatakeData.PARAM_NAME[paramType],xx+TYPE_BUILD_GROUP_LIST+1,yy+2);
							apdat_.DrawNumImage(g, 6, string.Empty, apdat_.GetTotalHatakeParam(paramType), string.Empty, xx+TYPE_TAIKAI_LIST,yy+3, 0,2);
						}
					}
					
					gr = apdat_.DrawBox2UVWH(g, (VIEW_W-210)/2, gr[1]+gr[3]+4, 210, 60, 0);
					ds = main.AppData.FillRect(g,gr[0]+2,gr[1]+2,gr[2]-4,16,Graphics.GetColorOfRGB(233,134,95));
					TextLayout.Draw(g, LT("施設の全体情報"),
						ds[0], ds[1],ds[2],ds[3],
						AppData.COLOR_WHITE,
						0,34
					);

					bw = 98;

					int x0 = gr[0]+6;
					int y0 = gr[1]+5+16;
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString(LT("施設の数"),x0+bw*0+8,y0);
					apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetBuildingNum(), AppData.NUM_KO, x0+bw*0+TYPE_BUILD_GROUP_LIST+64,y0+1, 0,2);

					g.DrawString(LT("スタッフ"),x0+bw*1+8,y0);
					apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetResidentNum(), AppData.NUM_NIN, x0+bw*1+TYPE_BUILD_GROUP_LIST+64,y0+1, 0,2);

					// Only facility parameters 2 and 3 are listed, next to each other, using the
					// facility icon sprite 165 and ChipModel.PARAM_NAME.
					for( int xi=0; xi<2; xi++ ){
						int xx = gr[0]+6+xi*ZISSEKI_SHOP_LIST_STEP_X;
						int yy = gr[1]+TYPE_SOUBI_HENKOU;
						int paramType = 2+xi;
						apdat_.resCom_.seb[165].DrawFrame(g, xx,yy, apdat_.resCom_.img, paramType,-1);
						g.SetColor(main.AppData.COLOR_BLACK);
						g.DrawString(data.ChipModel.PARAM_NAME[paramType],xx+TYPE_BUILD_GROUP_LIST+1,yy+2);
						apdat_.DrawNumImage(g, 6, string.Empty, apdat_.GetTotalBuildingParam(paramType), string.Empty, xx+TYPE_TAIKAI_LIST,yy+3, 0,2);
					}
				}else if( page_==2 ){
					int[] gr = apdat_.DrawBox2UVWH(g, (VIEW_W-210)/2, msg_y, 210, 135, 0);
					int[] ds = main.AppData.FillRect(g,gr[0]+2,gr[1]+2,gr[2]-4,16,Graphics.GetColorOfRGB(233,134,95));
					TextLayout.Draw(g, LT("育てるモノの内訳"),
						ds[0], ds[1],ds[2],ds[3],
						AppData.COLOR_WHITE,
						0,34
					);

					// The left column has five cells. The first is 37 high, matching the type
					// header, and the other four are 20 high. Each starts 36 pixels down plus 19
					// per earlier row, so the borders overlap.
					for( int xi=0; xi<5; xi++ ){
						int xx = gr[0]+3;
						int yy = gr[1]+TYPE_GET_ITEM;
						int hh = 37;
						if( xi>0 ){
							hh = 20;
							yy+=36+(hh-1)*(xi-1);
						}
						int[] cz = main.AppData.FillRect2(g,xx,yy,16,hh,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));

						if( xi>0 ){
							int a0 = xi-1;
							apdat_.resCom_.seb[166].DrawFrame(g, xx,yy+2, apdat_.resCom_.img, a0,-1);
						}
					}
					
					// Each type column is TYPE_EVENT_ZENGAMEN wide, with a 48x37 header holding
					// the icon and count and four 20-high value cells for parameters 0 to 3 read
					// through GetHatakeParam.
					for( int xi=0; xi<HatakeData.TYPE_LIST2.Length; xi++ ){
						int xx = gr[0]+3+16-1+TYPE_EVENT_ZENGAMEN*xi;
						int yy = gr[1]+TYPE_GET_ITEM;
						int[] cz = main.AppData.FillRect2(g,xx,yy,48,37,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
						int hatakeType = xi;
						int cx2 = cz[0]-TYPE_BUILD_INFO;
						int cy2 = cz[1]+2;
						if( hatakeType==0 ){
							apdat_.resCom_.seb[24].DrawFrame(g, cx2, cy2, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(0), AppData.NUM_KO, cx2+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, cy2+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else if( hatakeType==1 ){
							apdat_.resCom_.seb[24].DrawFrame(g, cx2, cy2, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(1), AppData.NUM_KO, cx2+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, cy2+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else if( hatakeType==2 ){
							apdat_.resCom_.seb[24].DrawFrame(g, cx2, cy2, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetHatakeTypeNum(3), AppData.NUM_KO, cx2+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, cy2+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}else{
							apdat_.resCom_.seb[24].DrawFrame(g, cx2, cy2, apdat_.resCom_.img, 10+HatakeData.TYPE_LIST2[hatakeType], 0);
							apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetAnimalNum(), AppData.NUM_HIKI, cx2+TYPE_BUILD_GROUP_LIST+TYPE_SOUBI_HENKOU, cy2+TYPE_AISYOU_DETAIL_LIST, 0,4);
						}

						int cx = xx;
						for( int yi=0 ; yi<4; yi++ ){
							int cy = yy+37-1+yi*TYPE_GET_ITEM;
							int[] bd = main.AppData.FillRect2(g,cx,cy,48,20,Graphics.GetColorOfRGB(241,213,177),AppData.COLOR_WHITE);
							int info = apdat_.GetHatakeParam(yi,HatakeData.TYPE_LIST2[xi]);
							apdat_.DrawNumImage(g, 6, string.Empty, info, string.Empty, bd[0]+bd[2]/2, bd[1]+bd[3]/2,0,34);
						}
					}
					// The two win counts use the same ruled-line layout as page 0's summary,
					// placed below the breakdown box.
					g.SetColor(193,147,98);
					g.FillRect((VIEW_W-180)/2, gr[1]+gr[3]+3+11, 180,1);
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawString(LT("コンテスト優勝"),ret[WNDRET_LEFT]+80,gr[1]+gr[3]+3, Graphics.HCENTER);
					apdat_.DrawNumConnmaImage(g, TYPE_ITEM_SHOP, string.Empty, apdat_.GetContestClearNum(), AppData.NUM_KAI, ret[WNDRET_LEFT]+160,gr[1]+gr[3]+3+1, 0,2);

					g.SetColor(193,147,98);
					g.FillRect((VIEW_W-180)/2, gr[1]+gr[3]+3+TYPE_RESIDENT_LIST+11, 180,1);
					g.SetColor(main.AppData.COLOR_BLUE);
					g.DrawString(LT("大会優勝"),ret[WNDRET_LEFT]+80,gr[1]+gr[3]+3+TYPE_RESIDENT_LIST, Graphics.HCENTER);
					apdat_.DrawNumConnmaImage(g, TYPE_ITEM_SHOP, string.Empty, apdat_.GetTaikaiClearNum(), AppData.NUM_KAI, ret[WNDRET_LEFT]+160,gr[1]+gr[3]+3+TYPE_RESIDENT_LIST+1, 0,2);
				}
			}else if( type_==TYPE_GET_ITEM ){
				int frame0 = GetAnimationFrame(frame_,10,0);
				int frame3 = GetAnimationFrame(frame_,10,0);
				
				data.ItemData item_ = apdat_.itemData_[value1_];
				
				int p1 = apdat_.resInterface_.seb[60].GetBoundingRect()[2];
				int p2 = apdat_.resInterface_.seb[60].GetBoundingRect()[3];
				int p3 = VIEW_W/2;
				// Over 10 frames the popup slides down 10 pixels and fades in: p5 eases from 64 to
				// 255 and feeds RM_STRETCH_COLOR_MUL as p5 and 255-p5. That mode stays active for
				// the text and icons until it is reset below.
				int p4 = (VIEW_H-p2)/2+Graph.Easing(-10, 0, 10, frame0, 80);
				int p5 = Graph.Easing(64, 255, 10, frame0, 80);
				g.SetRenderMode(Graphics.RM_STRETCH_COLOR_MUL, p5, 255-p5);
				apdat_.resInterface_.seb[60].DrawFrame(g, p3,p4, apdat_.resInterface_.img, 0, -1);
				// GetSprite returns a sprite part. Entries 6 and 7 are used as offsets from the
				// popup origin, and entries 4 and 5 as the width and height of the text area.
				int[] a0 = apdat_.resInterface_.seb[60].GetSprite(0,1);
				
				TextLayout.Draw(g, LT("アイテムGET!!"),
					p3+a0[6], p4+a0[7],a0[4],a0[5],
					AppData.COLOR_BLACK,
					0,34
				);
				
				a0 = apdat_.resInterface_.seb[60].GetSprite(0,2);
				TextLayout.Draw(g, item_.name_,
					p3+a0[6], p4+a0[7],a0[4],a0[5],
					AppData.COLOR_BLACK,
					0,34
				);
				item_.Draw(g, p3-24, p4+53);
				int frame4 = frame3%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				apdat_.DrawSebScale2(g, p3-TYPE_CORNER_LIST_SEASON,p4+TYPE_CLEARPOINT, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],frame4,100, null,null,null);
				apdat_.DrawSebScale2(g, p3+TYPE_CORNER_LIST_SEASON,p4+TYPE_CLEARPOINT, apdat_.resCom_.seb[42],frame4,100, null,null,null);
				a0 = apdat_.resInterface_.seb[60].GetSprite(0,3);
				// The quantity line is uncovered from the top as ty eases to the part's height.
				// This clip is pushed and then popped after the text.
				int ty = Graph.Easing(0, a0[5], 10, frame3, 0);
				g.ClipRect(p3+a0[6], p4+a0[7], a0[4], ty,true);
				string msg = StringUtil.Replace(LT("<0>個手に入れました!!"), ""+value2_);
				TextLayout.Draw(g, msg,
					p3+a0[6], p4+a0[7],a0[4],a0[5],
					AppData.COLOR_BLACK,
					0,34
				);
				g.PopClip();
				g.SetRenderMode(Graphics.RM_NORMAL, 255,0);
				// The marker and touch entry 2 are added only from frame_ 20, so a tap before then
				// has no target.
				if( frame_>=20 ){
					apdat_.resCom_.seb[8].Draw(g, p3+a0[6]+a0[4]-10,p4+a0[7]+a0[5]-5, apdat_.resCom_.img, -1);
					surface.GameView.AddTouch(2);
				}
			}else if( type_==20 ){
				int org_x=g.GetOriginX();
				int org_y=g.GetOriginY();
				
				// The origin is moved to 0,0 so the fill covers the full game area whatever the
				// current offset. The finally block restores the saved origin even if a draw
				// throws, and the window below depends on that origin.
				try{
					g.SetOrigin(0,0);
					if( useBlend ){
						g.SetRenderMode(Graphics.RM_STRETCH_COLOR_MUL,128,127);
						g.SetColor(AppData.COLOR_WHITE);
						g.FillRect(0,0,view_.GetGameWidth(),view_.GetGameHeight());
						g.SetRenderMode(Graphics.RM_NORMAL, 255,0);
					}
				}finally{
					g.SetOrigin(org_x, org_y);
				}

				string title = LT("新しいアイテム");
				int WIDTH = 224;
				int HEIGHT = 174;
				int STEP_Y = 6;
				// The window is 224x174. The numbers passed with WNDFLAG_BOX decide where the
				// message box sits, and the reveal below reads it through the WNDRET_BOX_*
				// entries.
				int offsetFrom = WNDFLAG_BOX;
				int[] ret = DrawWindow(g,WIDTH,HEIGHT, title, 7, 105, STEP_Y, offsetFrom);
				
				// A coloured frame surrounds a 75-pixel aqua panel. The aqua fill is clipped to 1
				// pixel inside the frame and then popped.
				g.SetColor(ZISSEKI_SHOP_LIST_STEP_X,CORNER_LIST_SEASON_W,255);
				g.FillRect(ret[WNDRET_LEFT]+7,ret[WNDRET_TOP]+26,ret[WNDRET_WIDTH]-14,77);
				g.ClipRect(ret[WNDRET_LEFT]+7+1,ret[WNDRET_TOP]+26+1,ret[WNDRET_WIDTH]-14-2,75,true);
				g.SetColor(main.AppData.COLOR_AQUA);
				g.FillRect(ret[WNDRET_LEFT]+7+1,ret[WNDRET_TOP]+26+1,ret[WNDRET_WIDTH]-14-2,75);
				g.PopClip();
				int sx1=ret[WNDRET_LEFT]+(ret[WNDRET_WIDTH]-36)/2;
				// The item icon is centred horizontally using a 36-pixel width. Its y is
				// TYPE_HATAKE_LEVEL_UP below the window top, and the burst and loop sprites are
				// positioned from it.
				int sy2=ret[WNDRET_TOP]+TYPE_HATAKE_LEVEL_UP;
				apdat_.itemData_[value1_].Draw(g,sx1,sy2);
				int frame0 = 30;
				if( frame_>=frame0 && frame_<frame0+apdat_.resCom_.seb[60].GetMaxFrame() ){
					int frame1 = frame_-frame0;
					apdat_.resCom_.seb[60].DrawFrame(g, sx1+TYPE_BUILD_GROUP_LIST,sy2+TYPE_BUILD_GROUP_LIST, apdat_.resCom_.img, frame1, -1);
				}
				if( frame_>=frame0+8 ){
					int frame1 = frame_-(frame0+8);
					frame1%=apdat_.resCom_.seb[TYPE_LOBI].GetMaxFrame();
					apdat_.resCom_.seb[TYPE_LOBI].DrawFrame(g, sx1+TYPE_BUILD_GROUP_LIST,ret[WNDRET_TOP]+16, apdat_.resCom_.img, frame1, -1);
				}

				int ay0 = ret[WNDRET_TOP]+92;
				int frame_0 = (frame_-frame0)%apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU].GetMaxFrame();
				if( frame_0<0 ){ frame_0=0; }
				apdat_.DrawSebScale2(g, ret[WNDRET_LEFT]+36,ay0, apdat_.resCom_.seb[TYPE_SOUBI_KAIHATSU],frame_0,100, null,null,null);
				apdat_.DrawSebScale2(g, ret[WNDRET_LEFT]+ret[WNDRET_WIDTH]-36,ay0, apdat_.resCom_.seb[42],frame_0,100, null,null,null);

				int textFrame = frame_ - frame0; 
				if( textFrame<0 ){ textFrame=0; }
				// The text is revealed over the window's message box, starting at frame 30 like
				// the other announcements, with the box height as the eased end value.
				int clpy = Graph.Easing(0, ret[WNDRET_BOX_HEIGHT], TYPE_SOUBI_KAIHATSU_CONFIRM, textFrame, 0);

				g.SetClip(ret[WNDRET_BOX_LEFT],ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_WIDTH],clpy);
				
				string msg = StringUtil.Replace(LT("<co=003CFF>『<0>』</co>が\n購入できるようになりました!!"),apdat_.itemData_[value1_].name_);
				TextLayout.Draw(g, msg,
					ret[WNDRET_BOX_LEFT],ret[WNDRET_BOX_TOP],ret[WNDRET_BOX_WIDTH],ret[WNDRET_BOX_HEIGHT],
					AppData.COLOR_BLACK,
					4,34
				);
				
				g.ClearClip();

				if( frame_>=80 ){
					apdat_.resCom_.seb[8].Draw(g, ret[WNDRET_BOX_RIGHT]-4,ret[WNDRET_BOX_BOTTOM]-5, apdat_.resCom_.img, -1);
				}

				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}else if( type_==TYPE_NENMATSU_RANKING ){
				int[] ret = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, LT("年末ランキング発表"), 16, 5, TYPE_NEW_HATAKE, 0);

				int itemW = 110;
				int itemH = TYPE_ITEM_KOUKA_KODOMO;

				int itemY = ret[WNDRET_TOP]+TYPE_AISYOU_DETAIL_LIST;
				// SetImageExpand is global state. The branch sets it to 0 here and back to .2f
				// after its last image, and any new return inside the branch has to do the same.
				bririlin.unity.ui.Graphics.SetImageExpand(0);
				// Each colour array has four entries, one per cell. Index paramType selects a
				// cell's frame colours and its two wipe colours.
				int[] c1 = new int[]{Graphics.GetColorOfRGB(103,TYPE_ITEM_KOUKA_KODOMO,24),Graphics.GetColorOfRGB(0,TYPE_BUILD_GROUP_BUILDING_LIST,200),Graphics.GetColorOfRGB(129,67,TYPE_BUILD_GROUP_BUILDING_LIST),Graphics.GetColorOfRGB(TYPE_SOUBI_LIST,TYPE_LOBI,0)};
				int[] c2 = new int[]{Graphics.GetColorOfRGB(234,148,33),Graphics.GetColorOfRGB(110,180,255),Graphics.GetColorOfRGB(255,102,143),Graphics.GetColorOfRGB(93,176,0)};
				int[] c4 = new int[]{Graphics.GetColorOfRGB(176,CORNER_LIST_SEASON_STEP_X,TYPE_SOUBI_KAIHATSU),Graphics.GetColorOfRGB(0,101,254),Graphics.GetColorOfRGB(194,AISYOU_DETAIL_LIST_H,109),Graphics.GetColorOfRGB(TYPE_HANBAI_SHISETSU_LIST,139,0)};
				int[] c6 = new int[]{Graphics.GetColorOfRGB(255,245,220),Graphics.GetColorOfRGB(220,246,255),Graphics.GetColorOfRGB(255,230,220),Graphics.GetColorOfRGB(220,255,229)};
				int[] c8 = new int[]{Graphics.GetColorOfRGB(255,230,193),Graphics.GetColorOfRGB(193,239,255),Graphics.GetColorOfRGB(255,211,193),Graphics.GetColorOfRGB(180,249,199)};
				int[] caa = new int[]{Graphics.GetColorOfRGB(239,191,103),Graphics.GetColorOfRGB(TYPE_CHARA_CATEGORY_LIST,206,239),Graphics.GetColorOfRGB(243,SOUBI_LIST3_W,146),Graphics.GetColorOfRGB(96,220,TYPE_HUKUSOU_SENTAKU2)};
				int[] cac = new int[]{Graphics.GetColorOfRGB(239,185,96),Graphics.GetColorOfRGB(TYPE_ITEM_KOUKA_KODOMO,204,239),Graphics.GetColorOfRGB(243,143,136),Graphics.GetColorOfRGB(TYPE_CHARA_CATEGORY_LIST,217,TYPE_CORNER_LIST)};
				int eventId = eventIds_[0];

				for( int yi=0; yi<2; yi++ ){
					// Cells are itemW (110) wide with a 2-pixel gap and itemH high with a 4-pixel
					// gap. paramType = xi + yi*2 numbers them from left to right and then top to
					// bottom.
					int yy = itemY+itemH*yi+yi*4;
	
					for( int xi=0; xi<2; xi++ ){
						int xx = ret[WNDRET_LEFT]+10+itemW*xi+xi*2;
						int paramType = xi+yi*2;
						int[] z1 = main.AppData.FillRect4(g, xx,yy, itemW, itemH, c1[paramType],c2[paramType],c4[paramType],c8[paramType]);
						int seAnime;
						// Event sprite frames 0 to 3 are shown on page 0 and for the first 10
						// frames of page 1. After that, frames 4 to 7 are used, so each cell
						// changes its art as the bonus page settles.
						if( page_==0 || (page_==1 && frame2_<10) ){
							seAnime = paramType;
						}else{
							seAnime = 4+paramType;
						}
						resEvents_[eventId].seb[0].DrawFrame(g, z1[0]+3,z1[1]+3, resEvents_[eventId].img, seAnime, -1);
						data.RankingData rd = (data.RankingData)ary1_.ElementAt(paramType);

						if( page_==0 || (page_==1 && frame2_<10) ){
							// pageFrame counts from this cell's own start frame in
							// sRankingStartFrame, so the cells can animate one after another.
							int pageFrame = frame_-(data.RankingData.sRankingStartFrame[paramType]);
							int anix = itemH;
							anix-=Graph.Easing(0, z1[3], 10, pageFrame, 80);
							AppData.DrawStringBold(g, rd.name_,z1[0]+4,z1[1]+4, Graphics.GetColorOfRGB(69,69,69), AppData.COLOR_WHITE,1);
							g.SetColor(main.AppData.COLOR_BLACK);
							// The ranking type decides the content: 0 is a money value, 1 is a
							// customer count with three portraits, 2 is a plain number, and 3 is a
							// count with three humans. Any other type shows only the name.
							if( rd.type_==0 ){
								apdat_.DrawNumMoneyImage(g, TYPE_ITEM_SHOP, string.Empty, rd.GetValue(), string.Empty, z1[0]+z1[2]-6,z1[1]+TYPE_GET_ITEM, 0, 4);
							}else if( rd.type_==1){
								g.SetClip(z1[0]+3,z1[1]+3, z1[2]-6,z1[3]-6);
								int customerIndex=0;
								// Up to three portraits are drawn from characters_, choosing those
								// that are not null, have state_ 1 and pass Check(8).
								// customerIndex resumes the scan after the last one drawn, so no
								// character appears twice. The portraits are placed at the centre
								// and TYPE_BUILD_INFO2 to either side.
								for( int i=0; i<3; i++ ){
									for( int j=customerIndex; j<apdat_.characters_.Length; j++ ){
										if( apdat_.characters_[j]==null ){ continue; }
										if( apdat_.characters_[j].state_!=1 ){ continue; }
										if( !apdat_.characters_[j].Check(8) ){ continue; }
										data.Character c0 = apdat_.characters_[j];
										customerIndex = j+1;
										int frame0 = TYPE_BUILD_GROUP_LIST;
										int frame1 = 0;
										int gx0 = z1[0]+z1[2]/2;
										if( i==1 ){
											gx0-=TYPE_BUILD_INFO2;
										}else if( i==2 ){
											gx0+=TYPE_BUILD_INFO2;
										}
										apdat_.characters_[j].Draw(g, gx0, z1[1]+53, frame0,frame1,0);
										break;
									}
								}
								g.ClearClip();
								apdat_.DrawNumConnmaImage(g, TYPE_ITEM_SHOP, string.Empty, rd.GetValue(), AppData.NUM_NIN, z1[0]+z1[2]-6,z1[1]+TYPE_GET_ITEM, 0, 4);
							}else if( rd.type_==2 ){
								apdat_.DrawNumImage(g, 6, rd.GetValue(), z1[0]+z1[2]-6,z1[1]+TYPE_GET_ITEM, 0, 4);
							}else if( rd.type_==3 ){
								g.SetClip(z1[0]+3,z1[1]+3, z1[2]-6,z1[3]-6);
								int humanIndex=0;
								// humanIndex advances by one for each entry examined, so each slot
								// continues the scan where the previous one stopped. Humans whose
								// type_ is not 0, or who have flag 32 set, are passed over. The
								// outer loop ends early once humanIndex reaches the list size.
								for( int i=0; i<3; i++ ){
									for( int j=humanIndex; j<apdat_.humans_.Size(); j++ ){
										game.Human h0 = apdat_.humans_.ElementAt(humanIndex);
										humanIndex++;
										if( h0.type_!=0 ){ continue; }
										if( BitUtil.Check(h0.flag_,32) ){ continue; }
										int frame0 = TYPE_BUILD_GROUP_LIST;
										int frame1 = 0;
										// The humans switch to looping animation 50 ten frames
										// after the cell starts.
										int frame2=pageFrame-10;
										if( frame2>=0 ){
											frame0 = 50;
											frame1 = frame2%apdat_.resBody_.seb[frame0].GetMaxFrame();
										}
										int hx=z1[0]+itemW/2;
										if( i==1 ){
											hx-=TYPE_BUILD_INFO2;
										}else if( i==2 ){
											hx+=TYPE_BUILD_INFO2;
										}
										h0.Draw(g, hx, z1[1]+53, frame0,frame1,null);
										break;
									}
									if( humanIndex>=apdat_.humans_.Size() ){ break; }
								}
								g.ClearClip();
								apdat_.DrawNumImage(g, 6, rd.GetValue(), z1[0]+z1[2]-6,z1[1]+TYPE_GET_ITEM, 0, 4);
							}
						}else if( page_==1 ){
							// Page 1 replaces the content with a bobbing sprite and the bonus,
							// which is computed by GetBonusValue from this year's rank.
							apdat_.resCom_.seb[TYPE_SHOP_MENU].DrawFrame(g, z1[0]+z1[2]/2,z1[1]+TYPE_RESIDENT_LIST-update_/10%2, apdat_.resCom_.img, 1,-1);
							apdat_.DrawNumMoneyImage(g, 20, string.Empty, rd.GetBonusValue(data.RankingData.sRanking[paramType]), string.Empty, z1[0]+z1[2]/2,z1[1]+30, 0,2);
						}

						// From the cell's effect frame, two numbers move up through a 12-pixel
						// clip band: the previous best moves out and the new rank rises in from
						// below. When save_.ints[0] is 0, a placeholder from resNum_ stands in for
						// the previous best.
						if( frame_>=data.RankingData.sRankingEffectFrame[paramType] ){
							int effectFrame = frame_-data.RankingData.sRankingEffectFrame[paramType];
							int effectY0 = z1[1]+TYPE_CONTEST_LIST;
							int effectY1 = z1[1]+TYPE_CONTEST_LIST+12;
							effectY0-=Graph.Easing(0, TYPE_BUILD_INFO, 8, effectFrame, 80);
							effectY1-=Graph.Easing(0, 12, 8, effectFrame, 80);
							g.SetClip(0, z1[1]+TYPE_CONTEST_LIST, VIEW_W, 12);
							if( apdat_.save_.ints[0]>0 ){
								apdat_.DrawNumImage(g, 0, rd.best_, z1[0]+35,effectY0, 0,2);
							}else{
								apdat_.resNum_.seb[20].DrawFrame(g, z1[0]+35-4,effectY0+1, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							}
							apdat_.DrawNumImage(g, 0, data.RankingData.sRanking[paramType], z1[0]+35,effectY1, 0,2);
							g.ClearClip();
						}else{
							if( apdat_.save_.ints[0]>0 ){
								apdat_.DrawNumImage(g, 0, rd.best_, z1[0]+35,z1[1]+TYPE_CONTEST_LIST, 0,2);
							}else{
								apdat_.resNum_.seb[20].DrawFrame(g, z1[0]+35-4,z1[1]+TYPE_CONTEST_LIST+1, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							}
						}
						// The label's x depends on the language: 51 for Jp, KO, SC or TC, and 12
						// otherwise.
						apdat_.resCom_.seb[TYPE_NENMATSU_RANKING].DrawFrame(g, z1[0]+(MyFormBase.Jp()||apdat_.isKO()||apdat_.isSC()||apdat_.isTC()?51:12),z1[1]+TYPE_CONTEST_LIST, apdat_.resCom_.img, 3, -1);

						if( apdat_.save_.ints[0]>0 ){
							if( frame_>=data.RankingData.sRankingEffectFrame[paramType] ){
								int effectY0 = z1[1]+TYPE_CONTEST_RESULT+12;
								int effectY1 = z1[1]+TYPE_CONTEST_RESULT+12-1-Graph.Easing(0, 12, 8, frame_-data.RankingData.sRankingEffectFrame[paramType], 100);
								// dif is rd.best_ minus this year's rank. A negative dif chooses
								// number set TYPE_AISYOU_LIST and arrow frame 1, a positive one
								// number set 20 and frame 0, and zero draws nothing. For example,
								// best 5 and rank 3 give +2. The clip above effectY0 hides the
								// difference until it rises into view.
								int dif = rd.best_ - data.RankingData.sRanking[paramType];
								int anime0 = 20;
								if( dif<0 ){ anime0 = TYPE_AISYOU_LIST; }
								if( dif!=0 ){
									int anime1=0;
									if( dif<0 ){
										anime1=1;
									}
									g.SetClip(0,0,VIEW_W,effectY0);
									apdat_.resCom_.seb[123].DrawFrame(g, z1[0]+TYPE_CONTEST_RESULT+6, effectY1-3, apdat_.resCom_.img, anime1,-1);
									apdat_.DrawNumImage(g, anime0, string.Empty, dif, string.Empty, z1[0]+TYPE_CONTEST_RESULT+8+14, effectY1, 0,1);
									g.ClearClip();
								}
							}
						
							// When this year's rank is below rd.best_, sprite 101 flashes on the
							// cell after its effect frame. (frame_/10)%2 shows it for 10 frames
							// and hides it for the next 10.
							if( page_==0 || (page_==1 && frame2_>10) ){
								if( frame_>data.RankingData.sRankingEffectFrame[paramType] && data.RankingData.sRanking[paramType]<rd.best_ ){
									if( (frame_/10)%2==0 ){
										apdat_.resCom_.seb[101].DrawFrame(g, z1[0],z1[1]+TYPE_CONTEST_CONFIRM-1, apdat_.resCom_.img, 0, -1);
									}
								}
							}
						}
					}
				}
				// A second pass covers each cell with a striped wipe so that it opens after the
				// content drawn above. On page 0 the timing starts TYPE_RESIDENT_LIST frames
				// before the cell's start frame; on page 1 it follows frame2_.
				for( int yi=0; yi<2; yi++ ){
					int yy = itemY+itemH*yi+yi*4;
					for( int xi=0; xi<2; xi++ ){
						int xx = ret[WNDRET_LEFT]+10+itemW*xi+xi*2;
						int paramType = xi+yi*2;
						int pageFrame = 0;
						if( page_==0 ){
							if( frame_>=data.RankingData.sRankingStartFrame[paramType]-TYPE_RESIDENT_LIST ){
								pageFrame = frame_-(data.RankingData.sRankingStartFrame[paramType]-TYPE_RESIDENT_LIST);
							}
						}else if( page_==1 ){
							pageFrame=frame2_;
						}
						
						// Stripes are TYPE_BUILD_INFO high. For frames 0 to 4 they are solid c1.
						// For frames 5 to 9 the c1 part shrinks while the c2 part grows, and on
						// page 1 the c1 part is dropped. After that the c2 part shrinks until
						// frame TYPE_RESIDENT_LIST, when the wipe is skipped and the cell shows.
						int anix = TYPE_BUILD_INFO;
						int[] drawRect = new int[]{c1[paramType],c2[paramType]};
						
						int cx0 = anix;
						int cx1 = anix-cx0;
						if( pageFrame<5 ){
							cx0 = anix;
							cx1 = anix-cx0;
						}else if( pageFrame<10 ){
							cx0 = Graph.Easing(anix, 0, 5, pageFrame-5, 0);
							cx1 = anix-cx0;
							if( page_==1 ){
								cx0=0;
							}
						}else if( pageFrame<TYPE_RESIDENT_LIST ){
							cx0 = 0;
							cx1 = Graph.Easing(anix, 0, 5, pageFrame-10, 0);
						}else{
							continue;
						}
						g.ClipRect(xx+3,yy+3, itemW-6,itemH-6,true);
						// Enough stripes are drawn to cover itemH at TYPE_BUILD_INFO each. The
						// clip 3 pixels inside the cell cuts off any remainder and keeps the fills
						// off the frame.
						for( int i=0; i<itemH/anix; i++ ){
							if( cx0>0 ){
								g.SetColor(drawRect[0]);
								g.FillRect(xx+3,yy+3+i*anix+cx1, itemW-6, cx0);
							}
							if( cx1>0 ){
								g.SetColor(drawRect[1]);
								g.FillRect(xx+3,yy+3+i*anix, itemW-6, cx1);
							}
						}
						g.PopClip();
					}
				}

				// One button is shown: next on page 0, close on page 1. Its touch value is
				// 131072|(100+index), which lets the handler tell buttons apart from row touches.
				string[] lts = new string[]{LT("次へ")};
				if( page_==1 ){
					lts = new string[]{LT("閉じる")};
				}
				int itemW1 = AISYOU_DETAIL_LIST_H;
				int itemH1 = 33;
				int itemW2 = itemW1+6;
				// Centres the button row. The total width itemW2*n includes a trailing 6-pixel
				// gap, and adding (itemW2-itemW1) back removes it, so one button sits at
				// left+(W-itemW1)/2.
				int itemX2 = ret[WNDRET_BOX_LEFT]+(ret[WNDRET_BOX_WIDTH]-itemW2*lts.Length+(itemW2-itemW1))/2;
				int itemY2 = ret[WNDRET_BOTTOM]-TYPE_SOUBI_KAIHATSU;
				for( int xi=0; xi<lts.Length; xi++ ){
					apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, itemX2+itemW2*xi, itemY2, apdat_.resInterface_.img, 0, -1);
					TextLayout.Draw(g, lts[xi],
						itemX2+itemW2*xi, itemY2,itemW1,itemH1-3,
						Graphics.GetColorOfRGB(0,0,0),
						1,34
					);
					surface.GameView.AddTouch(g,36,itemX2+itemW2*xi,itemY2,itemW1,itemH1,131072|(100+xi),TouchOption.Create().Margin(0,0,0,0));
				}
				bririlin.unity.ui.Graphics.SetImageExpand(.2f);
			}else if( type_==TYPE_CONTEST_LIST ){
				int[] gr = DrawWindowFull(g, LT("コンテストに参加しますか？"), 0, 0);

				int msg_y = 61;
				int itemX2 = (VIEW_W-218)/2;
				int vh0 = numMaxViewH_;
				int vh2=0 ;
				ScrollList(24,vh2,false,false);
				int[] lt = DrawListTitleBar(g, itemX2,msg_y-24,218,24);
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(LT("名前"),lt[0]+5,lt[1]+lt[3]/2, Graphics.VCENTER);
				g.DrawString(LT("過去最高"),lt[0]+lt[2]-4,lt[1]+lt[3]/2, Graphics.RIGHT|Graphics.VCENTER);
				
				int vh = listViewH_;
				int vh1 = GetLinesNum();
				int heightMini = vh1*24;
				// A vertical scrollbar is drawn only when numElements_ exceeds the grid capacity
				// numMaxViewW_*numMaxViewH_.
				if( numElements_>numMaxViewW_*numMaxViewH_ ){
					apdat_.DrawVerticalScroll00(g,itemX2+218+1,msg_y,8,
						vh+vh2,-touchScroll_,heightMini,vh);
				}
				g.ClipRect(0,msg_y,VIEW_W,listViewH_,true);
				
				// On the first touch of entry TYPE_SHOP_MENU, a drag region far larger than the
				// view is registered with flag 32. Otherwise the drag region is just the list area
				// with flag 1.
				if( view_.CheckFirstTouch(TYPE_SHOP_MENU) ){
					surface.GameView.AddTouch(g,TYPE_SHOP_MENU, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1,1).Flag(32));
				}else{
					surface.GameView.AddTouch(g,TYPE_SHOP_MENU, itemX2, msg_y, 218, vh, 0, TouchOption.Drag(1,1).Flag(1));
				}
				
				for( int yi=0; yi<numElements_; yi++ ){
					int xx = itemX2+yi%numMaxViewW_*218;
					int yy = msg_y+yi/numMaxViewW_*24+touchScroll_;
					// Only rows from one above the first visible row to one below the last are
					// drawn. Everything else is skipped, but those rows keep their index, so touch
					// values stay correct.
					if( yi/numMaxViewW_<scrollValue_-1 || yi/numMaxViewW_>scrollValue_+numMaxViewH_+1 ){
						continue;
					}

					data.ContestData list = (data.ContestData)ary1_.ElementAt(yi);
					bool isParticipate = true;
					// A contest is shown as available unless another contest is already running or
					// its state_ is 2. Unavailable rows are drawn at half strength, and the mode
					// is set back right after the row frame.
					if( (apdat_.contest_!=null) && (list!=apdat_.contest_.data_) ){
						isParticipate=false;
					}
					if( list.state_==2 ){
						isParticipate=false;
					}
					
					if( !isParticipate ){
						g.SetRenderMode( Graphics.RM_NORMAL, 128, 127 );
					}
					int[] r = DrawListRow(g, xx,yy,218,24);
					if( !isParticipate ){
						g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
					}
					
					int[] rz = main.AppData.FillRect(g,r[0]+r[2]-TYPE_NENMATSU_RANKING,r[1],52,22,Graphics.GetColorOfRGB(243,181,201));
					
					apdat_.resCom_.seb[125].DrawFrame(g, r[0]+2,r[1]+1, apdat_.resCom_.img, list.icon_,-1);
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString(list.name_,r[0]+2+TYPE_ITEM_SHOP,r[1]+r[3]/2, Graphics.VCENTER);
					// The right-hand badge shows one of three things: a joined label for the
					// running contest, the best vote count for state_ 1 with a record, or a
					// blinking icon for state_ 1 without one. Rows in other states leave the badge
					// empty.
					if( apdat_.contest_!=null && apdat_.contest_.data_==list ){
						g.SetColor(main.AppData.COLOR_BLUE);
						g.DrawStringBold(LT("参加中"),rz[0]+rz[2]/2, rz[1]+rz[3]/2, main.AppData.COLOR_WHITE, 34);
					}else if( list.state_==1 ){
						if( list.best_!=-1 ){
							apdat_.DrawNumImage(g, 7, string.Empty, list.best_, string.Empty, rz[0]+rz[2]/2, rz[1]+rz[3]/2, 0,34);
						}else{
							int frame0 = 0;
							// (loopCounter_%20)/10 is 0 for the first half of each 20-count cycle,
							// so the icon alternates between two frames every 10 counts.
							if( (loopCounter_%20)/10==0 ){
								frame0 = 1;
							}
							apdat_.resCom_.seb[TYPE_INFO_MENU].DrawFrame(g, rz[0]+(rz[2]-TYPE_NEW_CUSTOMER)/2,rz[1]+(rz[3]-16)/2, apdat_.resCom_.img, frame0, -1);
						}
					}
					
					// Each visible row gets its touch region through AddScrollListTouch, which
					// receives the list top and visible height so it can account for clipping.
					AddScrollListTouch(g,r[0],r[1],r[2],r[3],msg_y,vh,yi,5);
				}
				
				g.PopClip();
			}else if( type_==TYPE_CONTEST_CONFIRM ){
				int page0 = -1;
				int pageN = -1;
				if( ary1_.Size()>1 ){
					page0 = select_;
					pageN = ary1_.Size();
				}
				int[] gr = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, LT("コンテストへ参加しますか？"), 16, 5, TYPE_NEW_HATAKE, 0,page0,pageN);

				data.ContestData contestInfo = contestData_;
				if( apdat_.contest_!=null && apdat_.contest_.data_==contestInfo ){
					g.SetColor(main.AppData.COLOR_WHITE);
					g.DrawStringBold(LT("参加中"),gr[WNDRET_LEFT],gr[WNDRET_TOP]+26, Graphics.LEFT);
				}

				int listW = 208;
				int listH = 125;
				int listX = gr[WNDRET_LEFT]+(gr[WNDRET_WIDTH]-listW)/2;
				int listY = gr[WNDRET_TOP]+20+TYPE_AISYOU_DETAIL_LIST;
				// Page 0 shows four labelled rows: target, judged items, judge count and area. The
				// label cells are TYPE_HANBAI_SHISETSU_LIST wide, and each value cell starts 1
				// pixel left of the label's right edge.
				if( page_==0 ){
					int y0 = TYPE_NEW_CUSTOMER;
					int y1 = TYPE_MANZOKU_LEVEL_UP;
					int w0 = TYPE_HANBAI_SHISETSU_LIST;
					int w1 = listW-w0+1;
					int h0 = y0-1;
					int h1 = y1-1;
					int[] fr = AppData.FillRect2(g,listX,listY+h0*0+h1*0,w0,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
					int[] fr1 = AppData.FillRect2(g,fr[0]+fr[2]-1,fr[1],w1,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(254,248,246));
					TextLayout.Draw(g, LT("審査対象"),
						fr[0]+2, fr[1]+2,fr[2]-4,fr[3]-4,
						AppData.COLOR_WHITE,
						0,34
					);
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.resCom_.seb[125].DrawFrame(g, fr1[0]+6,fr1[1]+4, apdat_.resCom_.img, contestInfo.icon_,-1);
					g.DrawString(contestInfo.GetShinsaName(),fr1[0]+6+TYPE_ITEM_SHOP,fr1[1]+fr1[3]/2, Graphics.VCENTER);

					fr = AppData.FillRect2(g,listX,listY+h0*1+h1*0,w0,y1,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
					fr1 = AppData.FillRect2(g,fr[0]+fr[2]-1,fr[1],w1,y1,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(254,248,246));
					TextLayout.Draw(g, LT("審査項目"),
						fr[0]+2, fr[1]+2,fr[2]-4,fr[3]-4,
						AppData.COLOR_WHITE,
						0,34
					);
					// Contests for raised items show all four parameters in a 2x2 grid. Other
					// contests show only facility parameters 2 and 3. Parameters that are not
					// judged are drawn grey at half strength.
					if( contestInfo.IsHatake() ){
						int dy0 = TYPE_BUILD_GROUP_LIST;
						int dx0 = TYPE_RESIDENT_MENU;
						for( int yi=0; yi<2; yi++ ){
							for( int xi=0; xi<2; xi++ ){
								int dx=fr1[0]+8+xi*(dx0);
								int dy=fr1[1]+5+yi*(dy0);
								int hatakeType = xi+yi*2;
								if( contestInfo.GetShinsaParam(hatakeType)>0 ){
									g.SetColor( AppData.COLOR_BLUE );
								}else{
									g.SetRenderMode( Graphics.RM_NORMAL,128,127);
									g.SetColor(144,144,144); 
								}
								apdat_.resCom_.seb[166].DrawFrame(g, dx,dy, apdat_.resCom_.img, hatakeType,-1);
								g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
								g.DrawString(data.HatakeData.PARAM_NAME[hatakeType],dx+TYPE_BUILD_GROUP_LIST,dy+2);
							}
						}
					}else{
						int dx0 = TYPE_RESIDENT_MENU;
						for( int xi=2; xi<4; xi++ ){
							int chipType = xi;
							int dx=fr1[0]+8+(xi-2)*dx0;
							int dy=fr1[1]+14;
							if( contestInfo.GetShinsaParam(chipType)>0 ){
								g.SetColor( AppData.COLOR_BLUE );
							}else{
								g.SetRenderMode( Graphics.RM_NORMAL,128,127);
								g.SetColor(144,144,144); 
							}
							apdat_.resCom_.seb[165].DrawFrame(g, dx,dy, apdat_.resCom_.img, chipType,-1);
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
							g.DrawString(data.ChipModel.PARAM_NAME[chipType],dx+TYPE_BUILD_GROUP_LIST,dy+2);
						}
					}

					fr = AppData.FillRect2(g,listX,listY+h0*1+h1*1,w0,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
					fr1 = AppData.FillRect2(g,fr[0]+fr[2]-1,fr[1],w1,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(254,248,246));
					TextLayout.Draw(g, LT("審査員"),
						fr[0]+2, fr[1]+2,fr[2]-4,fr[3]-4,
						AppData.COLOR_WHITE,
						0,34
					);
					apdat_.DrawNumImage(g, 1, string.Empty, contestInfo.num_, string.Empty, fr1[0]+6,fr1[1]+8, 0,Graphics.LEFT);
					// a0 moves the unit sprite right by 8 pixels per unit of GetFig(num_). The
					// area row reuses the same spacing, drawing range_, then the NUM_MUL prefix
					// with range_ again, then sprite 122.
					int a0 = 8*main.AppData.GetFig(contestInfo.num_);
					apdat_.resCom_.seb[TYPE_NENMATSU_RANKING].DrawFrame(g, fr1[0]+6+1+a0,fr1[1]+9, apdat_.resCom_.img, 1,-1);

					fr = AppData.FillRect2(g,listX,listY+h0*2+h1*1,w0,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
					fr1 = AppData.FillRect2(g,fr[0]+fr[2]-1,fr[1],w1,y0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(254,248,246));
					TextLayout.Draw(g, LT("エリア"),
						fr[0]+2, fr[1]+2,fr[2]-4,fr[3]-4,
						AppData.COLOR_WHITE,
						0,34
					);
					if( contestInfo.range_>0 ){
						a0=8*main.AppData.GetFig(contestInfo.range_);
						apdat_.DrawNumImage(g, 20, string.Empty, contestInfo.range_, string.Empty, fr1[0]+6,fr1[1]+fr1[3]/2, 0,Graphics.LEFT|Graphics.VCENTER);
						apdat_.DrawNumImage(g, 20, main.AppData.NUM_MUL, contestInfo.range_, string.Empty, fr1[0]+6+1+a0,fr1[1]+fr1[3]/2, 0,Graphics.LEFT|Graphics.VCENTER);
						apdat_.resCom_.seb[122].DrawFrame(g, fr1[0]+6+1+a0*2+9,fr1[1]+10, apdat_.resCom_.img, 0,-1);
					}else{
						g.SetColor(AppData.COLOR_BLUE);
						g.DrawString(LT("全体"),fr1[0]+6,fr1[1]+fr1[3]/2, Graphics.VCENTER);
					}
				}else{
					// Page 1 shows the best record and the parameter values behind it. A best_ of
					// -1 shows the no-record text in red and dashes in place of the counts.
					int[] fr = AppData.FillRect2(g,listX,listY,listW,listH,Graphics.GetColorOfRGB(241,213,177),AppData.COLOR_WHITE);
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString(LT("過去最高"),fr[0]+4,fr[1]+4, Graphics.LEFT);
					string tx;
					if( contestInfo.best_==-1 ){
						tx = LT("記録がありません");
						g.SetColor(AppData.COLOR_RED);
					}else{
						tx = StringUtil.Replace(LT("<0>票"),""+contestInfo.best_);
						g.SetColor(AppData.COLOR_BLUE);
					}
					g.DrawString(tx,fr[0]+fr[2]-4,fr[1]+4, Graphics.RIGHT);
					
					if( contestInfo.IsHatake() ){
						g.SetColor(AppData.COLOR_BLUE);
						if( contestInfo.best_==-1 ){
							tx = LT("--種類　　--ﾏｽ");
						}else{
							tx = StringUtil.Replace(LT("<0>種類　　<1>ﾏｽ"), contestInfo.bestSyuruiNum_+"\t"+contestInfo.bestNum_);
						}
						g.DrawString(tx,fr[0]+fr[2]/2,fr[1]+4+16, Graphics.HCENTER);
						int dx0 = 102;
						int dy0 = 20;
						for( int yi=0; yi<4; yi++ ){
							int xx = yi%2;
							int yy = yi/2;
							int dx=fr[0]+3+xx*(dx0-1);
							int dy=fr[1]+4+32+yy*(dy0-1);
							int[] bd = main.AppData.FillRect2(g,dx,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
							int hatakeType = xx+yy*2;
							int dataPara = 0;
							if( hatakeType==0 ){ dataPara=contestInfo.bestPara0_; }
							if( hatakeType==1 ){ dataPara=contestInfo.bestPara1_; }
							if( hatakeType==2 ){ dataPara=contestInfo.bestPara2_; }
							if( hatakeType==3 ){ dataPara=contestInfo.bestPara3_; }
	
							g.SetColor( AppData.COLOR_WHITE );
							if( contestInfo.GetShinsaParam(hatakeType)<=0 ){
								g.SetRenderMode( Graphics.RM_NORMAL,128,127);
							}
							apdat_.resCom_.seb[166].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, hatakeType,-1);
							g.DrawString(data.HatakeData.PARAM_NAME[hatakeType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
							// A placeholder pair from resNum_ replaces the value when the
							// parameter is not judged or the stored value is 0 or less.
							if( contestInfo.GetShinsaParam(hatakeType)<=0 || dataPara<=0 ){
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							}else{
								apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_TAIKAI_LIST, dy+2+3,0, 2);
							}
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
						}
					}else{
						g.SetColor(AppData.COLOR_BLUE);
						if( contestInfo.best_==-1 ){
							tx = LT("--種類　　--ｺ");
						}else{
							tx = StringUtil.Replace(LT("<0>種類　　<1>ｺ"), contestInfo.bestSyuruiNum_+"\t"+contestInfo.bestNum_);
						}
						g.DrawString(tx,fr[0]+fr[2]/2,fr[1]+4+16, Graphics.HCENTER);
						int dx0 = 102;
						int dy0 = 20;
						for( int yi=0; yi<2; yi++ ){
							int xx = yi%2;
							int yy = yi/2;
							int dx=fr[0]+3+xx*(dx0-1);
							int dy=fr[1]+4+32+dy0/2+yy*(dy0-1);
							int[] bd = main.AppData.FillRect2(g,dx,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
							int chipType = 2+yi;
							int dataPara = 0;
							if( chipType==2 ){ dataPara=contestInfo.bestPara2_; }
							if( chipType==3 ){ dataPara=contestInfo.bestPara3_; }
	
							g.SetColor( AppData.COLOR_WHITE );
							if( contestInfo.GetShinsaParam(chipType)<=0 ){
								g.SetRenderMode( Graphics.RM_NORMAL,128,127);
							}
							apdat_.resCom_.seb[165].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, chipType,-1);
							g.DrawString(data.ChipModel.PARAM_NAME[chipType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
							if( contestInfo.GetShinsaParam(chipType)<=0 || dataPara<=0 ){
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							}else{
								apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_RESIDENT_MENU, dy+2+3,0, 2);
							}
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
						}
					}
					
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LT("勝利ﾎﾞｰﾅｽ"),fr[0]+fr[2]/2,fr[1]+76, Graphics.HCENTER);
					TextLayout.Draw(g, contestInfo.GetExplain(),
						fr[0]+0, fr[1]+76+TYPE_RESIDENT_LIST,fr[2],12,
						AppData.COLOR_BLACK,
						0,2
					);
					int bonusY = fr[1]+76+TYPE_RESIDENT_LIST+TYPE_RESIDENT_LIST;
					int bonusX = fr[0]+(fr[2]-80)/2;
					if( contestInfo.IsHatake() ){
						apdat_.resCom_.seb[166].DrawFrame(g, bonusX,bonusY, apdat_.resCom_.img,contestInfo.bonusHatakeParamType_, -1);
						g.SetColor(AppData.COLOR_BLUE);
						g.DrawString(data.HatakeData.PARAM_NAME[contestInfo.bonusHatakeParamType_],bonusX+20,bonusY+2);
						apdat_.DrawNumImage(g, TYPE_ITEM_SHOP, AppData.NUM_PLUS, contestInfo.bonusValue_, string.Empty, bonusX+20+TYPE_SOUBI_KAIHATSU_CONFIRM,bonusY+3, 0,Graphics.LEFT);
					}else{
						apdat_.resCom_.seb[165].DrawFrame(g, bonusX,bonusY, apdat_.resCom_.img,contestInfo.bonusChipParamType_, -1);
						g.SetColor(AppData.COLOR_BLUE);
						g.DrawString(data.ChipModel.PARAM_NAME[contestInfo.bonusChipParamType_],bonusX+20,bonusY+2);
						apdat_.DrawNumImage(g, TYPE_ITEM_SHOP, AppData.NUM_PLUS, contestInfo.bonusValue_, string.Empty, bonusX+20+TYPE_SOUBI_KAIHATSU_CONFIRM,bonusY+3, 0,Graphics.LEFT);
					}
				}
				
				// pageSize is fixed at 2, so the scrollbar and the two arrow touches are always
				// added. The arrows bob 0 to 3 pixels with loopCounter_%20/5.
				int pageSize = 2;
				if( pageSize>1 ){
					apdat_.DrawVerticalScroll01(g,gr[WNDRET_BOX_RIGHT]+2,listY+TYPE_NENMATSU_RANKING,8,14,page_,pageSize);
					surface.GameView.AddTouch(g,TYPE_NEW_SOUBI,gr[WNDRET_BOX_RIGHT]+7,listY+10-loopCounter_%20/5,apdat_.resCom_.seb[TYPE_HUKUSOU_SENTAKU1],2,TYPE_SHOP_MENU,TouchOption.Create(2).Margin(20,20,20,20));
					surface.GameView.AddTouch(g,TYPE_NEW_SOUBI,gr[WNDRET_BOX_RIGHT]+7,gr[WNDRET_BOX_BOTTOM]-10+loopCounter_%20/5,apdat_.resCom_.seb[TYPE_HUKUSOU_SENTAKU1],3,TYPE_GET_ITEM,TouchOption.Create(2).Margin(20,20,20,20));
				}
				apdat_.DrawTitleBar01(g, gr[WNDRET_BOX_LEFT]+gr[WNDRET_BOX_WIDTH]/2, gr[WNDRET_BOX_TOP]-5,contestInfo.name_);
				string[] lts = new string[]{LT("参加する"),LT("戻る")};
				// While any contest is running, only a close button is offered. Otherwise the join
				// and back buttons are shown, and for a contest whose state_ is 2 both are dimmed
				// and register no touch.
				if( apdat_.contest_!=null ){
					lts = new string[]{LT("閉じる")};
				}
				
				int itemW1 = AISYOU_DETAIL_LIST_H;
				int itemH1 = 33;
				int itemW2 = itemW1+6;
				int itemX2 = gr[WNDRET_BOX_LEFT]+(gr[WNDRET_BOX_WIDTH]-itemW2*lts.Length+(itemW2-itemW1))/2;
				int itemY2 = gr[WNDRET_BOTTOM]-TYPE_SOUBI_KAIHATSU;

				for( int xi=0; xi<lts.Length; xi++ ){
					if( apdat_.contest_!=null ){
						apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, itemX2+itemW2*xi, itemY2, apdat_.resInterface_.img, 0, -1);
						TextLayout.Draw(g, lts[xi],
							itemX2+itemW2*xi, itemY2,itemW1,itemH1-3,
							Graphics.GetColorOfRGB(0,0,0),
							1,34
						);
					}else{
						if( contestInfo.state_==2 ){
							g.SetRenderMode( Graphics.RM_NORMAL, 128, 127 );
						}
						apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, itemX2+itemW2*xi, itemY2, apdat_.resInterface_.img, 0, -1);
						TextLayout.Draw(g, lts[xi],
							itemX2+itemW2*xi, itemY2,itemW1,itemH1-3,
							Graphics.GetColorOfRGB(0,0,0),
							1,34
						);
						if( contestInfo.state_==2 ){
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
							continue;
						}
					}
					surface.GameView.AddTouch(g,36,itemX2+itemW2*xi,itemY2,itemW1,itemH1,131072|(100+xi),TouchOption.Create().Margin(0,0,0,0));
				}
			}else if( type_==67 ){
				int[] gr = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, LT("コンテストに参加しますか？"), 16, 5, TYPE_NEW_HATAKE, 0);

				data.ContestData contestInfo = contestData_;
				
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(contestInfo.name_,gr[WNDRET_LEFT]+gr[WNDRET_WIDTH]/2,gr[WNDRET_TOP]+26, Graphics.HCENTER);
				int tw = g.StringWidth(contestInfo.name_);
				apdat_.resCom_.seb[125].DrawFrame(g, gr[WNDRET_LEFT]+(gr[WNDRET_WIDTH]-tw)/2-TYPE_AISYOU_LIST,gr[WNDRET_TOP]+26-4, apdat_.resCom_.img, contestInfo.icon_,-1);

				int listW = 208;
				int listH = 95;
				int listX = gr[WNDRET_LEFT]+(gr[WNDRET_WIDTH]-listW)/2;
				int listY = gr[WNDRET_TOP]+20+TYPE_AISYOU_DETAIL_LIST;
				int[] fr = apdat_.DrawBox2UVWH(g, listX,listY, listW,listH, 0);

				game.Map map = apdat_.scene_.GetTownMap();
				// A negative range_ means the whole map: the centre becomes 0,0 and the radius 99.
				// Otherwise the radius is (range_-1)/2, so range 5 gives 2 and range 1 gives 0.
				int xi = value0_;
				int yi = value1_;
				int radius = contestInfo.range_;
				if( radius<0 ){
					xi = 0;
					yi = 0;
					radius=99;
				}else{
					radius = (contestInfo.range_-1)/2;
				}
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(LT("審査対象の情報"),fr[0]+fr[2]/2,fr[1]+4, Graphics.HCENTER);
				
				string str=null;
				if( contestInfo.IsHatake() ){
					int num0 = 0;
					int num1 = 0;
					num0 = apdat_.GetAroundHatakeSyuruiNum(map, xi, yi, radius, contestInfo);
					num1 = apdat_.GetAroundHatakeNum(map, xi, yi, radius, contestInfo);
					str = StringUtil.Replace(LT("<0>種類　　<1>ﾏｽ"), num0+"\t"+num1);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(str,fr[0]+fr[2]/2,fr[1]+20, Graphics.HCENTER);
					
					int dx0 = 102;
					int dy0 = 20;
					// Shows the four parameter sums for raised items in a 2x2 grid, or facility
					// parameters 2 and 3 stacked in a centred column. Parameters that are not
					// judged show placeholders instead of numbers.
					for( int yii=0; yii<4; yii++ ){
						int xx = yii%2;
						int yy = yii/2;
						int dx=fr[0]+3+xx*(dx0-1);
						int dy=fr[1]+4+32+yy*(dy0-1);
						int[] bd = main.AppData.FillRect2(g,dx,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
						int hatakeType = xx+yy*2;
						int dataPara = 0;
						dataPara = apdat_.GetAroundHatakeParam(yii,map,xi, yi, radius, contestInfo);
						g.SetColor( AppData.COLOR_WHITE );
						if( contestInfo.GetShinsaParam(hatakeType)<=0 ){
							g.SetRenderMode( Graphics.RM_NORMAL,128,127);
						}
						apdat_.resCom_.seb[166].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, hatakeType,-1);
						g.DrawString(data.HatakeData.PARAM_NAME[hatakeType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
						if( contestInfo.GetShinsaParam(hatakeType)<=0 ){
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);

						}else{
							apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_TAIKAI_LIST, dy+2+3,0, 2);
						}
						g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
					}
				}else{
					int num0 = 0;
					int num1 = 0;
					num0 = apdat_.GetAroundBuildingSyuruiNum(map, xi, yi, radius);
					num1 = apdat_.GetAroundBuildingNum(map, xi, yi, radius);
					str = StringUtil.Replace(LT("<0>種類　　<1>ｺ"), num0+"\t"+num1);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(str,fr[0]+fr[2]/2,fr[1]+20, Graphics.HCENTER);
					
					int dx0 = 102;
					int dy0 = 20;
					for( int yii=0; yii<2; yii++ ){
						int dx=fr[0]+(fr[2]-dx0)/2;
						int dy=fr[1]+4+32+yii*(dy0-1);
						int[] bd = main.AppData.FillRect2(g,dx,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
						int chipType = 2+yii;
						int dataPara = 0;
						dataPara = apdat_.GetAroundBuildingParam(chipType,map,xi, yi, radius);
						g.SetColor( AppData.COLOR_WHITE );
						if( contestInfo.GetShinsaParam(chipType)<=0 ){
							g.SetRenderMode( Graphics.RM_NORMAL,128,127);
						}
						apdat_.resCom_.seb[165].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, chipType,-1);
						g.DrawString(data.ChipModel.PARAM_NAME[chipType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
						if( contestInfo.GetShinsaParam(chipType)<=0 ){
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
						}else{
							apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_TAIKAI_LIST, dy+2+3,0, 2);
						}
						g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
					}
				}
				
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(LT("過去最高"),fr[0]+3,fr[1]+TYPE_BUILD_GROUP_HATAKE_LIST);
				if( contestInfo.best_==-1 ){
					str = LT("記録がありません");
				}else{
					str = StringUtil.Replace(LT("<0>票"),""+contestInfo.best_);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString(str,fr[0]+fr[2]-20,fr[1]+TYPE_BUILD_GROUP_HATAKE_LIST, Graphics.RIGHT);
				// The contest comment is drawn in a 186-wide bubble placed right-aligned under the
				// box, with sprite 95 beside it. It is laid out with TextLayout using the bubble
				// rectangle returned by DrawFukidashiEvent.
				int dialogBoxW = 186;
				int[] dialog = apdat_.DrawFukidashiEvent(g, fr[0]+fr[2]-dialogBoxW,listY+listH,dialogBoxW,33);
				TextLayout.Draw(g, contestInfo.comment_,
					dialog[0], dialog[1],dialog[2], dialog[3],
					AppData.COLOR_BLACK,
					4,34
				);
				apdat_.resCom_.seb[95].DrawFrame(g,listX+9,listY+listH+6+TYPE_AISYOU_LIST-2+6,apdat_.resCom_.img,0,-1);
				string[] lts = new string[]{LT("参加する"),LT("取りやめる")};
				int itemW1 = AISYOU_DETAIL_LIST_H;
				int itemH1 = 33;
				int itemW2 = itemW1+6;
				int itemX2 = gr[WNDRET_BOX_LEFT]+(gr[WNDRET_BOX_WIDTH]-itemW2*lts.Length+(itemW2-itemW1))/2;
				int itemY2 = gr[WNDRET_BOTTOM]-TYPE_SOUBI_KAIHATSU;

				// Join and cancel buttons, with touch values 131072|100 and 131072|101.
				for( int xi1=0; xi1<lts.Length; xi1++ ){
					apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, itemX2+itemW2*xi1, itemY2, apdat_.resInterface_.img, 0, -1);
					TextLayout.Draw(g, lts[xi1],
						itemX2+itemW2*xi1, itemY2,itemW1,itemH1-3,
						Graphics.GetColorOfRGB(0,0,0),
						1,34
					);
					surface.GameView.AddTouch(g,36,itemX2+itemW2*xi1,itemY2,itemW1,itemH1,131072|(100+xi1),TouchOption.Create().Margin(0,0,0,0));
				}
			}else if( type_==86 ){
				int[] gr = DrawWindow(g,WINDOW_WIDTH,WINDOW_HEIGHT, LT("審査結果"), 16, 5, TYPE_NEW_HATAKE, 0);

				data.ContestData contestInfo = contestData_;
				
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(contestInfo.name_,gr[WNDRET_LEFT]+gr[WNDRET_WIDTH]/2,gr[WNDRET_TOP]+26, Graphics.HCENTER);
				int tw = g.StringWidth(contestInfo.name_);
				apdat_.resCom_.seb[125].DrawFrame(g, gr[WNDRET_LEFT]+(gr[WNDRET_WIDTH]-tw)/2-TYPE_AISYOU_LIST,gr[WNDRET_TOP]+26-4, apdat_.resCom_.img, contestInfo.icon_,-1);

				int listW = 208;
				int listH = 125;
				int listX = gr[WNDRET_LEFT]+(gr[WNDRET_WIDTH]-listW)/2;
				int listY = gr[WNDRET_TOP]+20+TYPE_AISYOU_DETAIL_LIST;
				int[] fr = apdat_.DrawBox2UVWH(g, listX,listY, listW,listH, 0);
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(LT("得票数の内訳"),fr[0]+fr[2]/2,fr[1]+4, Graphics.HCENTER);

				game.Map map = apdat_.scene_.GetTownMap();
				int xi = apdat_.contest_.xi_;
				int yi = apdat_.contest_.yi_;
				int radius = contestInfo.range_;
				if( radius<0 ){
					xi = 0;
					yi = 0;
					radius=99;
				}else{
					radius = (contestInfo.range_-1)/2;
				}
				
				int dx0 = 102;
				int dy0 = 20;
				// Four rows, each with a parameter cell and a vote cell beside it. Contests that
				// are not for raised items fill only the first two rows, with facility parameters
				// 2 and 3. Votes are read from shinsaTensuu_ using the same parameter index.
				for( int yii=0; yii<4; yii++ ){
					int dx=fr[0]+(fr[2]-dx0-dx0)/2;
					int dy=fr[1]+4+16+yii*(dy0-1);
					int[] bd=main.AppData.FillRect2(g,dx,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(233,134,95));
					int[] bd1=main.AppData.FillRect2(g,dx+dx0-1,dy,dx0,dy0,Graphics.GetColorOfRGB(241,213,177),Graphics.GetColorOfRGB(254,248,246));
					if( contestInfo.IsHatake() ){
						int hatakeType = yii;
						g.SetColor( AppData.COLOR_WHITE );
						if( contestInfo.GetShinsaParam(hatakeType)<=0 ){
							g.SetRenderMode( Graphics.RM_NORMAL,128,127);
						}
						apdat_.resCom_.seb[166].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, hatakeType,-1);
						g.DrawString(data.HatakeData.PARAM_NAME[hatakeType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
						int dataPara = apdat_.GetAroundHatakeParam(hatakeType,map, xi, yi, radius, contestInfo);
						if( contestInfo.GetShinsaParam(hatakeType)<=0 ){
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
						}else{
							apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_RESIDENT_MENU+10, dy+2+3,0, 2);
							g.SetColor(AppData.COLOR_BLACK);
							string tx = StringUtil.Replace(LT("<0>票"), ""+apdat_.contest_.shinsaTensuu_[hatakeType]);
							TextLayout.Draw(g, tx,
								bd1[0],bd1[1],bd1[2],bd1[3], 
								AppData.COLOR_BLUE,
								0,34
							);
						}
						g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
					}else{
						if( yii<2 ){
							int chipType = 2+yii;
							g.SetColor( AppData.COLOR_WHITE );
							if( contestInfo.GetShinsaParam(chipType)<=0 ){
								g.SetRenderMode( Graphics.RM_NORMAL,128,127);
							}
							apdat_.resCom_.seb[165].DrawFrame(g, dx+2,dy+2, apdat_.resCom_.img, chipType,-1);
							g.DrawString(data.ChipModel.PARAM_NAME[chipType],dx+2+TYPE_BUILD_GROUP_LIST+1,dy+2+2);
							int dataPara = apdat_.GetAroundBuildingParam(chipType,map, xi, yi, radius);
							if( contestInfo.GetShinsaParam(chipType)<=0 ){
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
								apdat_.resNum_.seb[20].DrawFrame(g, dx+2+TYPE_TAIKAI_LIST-8,bd[1]+(bd[3]-10)/2, apdat_.resNum_.img,TYPE_BUILD_INFO, -1);
							}else{
								apdat_.DrawNumImage(g, 6, string.Empty, dataPara, string.Empty, dx+2+TYPE_RESIDENT_MENU+10, dy+2+3,0, 2);
								g.SetColor(AppData.COLOR_BLUE);
								string tx = StringUtil.Replace(LT("<0>票"), ""+apdat_.contest_.shinsaTensuu_[chipType]);
								TextLayout.Draw(g, tx,
									bd1[0],bd1[1],bd1[2],bd1[3], 
									AppData.COLOR_BLUE,
									0,34
								);
							}
							g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
						}
					}
				}
				
				// A value2_ of 0 shows the winning message, and any other value shows the
				// try-again text in red.
				if( value2_==0 ){
					TextLayout.Draw(g, LT("優勝おめでとうございます！！"),
						fr[0]+TYPE_BUILD_INFO, fr[1]+fr[3]-26,fr[2]-TYPE_BUILD_INFO, 24,
						AppData.COLOR_BLACK,
						1,34
					);
				}else{
					TextLayout.Draw(g, LT("<co=255,0,0>また挑戦しましょう。</co>"),
						fr[0]+TYPE_BUILD_INFO, fr[1]+fr[3]-26,fr[2]-TYPE_BUILD_INFO, 24,
						AppData.COLOR_BLACK,
						1,34
					);
				}
				string[] lts = new string[]{LT("閉じる")};
				int itemW1 = AISYOU_DETAIL_LIST_H;
				int itemH1 = 33;
				int itemW2 = itemW1+6;
				int itemX2 = gr[WNDRET_BOX_LEFT]+(gr[WNDRET_BOX_WIDTH]-itemW2*lts.Length+(itemW2-itemW1))/2;
				int itemY2 = gr[WNDRET_BOTTOM]-TYPE_SOUBI_KAIHATSU;

				for( int xi1=0; xi1<lts.Length; xi1++ ){
					apdat_.resInterface_.seb[TYPE_SHOP_MENU].DrawFrame(g, itemX2+itemW2*xi1, itemY2, apdat_.resInterface_.img, 0,-1);
					TextLayout.Draw(g, lts[xi1],
						itemX2+itemW2*xi1, itemY2,itemW1,itemH1-3,
						Graphics.GetColorOfRGB(0,0,0),
						1,34
					);
					surface.GameView.AddTouch(g,36,itemX2+itemW2*xi1,itemY2,itemW1,itemH1,131072|(100+xi1),TouchOption.Create().Margin(0,0,0,0));
				}
			}else if( type_==TYPE_CONTEST_RESULT ){
				int spUi = eventIds_[0];
				int MSG_H1 = resEvents_[spUi].seb[5].GetSprite(0,0)[5];
				int y0 = 0;
				int y1 = 0;
				// In landscape the banner is centred vertically and its bottom part is anchored at
				// the game height. In portrait it is centred below the top bar, and the bottom
				// part sits MSG_H1 below its top.
				if( view_.GetGameWidth()>view_.GetGameHeight() ){
					y0 = (view_.GetGameHeight()-MSG_H1)/2;
					y1 = view_.GetGameHeight();
				}else{
					y0 = (view_.GetGameHeight()-MSG_H1-apdat_.GetTopBarHeight())/2+apdat_.GetTopBarHeight();
					y1 = y0+MSG_H1;
				}
				
				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth()/2,y0, resEvents_[spUi].img, 0, 0);
				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth()/2,y1, resEvents_[spUi].img, 0, 2);
				
				data.ContestData contestInfo = apdat_.contest_.data_;
				
				int[] bs = resEvents_[spUi].seb[5].GetSprite(0,1);
				int tx = view_.GetGameWidth()/2+bs[6];
				int ty = y0+bs[7];
				TextLayout.Draw(g, contestInfo.name_,
					tx,
					ty,
					bs[4],bs[5],
					AppData.COLOR_BLACK,
					0,34
				);
				
				int topTx = 0;
				int topTy = 0;
				// Each candidate faces according to which side of x 120 it stands on. From step_ 4
				// the winner plays a looping cheer, while the others stop on the last frame of
				// another animation.
				for( int xi=0; xi<ary1_.Size(); xi++ ){
					game.Human friend = (game.Human)ary1_.ElementAt(xi);
					int anime = TYPE_SHOP_MENU;
					if( friend.x_>120 ){ anime=TYPE_BUILD_GROUP_LIST; }
					int anix = -1;
					int frame0 = 0;
					if( step_>=4 ){
						if( xi==value2_ ){
							anix = 0;
							anime=TYPE_INFO_MENU;
							if( friend.x_>120 ){ anime=50; }
							frame0=frame_%apdat_.resBody_.seb[anime].GetMaxFrame();
						}else{
							anime=TYPE_CHARA_CATEGORY_LIST;
							if( friend.x_>120 ){ anime=TYPE_HUKUSOU_MENU; }
							frame0 = apdat_.resBody_.seb[anime].GetMaxFrame()-1;
						}
					}else{
						frame0 = frame_%apdat_.resBody_.seb[anime].GetMaxFrame();
					}
					int drawX = (view_.GetGameWidth()-240)/2+(int)friend.x_;
					// The winner is drawn between part 0 and part 1 of event sprite 11, so the
					// effect frames it from behind and in front.
					if( step_>=4 && xi==value2_ ){
						resEvents_[spUi].seb[11].DrawFrame(g, drawX,y0+friend.y_, resEvents_[spUi].img, 0,0);
					}
					friend.Draw(g, drawX, y0+friend.y_,anime, frame0, anix,null);
					
					// frame is the GetFig value of the winner's total, and it limits how many
					// digit steps show the second list's upper digits.
					int frame = main.AppData.GetFig(list1_[value2_]);
					int efWidth0 = apdat_.resNum_.seb[0].GetBoundingRect(0)[2];
					int ftx1 = drawX+frame*efWidth0/2;
					int fty1 = y0+(int)friend.y_-32;
					if( xi==0 ){
						// Frame() advances sprite 36 once per draw, because it runs only for the
						// first candidate, and the sprite bobs with update_/10%2.
						apdat_.resCom_.seb[36].Frame();
						apdat_.resCom_.seb[36].Draw(g, drawX,y0+(int)friend.y_-TYPE_SOUBI_HENKOU+(update_/10%2), apdat_.resCom_.img, -1);
					}
					// During step_ 3 the totals count up one digit every 20 frames after frame_
					// 20. frame3 is the number of digits already settled and frame2 is the frame
					// within the current step. For frame_ 45, frame3 is 1 and frame2 is 5. Before
					// frame_ 40, division truncates toward zero, so frame3 is 0 and list2_ is
					// shown unchanged.
					if( step_<3 ){
					}else if( step_==3 ){
						int frame1 = main.AppData.GetFig(list1_[xi]);
						int frame3 = (frame_-20)/20;
						int frame2 = frame_-20-frame3*20;
						if( frame3>0 ){
							int frame0_ = 1;
							for( int frame0__=0; frame0__<frame3; frame0__++ ){
								frame0_*=10;
							}
							// frame0_ is 10 to the power frame3. wew keeps list1_'s lower frame3
							// digits, and few keeps list2_'s digits above them. With list1_ 345,
							// list2_ 120 and frame3 1, wew is 5 and few is 12, and the two are
							// drawn one after the other, chained through the returned x.
							int wew = (list1_[xi]%frame0_);
							int few = (list2_[xi]/frame0_);
							int fx = ftx1;
							fx = apdat_.DrawNumImage(g, 0, string.Empty, wew, string.Empty, fx, fty1, 0,36);
							if( frame3<frame ){
								// When wew has a lower GetFig value than frame3, zeros are drawn
								// to fill the gap. With list1_ 305 and frame3 2, wew is 5, so one
								// 0 is added.
								if( main.AppData.GetFig(wew)<frame3 ){
									for( int ggt=main.AppData.GetFig(wew); ggt<frame3; ggt++ ){
										fx = apdat_.DrawNumImage(g, 0, string.Empty, 0, string.Empty, fx, fty1, 0,36);
									}
								}
							}
							if( frame3<frame ){
								fx = apdat_.DrawNumImage(g, 0, string.Empty, few, string.Empty, fx, fty1, 0,36);
							}
							// For the first 10 frames of each step, the newest digit pops in at a
							// scale easing from 200 to 100. dameWi = wew/(frame0_/10) takes that
							// digit: list1_ 345 at frame3 2 gives 45/10 = 4.
							if( frame2>=0 && frame2<10 && frame3<=frame1 ){
								int dameWi = wew/(frame0_/10);
								int px = ftx1-frame3*efWidth0+efWidth0/2;
								int py = Graph.Easing(200,100 , 10, frame2, 0);
								apdat_.DrawNumImageScale(g, 0, string.Empty, dameWi, string.Empty, px, fty1, 0,34,py);
							}
						}else{
							apdat_.DrawNumImage(g, 0, string.Empty, list2_[xi], string.Empty, ftx1, fty1, 0,36);
						}
					}else if( xi==value2_ ){
						apdat_.DrawNumImage(g, 0, string.Empty, list1_[xi], string.Empty, ftx1, fty1, 0,TYPE_RESIDENT_MENU);
					}else{
						apdat_.DrawNumImage(g, 0, string.Empty, list1_[xi], string.Empty, ftx1, fty1, 0,36);
					}
					// Saves the winner's position for the crown animation drawn after the loop.
					if( xi==value2_ ){
						topTx = drawX;
						topTy = (int)friend.y_;
					}
					if( step_>=4 && xi==value2_ ){
						resEvents_[spUi].seb[11].DrawFrame(g, drawX,y0+friend.y_, resEvents_[spUi].img, 0,1);
					}
				}
				
				// Event sprite 2 plays once over the winner and then holds its last frame. From
				// step_ 5 it is pinned to that last frame.
				if( step_>=4 ){
					int frame0 = main.AppData.ClampMax(frame_, resEvents_[spUi].seb[2].GetMaxFrame()-1);
					if( step_>4 ){ 
						frame0=resEvents_[spUi].seb[2].GetMaxFrame()-1;
					}
					resEvents_[spUi].seb[2].DrawFrame(g, topTx,y0+topTy-TYPE_INFO_MENU, resEvents_[spUi].img, frame0,-1);
					
					// When the winner is candidate 0, a banner widens over 20 frames after sprite
					// 2 finishes, with px keeping it centred. From step_ 5, frame1 is fixed at 20
					// so the banner is fully open.
					if( value2_==0 ){
						if( frame_>=resEvents_[spUi].seb[2].GetMaxFrame() || step_>4 ){ 
							int frame1 = frame_-resEvents_[spUi].seb[2].GetMaxFrame();
							if( step_>4 ){ 
								frame1=20;
							}
							int frame2 = Graph.Easing(0, resEvents_[spUi].seb[4].GetBoundingRect()[2], 20, frame1, 80);
							int px = VIEW_W/2+(resEvents_[spUi].seb[4].GetBoundingRect()[2]-frame2)/2;
							apdat_.DrawSebScale(g, px,y0+42, resEvents_[spUi].seb[4],0,frame2,-1);
						}
					}
				}
				
				// Step 0 fades in from black over 10 frames across the 240-wide stage, then sets
				// the render mode back.
				if( step_==0 ){
					int col = Graph.Easing(255, 0, 10, frame_, 0);
					g.SetRenderMode( Graphics.RM_STRETCH_COLOR_MUL, col, 255-col );
					g.SetColor(AppData.COLOR_BLACK);
					g.FillRect( (view_.GetGameWidth()-240)/2, y0, WINDOW_WIDTH, MSG_H1);
					g.SetRenderMode( Graphics.RM_NORMAL, 255, 0 );
				}
				
				// The border parts of sprite 5 are drawn last so they cover the candidates. y0 is
				// clamped at 0 so the top parts stay on screen when the banner is taller than the
				// view.
				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth()/2,y0<0?0:y0, resEvents_[spUi].img, 0,3);
				resEvents_[spUi].seb[5].DrawFrame(g, 0,y0<0?0:y0, resEvents_[spUi].img, 0,4);

				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth(),y0<0?0:y0, resEvents_[spUi].img, 0,5);
				resEvents_[spUi].seb[5].DrawFrame(g, 0,y1, resEvents_[spUi].img, 0,6);
				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth(),y1, resEvents_[spUi].img, 0,7);
				resEvents_[spUi].seb[5].DrawFrame(g, view_.GetGameWidth()/2,y1, resEvents_[spUi].img, 0,8);

				bs = resEvents_[spUi].seb[5].GetSprite(0,9);
				int tx1 = view_.GetGameWidth()/2+bs[6];
				int ty1 = y1+bs[7];
				// The message is drawn at part 9's offset only when textLay_ exists, and the
				// marker appears once frame2_ is positive.
				if( textLay_!=null ){
					textLay_.Draw(g, tx1,ty1);
				}
				if( frame2_>0 ){
					apdat_.resCom_.seb[8].Draw(g, tx1+bs[4]-10,ty1+bs[5]-3, apdat_.resCom_.img, -1);
				}
				surface.GameView.AddTouch(2);
				
			}else{
				// Any type_ not matched above is drawn by _draw3. A new type needs a branch either
				// here or there.
				_draw3(g);
			}
        }
    }
}
