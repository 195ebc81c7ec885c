/*
 * Shows a license key as a two-line option row and lets the user edit it in place. BeginEdit marks
 * the row as editing and lays a TextBox over it on the given screen. EndEdit removes the box and
 * keeps the typed text only on success. Apply then writes the held key to Options.LicenseKey. Each
 * paint checks the key again by building a LicenseKey, and draws a key label, a thank-you line or
 * a two-line prompt.
 */
using System.Collections.Generic;
using AlneNex.Windows.Controls.Mobile;
using System.Windows.Forms;
using System.Drawing;

namespace AlneNex.DutchTab.Mobile
{
    class LicenseView : OptionView
    {
        #region Member Variables

        /// <summary>
        /// Key as last committed by EndEdit; starts as the constructor's value and may be null or
        /// empty.
        /// </summary>
        string m_key;
        /// <summary>
        /// True between BeginEdit and EndEdit; switches DrawTopLayer to the bare label layout.
        /// </summary>
        bool m_editing;

        /// <summary>
        /// Edit textbox.
        /// </summary>
        TextBox m_textBox;

        #endregion

        #region Constructors

        public LicenseView(string key)
        {
            m_key = key;
        }

        #endregion

        #region BaseView Members

        protected override  int LineCount
        {
	        get { return 2; }
        }
        #endregion

        #region OptionView Members

        public override  void Apply()
        {
 	        Options.LicenseKey = m_key;
        }

        public override void BeginEdit(UserControl screen)
        {
            m_editing = true;
            RefreshParent();

            // The TextBox is created once and reused across edits. It sits 50 pixels right of the
            // row's left edge, leaving room for the drawn "Key:" label, and 5 pixels down. Its
            // width leaves a 10-pixel right margin.
            if (m_textBox == null) m_textBox = new TextBox();
            m_textBox.Location = new Point(this.Parent.Left + this.ClientRectangle.Left + 50, this.Parent.Top + this.ClientRectangle.Top + 5);
            m_textBox.Width = this.ClientRectangle.Width - 60;
            m_textBox.Text = m_key;
            m_textBox.Visible = true;

            screen.Controls.Add(m_textBox);
            m_textBox.BringToFront();
            m_textBox.Focus();
        }

        public override void EndEdit(UserControl screen, bool success)
        {
            // The box is removed even on cancel, so m_key keeps its old value when success is
            // false.
            screen.Controls.Remove(m_textBox);
            if (success)
            {
                m_key = m_textBox.Text;
            }

            m_editing = false;
            RefreshParent();
        }

        #endregion

        #region BaseView Members

        protected override void DrawTopLayer(ImageBasedPaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            rect.Inflate(-5, -5);

            // Building the key is the validity check: any exception, including the constructor's
            // rejection of a null or empty key, marks the row unlicensed.
            bool licensed = true;
            try
            {
                Licensing.LicenseKey key = new AlneNex.Licensing.LicenseKey(m_key, "Copyright (c) 2007 alneNex Software Inc.");
            }
            catch
            {
                licensed = false;
            }

            using (StringFormat format = new StringFormat())
            {
                using (SolidBrush brush = new SolidBrush(this.Parent.ForeColor))
                {
                    if (m_editing)
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Near;
                        rect.Offset(0, 3);
                        e.Graphics.DrawString("Key:", this.Parent.Font, brush, rect, format);
                    }
                    else
                    {
                        if (licensed)
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            e.Graphics.DrawString("Licensed. Thank you!", this.Parent.Font, brush, rect, format);
                        }
                        else
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Near;
                            e.Graphics.DrawString(string.IsNullOrEmpty(m_key) ? "Not licensed yet..." : "Invalid license key...", this.Parent.Font, brush, rect, format);
                            // The second line is drawn one line height lower, and the rectangle
                            // shrinks by the same amount so it stays inside the row.
                            rect.Offset(0, this.LineHeight);
                            rect.Height -= this.LineHeight;
                            e.Graphics.DrawString("Click here to enter your license key.", this.Parent.Font, brush, rect, format);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
