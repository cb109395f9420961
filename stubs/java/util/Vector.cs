// Stands in for java.util.Vector.
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		protected List<object> items_ = new List<object>();

		public int Size()
		{
			return items_.Count;
		}

		public object ElementAt(int index)
		{
			return items_[index];
		}

		public object FirstElement()
		{
			// Empty throws ArgumentOutOfRangeException, not NoSuchElementException.
			return items_[0];
		}

		public void AddElement(object o)
		{
			items_.Add(o);
		}

		public void InsertElementAt(object o, int index)
		{
			items_.Insert(index, o);
		}

		public void SetElementAt(object o, int index)
		{
			items_[index] = o;
		}

		// Same as SetElementAt: element first, index second.
		public void Set(object o, int index)
		{
			// Returns nothing, while Java's set returns the element it replaced.
			SetElementAt(o, index);
		}

		public void RemoveElementAt(int index)
		{
			items_.RemoveAt(index);
		}

		public bool RemoveElement(object o)
		{
			return items_.Remove(o);
		}

		public void RemoveAllElements()
		{
			items_.Clear();
		}

		public bool Contains(object o)
		{
			return items_.Contains(o);
		}

		public int IndexOf(object o)
		{
			return items_.IndexOf(o);
		}
	}
}
