/*
 * Draws a bill as a row of an ImageBasedList, taking its font and colour from the parent list, and
 * reports two lines to BaseView through LineCount.
 */
using System;
using AlneNex.Windows.Controls.Mobile;
using System.Drawing;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// List row for a bill: the name, with the date and the description below it in a font one
	/// point smaller.
	/// </summary>
	internal class BillView : BaseView
	{
		private Bill m_bill;

		public BillView(Bill bill)
			: base()
		{
			// Refused here because DrawTopLayer reads m_bill's name, date and description with no
			// null check.
			if (bill == null)
			{
				throw new ArgumentNullException("bill");
			}
			m_bill = bill;
		}

		protected override int LineCount
		{
			get
			{
				return 2;
			}
		}

		public Bill Bill
		{
			get { return m_bill; }
		}

		protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;
			// Insets the text by 5 pixels on every side, so a 234 by 40 row leaves a 224 by 30
			// text area.
			rect.Inflate(-5, -5);

			using (StringFormat sf = new StringFormat())
			{
				using (SolidBrush brush = new SolidBrush(this.Parent.ForeColor))
				{
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;

					e.Graphics.DrawString(m_bill.Name, this.Parent.Font, brush, rect, sf);

					// Moving the rectangle down and shortening it by the same LineHeight keeps its
					// bottom edge in place, so the second line stays inside the inset area.
					rect.Offset(0, LineHeight);
					rect.Height -= LineHeight;

					using (Font fnt = new Font(
						Parent.Font.Name, Parent.Font.Size - 1.0f, FontStyle.Regular))
					{
						e.Graphics.DrawString(
							string.Format("{0:d} {1}", m_bill.Date, m_bill.Description),
							fnt, brush, rect, sf);
					}
				}
			}
		}
	}
}
