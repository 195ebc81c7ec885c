using System.Drawing;
using System.Drawing.Drawing2D;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Summary description for BasePictureView.
	/// </summary>
	internal abstract class BasePictureView : BaseView
	{
		#region Constructors

		public BasePictureView()
		{
		}

		public BasePictureView(string text)
			: base(text)
		{
		}

		#endregion

		/// <summary>
		/// Draws a square frame as tall as textRect at its left edge, then narrows textRect to the
		/// space right of the frame plus a 5-pixel gap.
		/// </summary>
		protected virtual void DrawPicture(Graphics graphics, ref Rectangle textRect)
		{
			Rectangle rect = new Rectangle(textRect.Left, textRect.Top, textRect.Height, textRect.Height);

			using(Pen pen = new Pen(Color.Gray))
			{
				graphics.DrawRectangle(pen, rect);
			}

			if(Picture != null)
			{
				// Keeps the image inside the 1-pixel grey border.
				rect.Width -= 1;
				rect.Height -= 1;
				rect.Offset(1, 1);

				graphics.DrawImage(Picture, rect, new Rectangle(0, 0, Picture.Width, Picture.Height), GraphicsUnit.Pixel);
			}

			// For example, with a height of 32 the text moves 37 pixels right, with or without a
			// picture: the frame is as wide as textRect is high.
			textRect.Offset(textRect.Height + 5, 0);
			textRect.Width -= textRect.Height + 5;
		}

		public abstract Image Picture
		{
			get;
		}
	}
}
