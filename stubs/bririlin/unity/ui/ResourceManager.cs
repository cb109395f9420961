// Stands in for the framework's resource bank: 300 blank sprite sets and 300 blank images.
namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public Seb[] seb = new Seb[300];
		public Image[] img = new Image[300];

		public ResourceManager()
		{
			for (int i = 0; i < seb.Length; i++)
			{
				seb[i] = new Seb();
			}
			for (int i = 0; i < img.Length; i++)
			{
				img[i] = new Image();
			}
		}

		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame)
		{
		}
	}
}
