// Stands in for the framework's touch-area options: keeps the margins and the extend value that hit testing uses (no dragging).
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int extend_ = -1;
		public int[] margin_ = new int[4];

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flags)
		{
			return new TouchOption();
		}

		public static TouchOption Drag(int stepX, int stepY)
		{
			return new TouchOption();
		}

		public static TouchOption Drag(int x, int y, int w, int h, int stepsX, int stepsY)
		{
			return new TouchOption();
		}

		public TouchOption Margin(int l, int t, int r, int b)
		{
			margin_ = new int[] { l, t, r, b };
			return this;
		}

		public TouchOption Flag(int flag)
		{
			return this;
		}

		public TouchOption ExtendValues(int value)
		{
			extend_ = value;
			return this;
		}
	}
}
