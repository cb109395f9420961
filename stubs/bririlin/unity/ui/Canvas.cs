// Stands in for the framework's key input and soft keys; the console host feeds it one frame at a time.
using bririlin.unity.host;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		private static Canvas instance_ = new Canvas();

		private int state_;
		private int pulse_;
		private int repeat_;
		private int[] held_ = new int[32];
		private int softLeft_ = -1;
		private int softRight_ = -1;
		private int softPushed_ = -1;

		public static Canvas GetInstance()
		{
			return instance_;
		}

		public static void OpenBrowser(string url)
		{
			ConsoleHost.Ask("browser " + url);
		}

		// Takes this frame's pressed key bits and soft label (-1 for none).
		public void Latch(int keys, int softLabel)
		{
			pulse_ = keys & ~state_;
			state_ = keys;
			repeat_ = 0;
			for (int i = 0; i < 32; i++)
			{
				if ((keys & (1 << i)) == 0)
				{
					held_[i] = 0;
					continue;
				}
				held_[i]++;
				if (held_[i] == 1 || (held_[i] >= 11 && (held_[i] - 11) % 4 == 0))
				{
					repeat_ |= 1 << i;
				}
			}
			softPushed_ = softLabel;
		}

		public void Reset()
		{
			Latch(0, -1);
			softLeft_ = -1;
			softRight_ = -1;
		}

		public bool CheckKeyPulse(int bits)
		{
			return (pulse_ & bits) != 0;
		}

		public bool CheckKeyRepeat(int bits)
		{
			return (repeat_ & bits) != 0;
		}

		public bool CheckKeyState(int bits)
		{
			return (state_ & bits) != 0;
		}

		// The presses of this frame are used up: a form opened by them does not see them again.
		public void DecideKeyState()
		{
			pulse_ = 0;
			repeat_ = 0;
			softPushed_ = -1;
			surface.GameView.GetInstance().CancelRelease();
		}

		public void SetSoftLabels(int left, int right)
		{
			softLeft_ = left;
			softRight_ = right;
		}

		public int GetSoftLabel(int side)
		{
			return side == 0 ? softLeft_ : softRight_;
		}

		public bool IsShownSoftLabel(int n)
		{
			return n >= 0 && (n == softLeft_ || n == softRight_);
		}

		public bool IsPushSoftLabel(int n)
		{
			return n >= 0 && softPushed_ == n;
		}
	}
}
