// Stands in for the framework's typewriter text box: reveals text for real, records what is shown instead of drawing.
namespace bririlin.unity.ui
{
	public class TextLayout
	{
		private string text_ = "";
		private int shown_;
		private int speed_ = 2;

		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int n, int anchor)
		{
			g.Record(text);
		}

		public static void Draw(Graphics g, string text, float x, float y, int color, int anchor)
		{
			g.Record(text);
		}

		public void SetSize(int w, int h)
		{
		}

		public void SetLineSpace(int space)
		{
		}

		public void SetTextCheckSize(int size)
		{
		}

		public void SetColor(int color)
		{
		}

		public void SetSpeed(int speed)
		{
			speed_ = speed;
		}

		public void SetAnchor(int anchor)
		{
		}

		public void SetText(string text)
		{
			text_ = text ?? "";
			shown_ = 0;
		}

		public void Frame()
		{
			shown_ += speed_ > 0 ? speed_ : 1;
		}

		public void Flush()
		{
			shown_ = int.MaxValue;
		}

		public bool IsEnd()
		{
			return shown_ >= GetLength();
		}

		// The revealed part; <...> markup counts as no characters and is kept whole.
		public string GetVisibleText()
		{
			int n = 0;
			int i = 0;
			while (i < text_.Length)
			{
				if (text_[i] == '<')
				{
					int end = text_.IndexOf('>', i);
					if (end > i)
					{
						i = end + 1;
						continue;
					}
				}
				if (n >= shown_)
				{
					break;
				}
				n++;
				i++;
			}
			return text_.Substring(0, i);
		}

		private int GetLength()
		{
			int n = 0;
			for (int i = 0; i < text_.Length; i++)
			{
				int end = text_[i] == '<' ? text_.IndexOf('>', i) : -1;
				if (end > i)
				{
					i = end;
				}
				else
				{
					n++;
				}
			}
			return n;
		}

		public void Draw(Graphics g, float x, float y)
		{
			g.Record(GetVisibleText());
		}

		public void Draw(Graphics g, float x, float y, int offset)
		{
			g.Record(GetVisibleText());
		}
	}
}
