// Stands in for the framework's build flags: no debug output, trial version.
namespace bririlin.common.cfg
{
	public static class Config
	{
		public static bool PRINT = false;
		public static bool DEBUG = false;
		public static bool DEBUG_CMD = false;
		public static bool TRIAL_VERSION = true;
	}
}
