/*
 * Holds the items of an ImageBasedList, setting each added item's Parent to the owning list and
 * clearing it on removal. Every Add, successful Remove and Clear calls the owner's ItemsChanged,
 * which lays the list out again and repaints it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Items of an ImageBasedList; every change lays the list out again and repaints it.
	/// </summary>
	public class ImageBasedItemCollection : IEnumerable<ImageBasedItem>
	{
		#region Member Variables

		readonly ImageBasedList m_owner;
		readonly List<ImageBasedItem> m_items = new List<ImageBasedItem>();

		#endregion

		#region Constructors

		internal ImageBasedItemCollection(ImageBasedList owner)
		{
			m_owner = owner;
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return m_items.Count; }
		}

		public ImageBasedItem this[int index]
		{
			get { return m_items[index]; }
		}

		#endregion

		#region Methods

		public void Add(ImageBasedItem item)
		{
			if(item == null)
			{
				throw new ArgumentNullException("item");
			}

			// An item already in the collection is not checked for and would be listed twice.
			item.Parent = m_owner;
			m_items.Add(item);
			m_owner.ItemsChanged();
		}

		public bool Remove(ImageBasedItem item)
		{
			if(!m_items.Remove(item))
			{
				return false;
			}

			// Parent is cleared before ItemsChanged so that it drops the item if it was selected
			// or pressed.
			item.Parent = null;
			m_owner.ItemsChanged();
			return true;
		}

		public void Clear()
		{
			foreach(ImageBasedItem item in m_items)
			{
				// Cleared first for the same reason as in Remove.
				item.Parent = null;
			}

			m_items.Clear();
			m_owner.ItemsChanged();
		}

		public int IndexOf(ImageBasedItem item)
		{
			return m_items.IndexOf(item);
		}

		public IEnumerator<ImageBasedItem> GetEnumerator()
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
