// Stands in for the analytics SDK: its quit call ends the console host.
using bririlin.unity.host;

public static class TalkingDataGA
{
	public static void DoSDKCallQuit()
	{
		ConsoleHost.Ask("sdk quit");
		ConsoleHost.quit_ = true;
	}
}
