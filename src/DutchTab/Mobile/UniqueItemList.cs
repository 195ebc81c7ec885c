using System;
using System.Collections;
using System.Collections.Generic;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// A list of unique items that raises Changed whenever an item is added or removed, or the
	/// list is cleared.
	/// </summary>
	internal class UniqueItemList<T> : IEnumerable<T>
		where T : UniqueItem
	{
		private List<T> m_items = new List<T>();

		public event EventHandler Changed;

		public int Count
		{
			get { return m_items.Count; }
		}

		public T this[int index]
		{
			get { return m_items[index]; }
		}

		public void Add(T item)
		{
			m_items.Add(item);
			OnChanged();
		}

		public bool Remove(T item)
		{
			if (m_items.Remove(item))
			{
				OnChanged();
				return true;
			}

			return false;
		}

		public void Clear()
		{
			m_items.Clear();
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		#region IEnumerable Members

		public IEnumerator<T> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		#endregion
	}
}
