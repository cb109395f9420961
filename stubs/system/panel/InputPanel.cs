// Stands in for the phone's text-input panel: waits for the console host's `text` command.
namespace system.panel
{
	public class InputPanel
	{
		private static InputPanel pending_;

		private string title_;
		private int maxLen_;
		private string itemName_;
		private kfw.panel.MainPanel.OnFinishMethod finish_;

		public InputPanel(string title, string initial, int maxLen, int mode)
		{
			title_ = title;
			maxLen_ = maxLen;
		}

		public InputPanel(string title, string initial, int maxLen, int mode, object extra) : this(title, initial, maxLen, mode)
		{
		}

		// The panel waiting for input, or null.
		public static InputPanel GetPending()
		{
			return pending_;
		}

		public static void ClearPending()
		{
			pending_ = null;
		}

		public string GetTitle()
		{
			return itemName_ ?? title_;
		}

		public void SetItemName(string name)
		{
			itemName_ = name;
		}

		public void Show(bririlin.unity.ui.Canvas canvas, kfw.panel.MainPanel.OnFinishMethod finish)
		{
			finish_ = finish;
			pending_ = this;
		}

		// Ends the input with text (null = cancelled), cut to maxLen half-width units
		// (a full-width character counts two).
		public void Finish(string text)
		{
			pending_ = null;
			if (text != null)
			{
				int units = 0;
				int n = 0;
				while (n < text.Length)
				{
					char c = text[n];
					units += c < 0x100 || (c >= 0xFF61 && c <= 0xFF9F) ? 1 : 2;
					if (units > maxLen_)
					{
						break;
					}
					n++;
				}
				text = text.Substring(0, n);
			}
			finish_(text);
		}
	}
}
