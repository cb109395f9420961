// Stands in for the framework's debug log: writes to standard error.
namespace bririlin.unity.util
{
	public static class Log
	{
		public static void Info(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
