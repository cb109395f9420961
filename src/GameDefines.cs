// Game-wide switches of this build (site link, side buttons, ads, SDK quit).
public static class GameDefines
{
	public static bool isOpenSite = true;
	public static string URL_SITE = "http://localhost/";
	public static bool isshowbutton = false;
	public static string[] siteArr = { "0", "0" };
	public static bool ADMOB_ENABLE = false;
	public static bool B_NeedCallSDKQuit = false;
}
