/*
 * Holds the town map and returns it as both town and current map.
 */
namespace game
{
	public class Scene
	{
		Map town_;

		public Scene(Map town)
		{
			town_ = town;
		}

		public Map GetTownMap()
		{
			return town_;
		}

		public Map GetCurrentMap()
		{
			return town_;
		}
	}
}
