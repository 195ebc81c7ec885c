/*
 * Hosts one screen at a time, a user control paired with an optional IScreen. ShowScreen first
 * hides whatever is current, then docks the new control to fill the form, skins it and takes the
 * title and menu from the IScreen. HideScreen calls Hiding, removes the control and restores the
 * default title with no menu. With KeyPreview set, the form sees Up and Down first and turns them
 * into focus moves.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
    internal class MainForm : Form
    {
        /// <summary>
        /// Either field may be null: ShowScreen accepts a control without a screen, or a screen
        /// without a control.
        /// </summary>
        UserControl m_currentControl;
        IScreen m_currentScreen;
        private System.ComponentModel.IContainer components;

        public MainForm()
        {
            InitializeComponent();
            // Replaces the Tahoma 8pt font from InitializeComponent; UpdateSkin pushes this 9pt
            // font onto every shown screen.
            this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Returns the removed control, or null if none was shown, so the caller can keep or
        /// dispose it. Hiding runs while the control is still on the form.
        /// </summary>
        public UserControl HideScreen(bool success)
        {
            UserControl result = m_currentControl;

            if (m_currentScreen != null)
            {
                m_currentScreen.Hiding(success);
                m_currentScreen = null;
            }

            if (m_currentControl != null)
            {
                this.Controls.Remove(m_currentControl);
                m_currentControl = null;
            }

            this.Menu = null;
            this.Text = "DutchTab";

            return result;
        }

        public void ShowScreen(UserControl control, IScreen screen)
        {
            // Switching screens always reports success true to the outgoing screen.
            this.HideScreen(true);

            m_currentControl = control;
            m_currentScreen = screen;

            if (m_currentScreen != null)
            {
                // Showing runs before Title and Menu are read, so the screen can prepare them
                // first.
                m_currentScreen.Showing();
                this.Text = m_currentScreen.Title;
                this.Menu = m_currentScreen.Menu;
            }

            if (m_currentControl != null)
            {
                m_currentControl.Dock = DockStyle.Fill;
                // Skinning happens before the control joins the form's Controls.
                this.UpdateSkin(m_currentControl);
                this.Controls.Add(m_currentControl);
                m_currentControl.Focus();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    // Down moves forward and Up moves backward, among tab stops only, through
                    // nested controls, wrapping at the ends. Marking the key handled stops it from
                    // being processed further.
                    this.SelectNextControl(this.GetFocusedControl(), e.KeyCode == Keys.Down, true, true, true);
                    e.Handled = true;
                    break;

                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Only the current screen's direct children are searched. If none has focus, the form's
        /// first child is used as the starting point.
        /// </summary>
        private Control GetFocusedControl()
        {
            Control result = null;

            if (m_currentControl != null)
            {
                foreach (Control control in m_currentControl.Controls)
                {
                    if (control.Focused)
                    {
                        result = control;
                        break;
                    }
                }
            }

            if ((result == null) && (this.Controls.Count > 0))
            {
                result = this.Controls[0];
            }

            return result;
        }

        private void UpdateSkin(UserControl control)
        {
            control.BackColor = Skin.BackColor;
            control.ForeColor = Skin.ForeColor;
            control.Font = this.Font;

            // Only direct children are skinned; controls inside nested containers keep their own
            // look.
            foreach (Control subControl in control.Controls)
            {
                ImageBasedControl imageBasedControl = subControl as ImageBasedControl;

                if (imageBasedControl != null)
                {
                    imageBasedControl.BackColor = Skin.BackColor;
                    imageBasedControl.ForeColor = Skin.ForeColor;
                    imageBasedControl.Font = this.Font;

                    // Button is tested first, so a control that also matches a later type still
                    // gets button templates.
                    if (imageBasedControl is ImageBasedButton)
                    {
                        imageBasedControl.Template = Skin.Button;
                        imageBasedControl.PressedTemplate = Skin.PressedButton;
                        imageBasedControl.SelectedTemplate = Skin.FocussedButton;
                    }
                    else if (imageBasedControl is SimpleImageBasedControl)
                    {
                        imageBasedControl.Template = Skin.SingleBubble;
                        imageBasedControl.PressedTemplate = Skin.PressedSingleBubble;
                        imageBasedControl.SelectedTemplate = Skin.FocussedSingleBubble;
                    }
                    else
                    {
                        ImageBasedList list = imageBasedControl as ImageBasedList;

                        if (list != null)
                        {
                            list.Template = Skin.Bubble;
                            list.PressedTemplate = Skin.PressedBubble;
                            list.SelectedTemplate = Skin.FocussedBubble;
                        }
                    }
                }
                else
                {
                    // Some controls come with a bold 9pt font. Set them to the default font instead.
                    try
                    {
                        if ((subControl.Font.Size == 9f) && (subControl.Font.Style == System.Drawing.FontStyle.Bold))
                        {
                            subControl.Font = this.Font;
                        }
                    }
                    catch
                    { }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is designed at 96 DPI and scaled by the device DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.Color.White;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "DutchTab";
            this.ResumeLayout(false);
        }
    }
}
