// Stands in for the framework's panel base: only its finish callback type is used.
namespace kfw.panel
{
	public class MainPanel
	{
		public delegate void OnFinishMethod(string ret);
	}
}
