/*
 * Holds one lazily created instance that loads the ban-word list once, and offers static helpers
 * that turn the columns of a split master-data row into trimmed strings, ints, int lists and int
 * pairs, with a missing or blank column read as empty or zero.
 */
using System.IO;

namespace data
{
	/// <summary>The ban-word list for names, and the column parsers of the master data rows.</summary>
	public class StreamingData
	{
		private static StreamingData instance_;
		private string[] banWords_;

		public static StreamingData GetInstance()
		{
			if (instance_ == null) {
				instance_ = new StreamingData();
			}
			return instance_;
		}

		private StreamingData()
		{
			banWords_ = File.ReadAllLines(main.AppData.ResPath("BanWord.txt"));
		}

		public bool CheckIfHaveBanWord(string s)
		{
			// Both sides are lowered invariantly, so matching ignores case; the first listed word
			// found inside s ends the scan.
			string low = s.ToLowerInvariant();
			foreach (string w in banWords_) {
				if (low.Contains(w.ToLowerInvariant())) {
					return true;
				}
			}
			return false;
		}

		internal static string Col(string[] cols, int i)
		{
			// An index past the end yields an empty column rather than an exception.
			return i < cols.Length ? cols[i].Trim() : "";
		}

		internal static int Int(string[] cols, int i)
		{
			string s = Col(cols, i);
			return s.Length == 0 ? 0 : int.Parse(s);
		}

		/// <summary>"1,2,3" -> {1,2,3}; empty -> {}.</summary>
		internal static int[] Ints(string[] cols, int i)
		{
			string s = Col(cols, i);
			if (s.Length == 0) {
				return new int[0];
			}
			string[] p = s.Split(',');
			int[] r = new int[p.Length];
			for (int k = 0; k < p.Length; k++) {
				r[k] = int.Parse(p[k]);
			}
			return r;
		}

		/// <summary>"0:5,1:3" -> {{0,5},{1,3}}.</summary>
		internal static int[][] Pairs(string[] cols, int i)
		{
			string s = Col(cols, i);
			if (s.Length == 0) {
				return new int[0][];
			}
			string[] p = s.Split(',');
			int[][] r = new int[p.Length][];
			for (int k = 0; k < p.Length; k++) {
				string[] ab = p[k].Split(':');
				r[k] = new int[] { int.Parse(ab[0]), int.Parse(ab[1]) };
			}
			return r;
		}
	}
}
