// Stands in for the framework's sprite set (an element of ResourceManager.seb): blank, two frames (so a countdown of GetMaxFrame() - 1 still runs), zero sizes.
namespace bririlin.unity.ui
{
	public class Seb
	{
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int part)
		{
		}

		public void Draw(Graphics g, float x, float y, Image[] img, int part)
		{
		}

		public void Frame()
		{
		}

		public int GetMaxFrame()
		{
			return 2;
		}

		public int[] GetBoundingRect()
		{
			return new int[4];
		}

		public int[] GetBoundingRect(int frame)
		{
			return new int[4];
		}

		public int[] GetSprite(int frame, int part)
		{
			return new int[8];
		}
	}
}
