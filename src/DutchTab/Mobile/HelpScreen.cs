/*
 * Shows fixed help text in a read-only, multi-line text box that scrolls vertically, with Done as
 * the only menu item; Showing and Hiding do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// A short read-only text on how to use the program.
	/// </summary>
	internal class HelpScreen : UserControl, IScreen
	{
		private IContainer components = null;
		private TextBox helpText;
		private MainMenu mainMenu;
		private MenuItem doneMenuItem;

		public HelpScreen()
		{
			InitializeComponent();
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - Help"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
		}

		#endregion

		private void doneMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides the layout, this sets the whole help text, which names captions from other
		/// screens such as Add partaker, Add item, Balances and People; renaming those items leaves
		/// the text out of date.
		/// </summary>
		private void InitializeComponent()
		{
			this.helpText = new TextBox();
			this.mainMenu = new MainMenu();
			this.doneMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// helpText
			// 
			this.helpText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.helpText.Location = new Point(3, 3);
			this.helpText.Multiline = true;
			this.helpText.Name = "helpText";
			this.helpText.ReadOnly = true;
			this.helpText.ScrollBars = ScrollBars.Vertical;
			this.helpText.Size = new Size(234, 262);
			this.helpText.TabIndex = 0;
			this.helpText.TabStop = false;
			this.helpText.Text = "DutchTab splits a shared bill.\r\n\r\n"
				+ "1. On the bills list, choose New and give the bill a name, a description and a date.\r\n\r\n"
				+ "2. On the bill, choose Menu > Add partaker and pick a person, or make a new one.\r\n\r\n"
				+ "3. On the partaker, enter what they paid, and add the items they had with Add item: "
				+ "a description and a price. Tap an item to change it.\r\n\r\n"
				+ "4. Choose Menu > Balances on the bill to see who owes whom how much. What was paid "
				+ "beyond the total price, or short of it, is shared in proportion to each price.\r\n\r\n"
				+ "Slide a bill, partaker, item or person sideways to delete it.\r\n\r\n"
				+ "People are kept for other bills: see Menu > People on the bills list.";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new EventHandler(this.doneMenuItem_Click);
			// 
			// HelpScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.helpText);
			this.ForeColor = Color.White;
			this.Name = "HelpScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
