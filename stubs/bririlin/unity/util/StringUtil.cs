// Stands in for the framework's string helpers: placeholder replacement and splitting.
namespace bririlin.unity.util
{
	public static class StringUtil
	{
		// Tab-separated piece i of args replaces every "<i>" in text.
		public static string Replace(string text, string args)
		{
			string[] pieces = args.Split('\t');
			for (int i = 0; i < pieces.Length; i++)
			{
				text = text.Replace("<" + i + ">", pieces[i]);
			}
			return text;
		}

		public static string Replace(string text, string from, string to)
		{
			return text.Replace(from, to);
		}

		public static string[] Split(string text, string sep)
		{
			return text.Split(new string[] { sep }, System.StringSplitOptions.None);
		}
	}
}
