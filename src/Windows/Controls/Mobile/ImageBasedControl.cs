using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Base of the controls that paint their items over nine-slice template images.
	/// </summary>
	public abstract class ImageBasedControl : Control
	{
		#region Member Variables

		Image m_template;
		Image m_pressedTemplate;
		Image m_selectedTemplate;
		int m_templateTopMargin;
		int m_templateBottomMargin;
		int m_templateLeftMargin;
		int m_templateRightMargin;
		Color m_transparencyKey = Color.Empty;
		readonly Dictionary<Image, Bitmap[]> m_slices = new Dictionary<Image, Bitmap[]>();

		#endregion

		#region Constructors

		protected ImageBasedControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#endregion

		#region Properties

		/// <summary>Background of an item in its normal state.</summary>
		public Image Template
		{
			get { return m_template; }
			set { m_template = value; ResetTemplates(); }
		}

		/// <summary>Background of an item while it is pressed.</summary>
		public Image PressedTemplate
		{
			get { return m_pressedTemplate; }
			set { m_pressedTemplate = value; ResetTemplates(); }
		}

		/// <summary>Background of the selected or focused item.</summary>
		public Image SelectedTemplate
		{
			get { return m_selectedTemplate; }
			set { m_selectedTemplate = value; ResetTemplates(); }
		}

		/// <summary>Template rows at the top that are never stretched.</summary>
		public int TemplateTopMargin
		{
			get { return m_templateTopMargin; }
			set { m_templateTopMargin = value; ResetTemplates(); }
		}

		/// <summary>Template rows at the bottom that are never stretched.</summary>
		public int TemplateBottomMargin
		{
			get { return m_templateBottomMargin; }
			set { m_templateBottomMargin = value; ResetTemplates(); }
		}

		/// <summary>Template columns at the left that are never stretched.</summary>
		public int TemplateLeftMargin
		{
			get { return m_templateLeftMargin; }
			set { m_templateLeftMargin = value; ResetTemplates(); }
		}

		/// <summary>Template columns at the right that are never stretched.</summary>
		public int TemplateRightMargin
		{
			get { return m_templateRightMargin; }
			set { m_templateRightMargin = value; ResetTemplates(); }
		}

		/// <summary>Template colour left undrawn; Color.Empty draws every pixel.</summary>
		public Color TransparencyKey
		{
			get { return m_transparencyKey; }
			set { m_transparencyKey = value; ResetTemplates(); }
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Returns template, or Template when it is null.
		/// </summary>
		protected Image TemplateOrDefault(Image template)
		{
			return template ?? m_template;
		}

		/// <summary>
		/// Draws template stretched to rect; the margins keep their size and the TransparencyKey
		/// pixels are skipped.
		/// </summary>
		protected void DrawTemplate(Graphics graphics, Image template, Rectangle rect)
		{
			if(template == null || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}

			Bitmap[] slices = GetSlices(template);
			int left = slices[0] == null ? 0 : slices[0].Width;
			int top = slices[0] == null ? 0 : slices[0].Height;
			int right = slices[8] == null ? 0 : slices[8].Width;
			int bottom = slices[8] == null ? 0 : slices[8].Height;
			int[] dx = { rect.Left, rect.Left + left, rect.Right - right, rect.Right };
			int[] dy = { rect.Top, rect.Top + top, rect.Bottom - bottom, rect.Bottom };

			InterpolationMode interpolation = graphics.InterpolationMode;
			PixelOffsetMode pixelOffset = graphics.PixelOffsetMode;
			// Whole-image nearest-neighbour draws are exact under both GDI+ and libgdiplus; source
			// rectangles and ImageAttributes are not under libgdiplus.
			graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			graphics.PixelOffsetMode = PixelOffsetMode.Half;

			for(int i = 0; i < 9; i++)
			{
				Rectangle dest = Rectangle.FromLTRB(dx[i % 3], dy[i / 3], dx[i % 3 + 1], dy[i / 3 + 1]);

				if(slices[i] != null && dest.Width > 0 && dest.Height > 0)
				{
					graphics.DrawImage(slices[i], dest);
				}
			}

			graphics.InterpolationMode = interpolation;
			graphics.PixelOffsetMode = pixelOffset;
		}

		/// <summary>
		/// Cuts template at its margins into nine bitmaps, row by row (null when empty), with the
		/// TransparencyKey colour made transparent.
		/// </summary>
		Bitmap[] GetSlices(Image template)
		{
			Bitmap[] slices;

			if(m_slices.TryGetValue(template, out slices))
			{
				return slices;
			}

			Bitmap source = template as Bitmap ?? new Bitmap(template);
			int width = source.Width;
			int height = source.Height;
			int left = Clamp(m_templateLeftMargin, width / 2);
			int right = Clamp(m_templateRightMargin, width / 2);
			int top = Clamp(m_templateTopMargin, height / 2);
			int bottom = Clamp(m_templateBottomMargin, height / 2);
			int[] sx = { 0, left, width - right, width };
			int[] sy = { 0, top, height - bottom, height };

			slices = new Bitmap[9];

			for(int i = 0; i < 9; i++)
			{
				Rectangle cut = Rectangle.FromLTRB(sx[i % 3], sy[i / 3], sx[i % 3 + 1], sy[i / 3 + 1]);

				if(cut.Width > 0 && cut.Height > 0)
				{
					slices[i] = source.Clone(cut, PixelFormat.Format32bppArgb);

					if(!m_transparencyKey.IsEmpty)
					{
						slices[i].MakeTransparent(m_transparencyKey);
					}
				}
			}

			if(source != template)
			{
				source.Dispose();
			}

			m_slices[template] = slices;
			return slices;
		}

		/// <summary>Drops the cut templates and repaints.</summary>
		void ResetTemplates()
		{
			foreach(Bitmap[] slices in m_slices.Values)
			{
				foreach(Bitmap slice in slices)
				{
					if(slice != null)
					{
						slice.Dispose();
					}
				}
			}

			m_slices.Clear();
			Invalidate();
		}

		static int Clamp(int value, int max)
		{
			return Math.Max(0, Math.Min(value, max));
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				ResetTemplates();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
