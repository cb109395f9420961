// Stands in for the online ranking service: records which ranking was asked for.
using bririlin.unity.host;

namespace lobi
{
	public class MyLobi
	{
		public const int RANKING_NUMBER_PLAY_POINT = 1;

		private static MyLobi instance_ = new MyLobi();

		public static MyLobi GetInstance()
		{
			return instance_;
		}

		// mode 1 shows the ranking rankingNumber.
		public void Open(int mode, int rankingNumber)
		{
			ConsoleHost.Ask("ranking id " + rankingNumber + " mode " + mode);
		}
	}
}
