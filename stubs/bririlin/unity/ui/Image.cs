// Stands in for the framework's loaded image: a blank placeholder.
namespace bririlin.unity.ui
{
	public class Image
	{
	}
}
