// Stands in for the framework's build flags: no debug output, trial version.
namespace bririlin.common.cfg
{
	public static class Config
	{
		public static readonly bool PRINT = false;
		public static readonly bool DEBUG = false;
		public static readonly bool DEBUG_CMD = false;
		public static readonly bool TRIAL_VERSION = true;
	}
}
