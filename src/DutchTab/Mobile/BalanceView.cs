/*
 * Draws one balance as a two-line list entry. The debtor's picture sits in a square frame, with
 * "<from> owes" above "<to> <amount>" in currency format. A dashed gray line along the bottom edge
 * separates entries. The two-line height comes from LineCount, which the base view multiplies by
 * the measured line height.
 */
using System;
using System.Drawing;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Summary description for BalanceView.
	/// </summary>
	internal class BalanceView : BasePictureView
	{
		private Balance m_balance;

		public BalanceView(Balance balance)
		{
			if(balance == null)
			{
				throw new ArgumentNullException("balance");
			}

			m_balance = balance;
		}

		public Balance Balance
		{
			get
			{
				return m_balance;
			}
		}

		public override Image Picture
		{
			get
			{
				// With no debtor, DrawPicture still draws the frame but leaves it empty.
				if(m_balance.From != null)
				{
					return m_balance.From.Picture;
				}

				return null;
			}
		}

		protected override int LineCount
		{
			get
			{
				return 2;
			}
		}

		protected override void DrawBottomLayer(ImageBasedPaintEventArgs e)
		{
			using(Pen pen = new Pen(Color.Gray))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				e.Graphics.DrawLine(pen, ClientRectangle.Left, ClientRectangle.Bottom, ClientRectangle.Right, ClientRectangle.Bottom);
			}
		}

		protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			if(m_balance != null)
			{
				Rectangle rect = ClientRectangle;
				rect.Inflate(-5, -5);

				// DrawPicture moves rect right by its height plus 5, so both text lines start past
				// the frame.
				DrawPicture(e.Graphics, ref rect);

				using(StringFormat sf = new StringFormat())
				{
					using(SolidBrush brush = new SolidBrush(Parent.ForeColor))
					{
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Near;
						// A missing person shows as "???" instead of failing.
						e.Graphics.DrawString(string.Format("{0} owes", m_balance.From == null ? "???" : m_balance.From.Name), Parent.Font, brush, rect, sf);

						// The second line sits one measured line height below the first.
						rect.Offset(0, LineHeight);
						e.Graphics.DrawString(string.Format("{0} {1:C}", m_balance.To == null ? "???" : m_balance.To.Name, m_balance.Amount), Parent.Font, brush, rect, sf);
					}
				}
			}
		}
	}
}
