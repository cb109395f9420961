namespace game
{
	// A job rank-up challenge; only one runs at a time (AppData.rankup_).
	public class Rankup
	{
		public Human human_;

		public Rankup(Human human)
		{
			human_ = human;
		}
	}
}
