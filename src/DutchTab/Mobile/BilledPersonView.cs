/*
 * Draws one billed person as a two-line list entry: the person's picture, then the name on the
 * first line, or "???" when no person is chosen yet. The second line uses a font one point
 * smaller, with the price at the left and the amount paid at the right. The constructor rejects
 * null, and the picture is null while no person is set.
 */
using System;
using AlneNex.Windows.Controls.Mobile;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
	internal class BilledPersonView : BasePictureView
	{
		private BilledPerson m_billedPerson;

		public BilledPersonView(BilledPerson billedPerson)
			: base()
		{
			if (billedPerson == null)
			{
				throw new ArgumentNullException("billedPerson");
			}
			m_billedPerson = billedPerson;
		}

		public BilledPerson BilledPerson
		{
			get { return m_billedPerson; }
		}

		protected override int LineCount
		{
			get
			{
				return 2;
			}
		}

		public override Image Picture
		{
			get
			{
				if (m_billedPerson.Person != null)
				{
					return m_billedPerson.Person.Picture;
				}
				return null;
			}
		}

		protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			if (m_billedPerson != null)
			{
				Rectangle rect = this.ClientRectangle;
				rect.Inflate(-5, -5);
				DrawPicture(e.Graphics, ref rect);

				using (StringFormat sf = new StringFormat())
				{
					using (SolidBrush brush = new SolidBrush(this.Parent.ForeColor))
					{
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Near;

						e.Graphics.DrawString(
							m_billedPerson.Person == null ? "???" : m_billedPerson.Person.Name,
							this.Parent.Font, brush, rect, sf);

						using (Font fnt = new Font(
							Parent.Font.Name, Parent.Font.Size - 1.0f, FontStyle.Regular))
						{
							// The second line moves down by one LineHeight. Both amounts share
							// this rectangle and differ only in alignment.
							rect.Offset(0, LineHeight);
							rect.Height -= LineHeight;

							e.Graphics.DrawString(
								string.Format("Price: {0:C}", m_billedPerson.Price),
								fnt, brush, rect, sf);

							sf.Alignment = StringAlignment.Far;

							e.Graphics.DrawString(
								string.Format("Paid: {0:C}", m_billedPerson.Paid),
								fnt, brush, rect, sf);
						}
					}
				}
			}
		}
	}
}
