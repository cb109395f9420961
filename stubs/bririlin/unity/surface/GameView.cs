// Stands in for the framework's game view: screen size and the touch areas of the last drawn frame.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.surface
{
	public class GameView
	{
		public const int NO_VALUE = -1;

		// One registered area: x, y, w, h (margins included), value, kind, extend.
		public class Area
		{
			public int x_, y_, w_, h_, value_, kind_, extend_;
		}

		private static GameView instance_ = new GameView();

		private List<Area> areas_ = new List<Area>();
		private Area pressed_;
		private Area touching_;
		private int touchDown_ = -1;
		private int phase_;
		private bool cancelled_;

		public static GameView GetInstance()
		{
			return instance_;
		}

		public static void AddTouch(int kind)
		{
			Add(kind, 0, 0, 240, 400, NO_VALUE, null);
		}

		public static void AddTouch(int kind, TouchOption opt)
		{
			Add(kind, 0, 0, 240, 400, NO_VALUE, opt);
		}

		public static void AddTouch(int kind, int value, TouchOption opt)
		{
			Add(kind, 0, 0, 240, 400, value, opt);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value)
		{
			Add(kind, g.GetOriginX() + x, g.GetOriginY() + y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, Seb sprite, int frame, int value)
		{
			Add(kind, g.GetOriginX() + x, g.GetOriginY() + y, 32, 32, value, null);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value, TouchOption opt)
		{
			Add(kind, g.GetOriginX() + x, g.GetOriginY() + y, w, h, value, opt);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, Seb sprite, int frame, int value, TouchOption opt)
		{
			Add(kind, g.GetOriginX() + x, g.GetOriginY() + y, 32, 32, value, opt);
		}

		private static void Add(int kind, int x, int y, int w, int h, int value, TouchOption opt)
		{
			Area a = new Area();
			int[] m = opt != null ? opt.margin_ : new int[4];
			a.x_ = x - m[0];
			a.y_ = y - m[1];
			a.w_ = w + m[0] + m[2];
			a.h_ = h + m[1] + m[3];
			a.value_ = value;
			a.kind_ = kind;
			a.extend_ = opt != null ? opt.extend_ : -1;
			instance_.areas_.Add(a);
		}

		public int GetGameWidth()
		{
			return 240;
		}

		public int GetGameHeight()
		{
			return 400;
		}

		// 1 portrait, 2 landscape.
		public int GetOrientation()
		{
			return GetGameWidth() > GetGameHeight() ? 2 : 1;
		}

		public Area[] GetAreas()
		{
			return areas_.ToArray();
		}

		// True while the current touch started on an area of group kind.
		public bool CheckFirstTouch(int kind)
		{
			return touching_ != null && touching_.kind_ == kind;
		}

		public int GetTouchDown()
		{
			return touchDown_;
		}

		public int GetTouchExtend()
		{
			return touching_ != null ? touching_.extend_ : -1;
		}

		// The host's press at x, y: the last registered area containing it wins. False if none does.
		public bool Press(int x, int y)
		{
			pressed_ = null;
			for (int i = areas_.Count - 1; i >= 0 && pressed_ == null; i--)
			{
				Area a = areas_[i];
				if (x >= a.x_ && y >= a.y_ && x < a.x_ + a.w_ && y < a.y_ + a.h_)
				{
					pressed_ = a;
				}
			}
			return pressed_ != null;
		}

		// Starts a frame: a waiting press goes down; a touch that was down is released and
		// returns the key bits the release sends to the Canvas.
		public int Latch()
		{
			touchDown_ = -1;
			int keys = 0;
			if (phase_ == 1)
			{
				phase_ = 2;
				if (!cancelled_)
				{
					keys = GetReleaseKeys(touching_);
				}
			}
			else if (pressed_ != null)
			{
				touching_ = pressed_;
				pressed_ = null;
				phase_ = 1;
				touchDown_ = touching_.value_;
			}
			else
			{
				touching_ = null;
				phase_ = 0;
			}
			cancelled_ = false;
			areas_.Clear();
			return keys;
		}

		// A form opened on the press frame does not get the release.
		internal void CancelRelease()
		{
			if (phase_ == 1)
			{
				cancelled_ = true;
			}
		}

		public void Reset()
		{
			areas_.Clear();
			pressed_ = null;
			touching_ = null;
			touchDown_ = -1;
			phase_ = 0;
			cancelled_ = false;
		}

		private static int GetReleaseKeys(Area a)
		{
			if (a.extend_ >= 0 && a.extend_ >> 16 == 1)
			{
				return 1 << (a.extend_ & 31);
			}
			// 131072|n (select_) and 786432|n (select2_: banner, high-score box) confirm on release.
			if (a.value_ == NO_VALUE || a.value_ >> 16 == 2 || a.value_ >> 16 == 12)
			{
				return 1048576;
			}
			if (a.value_ >= 0 && a.value_ < 65536)
			{
				return 1 << (a.value_ & 31);
			}
			if (a.value_ >> 16 == 1)
			{
				return 1 << (a.value_ & 31);
			}
			return 0;
		}
	}
}
