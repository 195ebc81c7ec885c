/*
 * Base for list entries sized by text lines. The height is 10 pixels plus the line height times
 * LineCount, and the line height is measured once from the parent's font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Summary description for BaseView.
	/// </summary>
	internal abstract class BaseView : ImageBasedItem
	{
		private int m_lineHeight = 0;

		public BaseView()
		{
		}

		public BaseView(string text)
			: base(text)
		{
		}

		protected virtual int LineCount
		{
			get
			{
				return 1;
			}
		}

		protected int LineHeight
		{
			get
			{
				return m_lineHeight;
			}
		}

		protected override void DrawItem(ImageBasedPaintEventArgs e)
		{
			UpdateLineHeight(e.Graphics);
			base.DrawItem(e);
		}

		protected override System.Drawing.Size GetPreferredSize(ImageBasedPaintEventArgs args, System.Drawing.Rectangle workingRect)
		{
			UpdateLineHeight(args.Graphics);
			// For example, a 13-pixel line and two lines give 10 + 26 = 36 pixels, which leaves
			// room for the 5-pixel inset subclasses apply on each side.
			return new Size(workingRect.Width, 10 + LineHeight * LineCount);
		}

		void UpdateLineHeight(Graphics graphics)
		{
			// Measured only once, so a later change to the parent's font is not picked up.
			if(m_lineHeight == 0)
			{
				m_lineHeight = (int)Math.Ceiling(graphics.MeasureString("W", Parent.Font).Height);
			}
		}
	}
}
