// Stands in for the framework's tweening helper: linear, clamped at both ends.
namespace bririlin.unity.graph
{
	public static class Graph
	{
		public static int Easing(int from, int to, int duration, int t, int ease)
		{
			if (t <= 0)
			{
				return from;
			}
			if (t >= duration)
			{
				return to;
			}
			return from + (to - from) * t / duration;
		}
	}
}
