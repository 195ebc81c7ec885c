/*
 * A button drawn from templates that tracks a pressed state: a left press focuses it and marks it
 * pressed, and the release raises Click only when it ends inside the button. Enter raises Click
 * too, and losing focus clears the pressed state. Each change repaints, and CurrentTemplate picks
 * the pressed, focused or normal template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Focusable SimpleImageBasedControl that raises Click on a tap or on Enter.
	/// </summary>
	public class ImageBasedButton : SimpleImageBasedControl
	{
		#region Member Variables

		bool m_pressed;

		#endregion

		#region Constructors

		public ImageBasedButton()
		{
			SetStyle(ControlStyles.Selectable, true);
			// Click is raised here, not by the base control.
			SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
			TabStop = true;
		}

		#endregion

		#region Properties

		/// <summary>PressedTemplate while pressed, SelectedTemplate while focused.</summary>
		protected override Image CurrentTemplate
		{
			get
			{
				if(m_pressed)
				{
					return TemplateOrDefault(PressedTemplate);
				}

				return Focused ? TemplateOrDefault(SelectedTemplate) : Template;
			}
		}

		#endregion

		#region Overrides

		protected override bool IsInputKey(Keys keyData)
		{
			// Reporting Enter as an input key makes it reach OnKeyDown instead of being handled as
			// a dialog key.
			return keyData == Keys.Enter || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if(Enabled && !e.Handled && e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				OnClick(EventArgs.Empty);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if(Enabled && e.Button == MouseButtons.Left)
			{
				if(CanFocus)
				{
					Focus();
				}

				m_pressed = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if(m_pressed)
			{
				m_pressed = false;
				Invalidate();

				// A release outside the client rectangle cancels the click; the pressed look is
				// still cleared.
				if(Enabled && ClientRectangle.Contains(e.X, e.Y))
				{
					OnClick(EventArgs.Empty);
				}
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// Clears the press so that a release after focus loss raises no Click.
			m_pressed = false;
			Invalidate();
		}

		#endregion
	}
}
