// Stands in for the framework's touch-area options: a builder that keeps its values.
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int flags_;
		public int extend_ = -1;
		public int[] margin_ = new int[4];
		public int[] drag_;

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flags)
		{
			TouchOption o = new TouchOption();
			o.flags_ = flags;
			return o;
		}

		public static TouchOption Drag(int stepX, int stepY)
		{
			TouchOption o = new TouchOption();
			o.drag_ = new int[] { 0, 0, 0, 0, stepX, stepY };
			return o;
		}

		public static TouchOption Drag(int x, int y, int w, int h, int stepsX, int stepsY)
		{
			TouchOption o = new TouchOption();
			o.drag_ = new int[] { x, y, w, h, stepsX, stepsY };
			return o;
		}

		public TouchOption Margin(int l, int t, int r, int b)
		{
			margin_ = new int[] { l, t, r, b };
			return this;
		}

		public TouchOption Flag(int flag)
		{
			flags_ |= flag;
			return this;
		}

		public TouchOption ExtendValues(int value)
		{
			extend_ = value;
			return this;
		}
	}
}
