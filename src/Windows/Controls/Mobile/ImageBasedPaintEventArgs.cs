using System;
using System.Drawing;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Drawing and measuring context handed to an ImageBasedItem.
	/// </summary>
	public class ImageBasedPaintEventArgs : EventArgs
	{
		#region Member Variables

		readonly Graphics m_graphics;

		#endregion

		#region Constructors

		public ImageBasedPaintEventArgs(Graphics graphics)
		{
			m_graphics = graphics;
		}

		#endregion

		#region Properties

		/// <summary>Surface to draw or measure on.</summary>
		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		#endregion
	}
}
