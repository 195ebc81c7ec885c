using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Shows one item over the whole client area, or its Text when it has none.
	/// </summary>
	public class SimpleImageBasedControl : ImageBasedControl
	{
		#region Member Variables

		ImageBasedItem m_item;

		#endregion

		#region Properties

		/// <summary>The item shown, or null.</summary>
		public ImageBasedItem Item
		{
			get { return m_item; }
		}

		/// <summary>Template for the current state; Template here.</summary>
		protected virtual Image CurrentTemplate
		{
			get { return Template; }
		}

		#endregion

		#region Methods

		/// <summary>Shows item; null shows the control's Text instead.</summary>
		public void SetItem(ImageBasedItem item)
		{
			if(m_item != null)
			{
				m_item.Parent = null;
			}

			m_item = item;

			if(m_item != null)
			{
				m_item.Parent = this;
				m_item.ClientRectangle = ClientRectangle;
			}

			Invalidate();
		}

		#endregion

		#region Overrides

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if(m_item != null)
			{
				m_item.ClientRectangle = ClientRectangle;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawTemplate(e.Graphics, CurrentTemplate, ClientRectangle);

			if(m_item != null)
			{
				m_item.DrawItem(new ImageBasedPaintEventArgs(e.Graphics));
			}
			else if(!string.IsNullOrEmpty(Text))
			{
				ImageBasedItem.DrawCentredText(e.Graphics, Text, this, ClientRectangle);
			}

			base.OnPaint(e);
		}

		#endregion
	}
}
