using System;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Handles an event about one item of an ImageBasedList.
	/// </summary>
	public delegate void ItemEventHandler(object sender, ItemEventArgs args);

	/// <summary>
	/// Names the item an ImageBasedList event is about.
	/// </summary>
	public class ItemEventArgs : EventArgs
	{
		#region Member Variables

		readonly ImageBasedItem m_item;

		#endregion

		#region Constructors

		public ItemEventArgs(ImageBasedItem item)
		{
			m_item = item;
		}

		#endregion

		#region Properties

		/// <summary>The item tapped or slid.</summary>
		public ImageBasedItem Item
		{
			get { return m_item; }
		}

		#endregion
	}
}
