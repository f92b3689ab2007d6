// Stand-in for the port framework's java.util.Vector: a growable list with Java's method names.
// The typed Vector<T> is also a plain Vector, as the callers cast one to the other.
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		protected virtual int Count() { return items_.Count; }
		protected virtual object Get(int i) { return items_[i]; }
		protected virtual void Put(object o) { items_.Add(o); }
		protected virtual void Clear() { items_.Clear(); }
		protected virtual void RemoveAt(int i) { items_.RemoveAt(i); }

		private readonly List<object> items_ = new List<object>();

		public int Size() { return Count(); }
		public object ElementAt(int index) { return Get(index); }
		public object LastElement() { return Get(Count() - 1); }
		public void AddElement(object o) { Put(o); }
		public void RemoveAllElements() { Clear(); }
		public void RemoveElementAt(int index) { RemoveAt(index); }
	}

	public class Vector<T> : Vector
	{
		private readonly List<T> list_ = new List<T>();

		protected override int Count() { return list_.Count; }
		protected override object Get(int i) { return list_[i]; }
		/// <summary>
		/// Adding through the plain Vector casts to T, so an object of another type throws
		/// InvalidCastException, where Java's Vector accepts any object.
		/// </summary>
		protected override void Put(object o) { list_.Add((T)o); }
		protected override void Clear() { list_.Clear(); }
		protected override void RemoveAt(int i) { list_.RemoveAt(i); }

		public new T ElementAt(int index) { return list_[index]; }
		public new T LastElement() { return list_[list_.Count - 1]; }
		public void AddElement(T o) { list_.Add(o); }
		public void Add(T o) { list_.Add(o); }
		public void Add(int index, T o) { list_.Insert(index, o); }
		public void InsertElementAt(T o, int index) { list_.Insert(index, o); }
		public bool RemoveElement(T o) { return list_.Remove(o); }
	}
}
