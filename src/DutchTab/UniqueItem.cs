/*
 * Gives each item a Guid and registers it in one static map shared by all subclasses. Items can
 * then be found by Guid, optionally filtered by type.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AlneNex.DutchTab
{
	/// <summary>
	/// A base class for classes that need a guid.
	/// </summary>
	internal abstract class UniqueItem
	{
		private static Dictionary<Guid, UniqueItem> mg_globalList = new Dictionary<Guid, UniqueItem>();
		private Guid m_guid = Guid.Empty;
		
		public UniqueItem()
		{
			m_guid = Guid.NewGuid();
			AddItem(this);
		}

		public UniqueItem(Guid guid)
		{
			m_guid = guid;
			AddItem(this);
		}

		public Guid Guid
		{
			get
			{
				return m_guid;
			}
		}

		static void AddItem(UniqueItem item)
		{
			// Dictionary.Add throws on a duplicate Guid, so constructing a second item with an
			// existing Guid fails. Nothing here removes an entry.
			mg_globalList.Add(item.Guid, item);
		}

		public static UniqueItem FindItem(Guid guid)
		{
			UniqueItem item = null;
			mg_globalList.TryGetValue(guid, out item);

			return item;
		}

		public static T FindItem<T>(Guid guid)
			where T : UniqueItem
		{
			UniqueItem item = FindItem(guid);
			if(item != null)
			{
				// An item of another type yields null, the same as an unknown Guid.
				if(item is T)
				{
					return (T)item;
				}
			}

			return null;
		}

		#region ISerializable Members

		public abstract bool Load(XmlNode node);

		public abstract void Save(XmlWriter writer);

		#endregion
	}
}
