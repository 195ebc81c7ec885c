/*
 * Draws one bill item as a single-line entry. The description sits at the left and the price, in
 * currency format, at the right. Both are vertically centred inside a 5-pixel inset.
 */
using System;
using System.Drawing;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Summary description for BillItemView.
	/// </summary>
	internal class BillItemView : BaseView
	{
		private BillItem m_billItem;

		public BillItemView(BillItem billItem)
		{
			if(billItem == null)
			{
				throw new ArgumentNullException("billItem");
			}

			m_billItem = billItem;
		}

		public BillItem BillItem
		{
			get
			{
				return m_billItem;
			}
		}

		protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			if(m_billItem != null)
			{
				Rectangle rect = ClientRectangle;
				rect.Inflate(-5, -5);

				using(StringFormat sf = new StringFormat())
				{
					using(SolidBrush brush = new SolidBrush(Parent.ForeColor))
					{
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Center;
						// Both strings are drawn into the same rectangle; only the horizontal
						// alignment changes between them.
						e.Graphics.DrawString(m_billItem.Description, Parent.Font, brush, rect, sf);

						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Center;
						// Uses the current culture's currency format, so 12.5 may show as $12.50
						// or in another local form.
						e.Graphics.DrawString(m_billItem.Price.ToString("C"), Parent.Font, brush, rect, sf);
					}
				}
			}
		}
	}
}
