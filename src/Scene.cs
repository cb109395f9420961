namespace game
{
	public class Scene
	{
		Map town_;
		Map current_;

		public Scene(Map town)
		{
			town_ = town;
			current_ = town;
		}

		public Map GetTownMap()
		{
			return town_;
		}

		public Map GetCurrentMap()
		{
			return current_;
		}
	}
}
