// Stands in for java.util.Vector<T>: a Vector whose element getters return T.
namespace java.util
{
	public class Vector<T> : Vector
	{
		public new T ElementAt(int index)
		{
			return (T) items_[index];
		}

		public new T FirstElement()
		{
			return (T) items_[0];
		}
	}
}
