using System;
using System.Windows.Forms;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Text box that selects all of its text when it gets the focus.
	/// </summary>
	public class AutoSelectTextBox : TextBox
	{
		#region Overrides

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			SelectAll();
		}

		#endregion
	}
}
