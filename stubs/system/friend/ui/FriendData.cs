// Stands in for the friend service's name check: printable text only.
using System.Globalization;

namespace system.friend.ui
{
	public static class FriendData
	{
		public static bool IsEffectiveRegistName(string name)
		{
			if (name == null)
			{
				return false;
			}
			foreach (char c in name)
			{
				switch (char.GetUnicodeCategory(c))
				{
					case UnicodeCategory.Control:
					case UnicodeCategory.Format:
					case UnicodeCategory.Surrogate:
					case UnicodeCategory.PrivateUse:
					case UnicodeCategory.OtherNotAssigned:
					case UnicodeCategory.LineSeparator:
					case UnicodeCategory.ParagraphSeparator:
						return false;
				}
			}
			return true;
		}
	}
}
