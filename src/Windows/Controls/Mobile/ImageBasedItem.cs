using System;
using System.Drawing;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// One entry shown by an ImageBasedControl. The control draws the template behind it; the
	/// item draws its content over it.
	/// </summary>
	public class ImageBasedItem
	{
		#region Member Variables

		string m_text;
		ImageBasedControl m_parent;
		Rectangle m_clientRectangle;

		#endregion

		#region Constructors

		public ImageBasedItem()
			: this(string.Empty)
		{
		}

		public ImageBasedItem(string text)
		{
			m_text = text;
		}

		#endregion

		#region Properties

		/// <summary>Text drawn by the default DrawTopLayer.</summary>
		public string Text
		{
			get { return m_text; }
			set { m_text = value; RefreshParent(); }
		}

		/// <summary>The control showing the item, or null.</summary>
		public ImageBasedControl Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		/// <summary>
		/// The item's rectangle in the parent's client coordinates, scrolling included.
		/// </summary>
		public Rectangle ClientRectangle
		{
			get { return m_clientRectangle; }
			internal set { m_clientRectangle = value; }
		}

		#endregion

		#region Methods

		/// <summary>Repaints the parent control.</summary>
		public void RefreshParent()
		{
			if(m_parent != null)
			{
				m_parent.Invalidate();
			}
		}

		#endregion

		#region Drawing

		/// <summary>Draws the bottom layer, then the top layer.</summary>
		protected internal virtual void DrawItem(ImageBasedPaintEventArgs e)
		{
			DrawBottomLayer(e);
			DrawTopLayer(e);
		}

		/// <summary>
		/// Size wanted inside workingRect; by default its width by one text line plus 10 pixels.
		/// </summary>
		protected internal virtual Size GetPreferredSize(ImageBasedPaintEventArgs args, Rectangle workingRect)
		{
			int lineHeight = (int)Math.Ceiling(args.Graphics.MeasureString("W", m_parent.Font).Height);
			return new Size(workingRect.Width, lineHeight + 10);
		}

		/// <summary>Drawn first; nothing by default.</summary>
		protected internal virtual void DrawBottomLayer(ImageBasedPaintEventArgs e)
		{
		}

		/// <summary>Drawn last; by default Text centred in ClientRectangle.</summary>
		protected internal virtual void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			if(string.IsNullOrEmpty(m_text) || m_parent == null)
			{
				return;
			}

			DrawCentredText(e.Graphics, m_text, m_parent, m_clientRectangle);
		}

		internal static void DrawCentredText(Graphics graphics, string text, ImageBasedControl control, Rectangle rect)
		{
			using(StringFormat format = new StringFormat())
			using(SolidBrush brush = new SolidBrush(control.ForeColor))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				graphics.DrawString(text, control.Font, brush, rect, format);
			}
		}

		#endregion
	}
}
