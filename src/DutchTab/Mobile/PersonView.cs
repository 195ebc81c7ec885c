/*
 * Draws one person as a two-line entry: the picture, the name in the parent's font, and below it
 * the email in a font one point smaller, all in the parent's text colour. The constructor rejects
 * a null person.
 */
using System;
using AlneNex.Windows.Controls.Mobile;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
	internal class PersonView : BasePictureView
	{
		private Person m_person;

		public PersonView(Person person)
			: base()
		{
			if (person == null)
			{
				throw new ArgumentNullException("person");
			}
			m_person = person;
		}

		protected override int LineCount
		{
			get
			{
				return 2;
			}
		}

		public Person Person
		{
			get { return m_person; }
		}

		public override Image Picture
		{
			get
			{
				return m_person.Picture;
			}
		}

		protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
		{
			if (m_person != null)
			{
				Rectangle rect = this.ClientRectangle;
				rect.Inflate(-5, -5);
				// DrawPicture takes the rectangle by reference, and the text is drawn in the
				// rectangle as it leaves it.
				DrawPicture(e.Graphics, ref rect);

				using (StringFormat sf = new StringFormat())
				{
					using (SolidBrush brush = new SolidBrush(this.Parent.ForeColor))
					{
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Near;

						e.Graphics.DrawString(m_person.Name,
							this.Parent.Font, brush, rect, sf);

						rect.Offset(0, LineHeight);
						rect.Height -= LineHeight;

						using (Font fnt = new Font(
							Parent.Font.Name, Parent.Font.Size - 1.0f, FontStyle.Regular))
						{
							e.Graphics.DrawString(m_person.Email,
								fnt, brush, rect, sf);
						}
					}
				}
			}
		}
	}
}
