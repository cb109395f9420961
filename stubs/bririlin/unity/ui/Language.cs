// Stands in for the framework's language setting: Japanese unless english_ is set.
namespace bririlin.unity.ui
{
	public static class Language
	{
		public static bool english_ = false;

		public static bool Japanese()
		{
			return !english_;
		}

		public static bool English()
		{
			return english_;
		}
	}
}
