// Stands in for the framework's screen drawing: records the strings and numbers drawn, draws no pixels.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;
		public const int TOP = 16;
		public const int VCENTER = 32;
		public const int BOTTOM = 64;
		public const int RM_NORMAL = 0;
		public const int RM_STRETCH_COLOR_MUL = 1;

		private List<string> drawn_ = new List<string>();
		private int originX_;
		private int originY_;
		private List<int> fonts_ = new List<int>();

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public static void SetImageExpand(float scale)
		{
		}

		// The texts and numbers drawn since the frame began, in draw order.
		public string[] GetDrawn()
		{
			return drawn_.ToArray();
		}

		// Called by the host at the start of each frame.
		public void Clear()
		{
			drawn_.Clear();
			originX_ = 0;
			originY_ = 0;
			fonts_.Clear();
		}

		public void SetColor(int color)
		{
		}

		public void SetColor(int r, int g, int b)
		{
		}

		public void FillRect(float x, float y, float w, float h)
		{
		}

		public void DrawRect(float x, float y, float w, float h)
		{
		}

		public void DrawImage(Image img, float x, float y)
		{
		}

		public void DrawString(string s, float x, float y)
		{
			drawn_.Add(s ?? "");
		}

		public void DrawString(string s, float x, float y, int anchor)
		{
			drawn_.Add(s ?? "");
		}

		public void DrawString(long n, float x, float y, int anchor)
		{
			drawn_.Add(n.ToString());
		}

		public void DrawString(string font, string s, float x, float y)
		{
			drawn_.Add(s ?? "");
		}

		public void DrawString(string font, string s, float x, float y, int anchor)
		{
			drawn_.Add(s ?? "");
		}

		public void DrawStringBold(string s, float x, float y, int anchor)
		{
			drawn_.Add(s ?? "");
		}

		public void DrawStringBold(string s, float x, float y, int color, int anchor)
		{
			drawn_.Add(s ?? "");
		}

		// Records text drawn by TextLayout.
		public void Record(string s)
		{
			drawn_.Add(s ?? "");
		}

		// Half-width characters are half the font size wide, others the full size.
		public int StringWidth(string s)
		{
			int size = fonts_.Count > 0 ? fonts_[fonts_.Count - 1] : 12;
			int w = 0;
			foreach (char c in s ?? "")
			{
				bool half = c < 0x100 || (c >= 0xFF61 && c <= 0xFF9F);
				w += half ? size / 2 : size;
			}
			return w;
		}

		public void ClipRect(float x, float y, float w, float h, bool push)
		{
		}

		public void PopClip()
		{
		}

		public void SetClip(int x, int y, int w, int h)
		{
		}

		public void ClearClip()
		{
		}

		public void PushImageClip(float x, float y, float w, float h)
		{
		}

		public void PopImageClip()
		{
		}

		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX()
		{
			return originX_;
		}

		public int GetOriginY()
		{
			return originY_;
		}

		public void SetRenderMode(int mode, int src, int dst)
		{
		}

		public void PushBlendMode(int mode, int r, int g, int b, int a)
		{
		}

		public void PopBlendMode()
		{
		}

		public void PushFont(int size)
		{
			fonts_.Add(size);
		}

		public void PopFont()
		{
			if (fonts_.Count > 0)
			{
				fonts_.RemoveAt(fonts_.Count - 1);
			}
		}
	}
}
