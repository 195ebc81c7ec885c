/*
 * Lists every bill in Database.Bills and leads to the other screens. The rows are rebuilt on each
 * Showing and after a slide deletes a bill, so bills added or renamed elsewhere appear on return.
 * A click opens a bill, a sideways slide asks before deleting it, New adds a bill and opens its
 * info, and the Menu reaches people, options, help, about and exit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// The first screen: every bill. Closing it ends the program.
	/// </summary>
	internal class BillsScreen : UserControl, IScreen
	{
		private IContainer components = null;
		private ImageBasedList billList;
		private MainMenu mainMenu;
		private MenuItem newMenuItem;
		private MenuItem menuMenuItem;
		private MenuItem peopleMenuItem;
		private MenuItem optionsMenuItem;
		private MenuItem helpMenuItem;
		private MenuItem aboutMenuItem;
		/// <summary>
		/// Its caption is a single dash and it has no Click handler; it only divides Exit from the
		/// items above it.
		/// </summary>
		private MenuItem separatorMenuItem;
		private MenuItem exitMenuItem;

		public BillsScreen()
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
			get { return "DutchTab - Bills"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
			UpdateBills();
		}

		#endregion

		private void UpdateBills()
		{
			// Cleared before refilling because this runs on every Showing and after each deletion.
			billList.Items.Clear();
			foreach (Bill bill in Database.Bills)
			{
				billList.Items.Add(new BillView(bill));
			}

			if (billList.Items.Count == 0)
			{
				billList.Items.Add(new MessageView("No bills yet"));
			}
		}

		#region Event handling

		/// <summary>
		/// The bill joins the list at once; Bill info removes it again if the user cancels.
		/// </summary>
		private void newMenuItem_Click(object sender, EventArgs e)
		{
			// The bill is added before ShowBillInfo is called, and true is passed here where
			// BillScreen passes false; this is the case in which cancelling removes the bill
			// again.
			Bill bill = new Bill();
			Database.Bills.Add(bill);
			Program.ShowBillInfo(bill, true);
		}

		private void peopleMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowPeople();
		}

		private void optionsMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowOptions();
		}

		private void helpMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowHelp();
		}

		private void aboutMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowAbout();
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		private void billList_ItemClick(object sender, ItemEventArgs args)
		{
			BillView billView = args.Item as BillView;
			if (billView != null)
			{
				Program.ShowBill(billView.Bill);
			}
		}

		private void billList_ItemSlide(object sender, ItemEventArgs args)
		{
			BillView billView = args.Item as BillView;
			if (billView != null)
			{
				if (MessageBox.Show(
							string.Format("Do you really want to delete bill '{0}'?", billView.Bill.Name),
							"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// This only changes the list in memory; nothing in this handler calls
					// Database.Save.
					Database.Bills.Remove(billView.Bill);
					UpdateBills();
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.billList = new ImageBasedList();
			this.mainMenu = new MainMenu();
			this.newMenuItem = new MenuItem();
			this.menuMenuItem = new MenuItem();
			this.peopleMenuItem = new MenuItem();
			this.optionsMenuItem = new MenuItem();
			this.helpMenuItem = new MenuItem();
			this.aboutMenuItem = new MenuItem();
			this.separatorMenuItem = new MenuItem();
			this.exitMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// billList
			// 
			this.billList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.billList.BackColor = Color.FromArgb(0, 17, 34);
			this.billList.ForeColor = Color.White;
			this.billList.Location = new Point(3, 3);
			this.billList.LockHorizontally = true;
			this.billList.Name = "billList";
			this.billList.Size = new Size(234, 262);
			this.billList.TabIndex = 0;
			this.billList.TemplateBottomMargin = 6;
			this.billList.TemplateLeftMargin = 6;
			this.billList.TemplateRightMargin = 6;
			this.billList.TemplateTopMargin = 6;
			this.billList.TransparencyKey = Color.Fuchsia;
			this.billList.ItemSlide += new ItemEventHandler(this.billList_ItemSlide);
			this.billList.ItemClick += new ItemEventHandler(this.billList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.newMenuItem);
			this.mainMenu.MenuItems.Add(this.menuMenuItem);
			// 
			// newMenuItem
			// 
			this.newMenuItem.Text = "New";
			this.newMenuItem.Click += new EventHandler(this.newMenuItem_Click);
			// 
			// menuMenuItem
			// 
			this.menuMenuItem.MenuItems.Add(this.peopleMenuItem);
			this.menuMenuItem.MenuItems.Add(this.optionsMenuItem);
			this.menuMenuItem.MenuItems.Add(this.helpMenuItem);
			this.menuMenuItem.MenuItems.Add(this.aboutMenuItem);
			this.menuMenuItem.MenuItems.Add(this.separatorMenuItem);
			this.menuMenuItem.MenuItems.Add(this.exitMenuItem);
			this.menuMenuItem.Text = "Menu";
			// 
			// peopleMenuItem
			// 
			this.peopleMenuItem.Text = "People";
			this.peopleMenuItem.Click += new EventHandler(this.peopleMenuItem_Click);
			// 
			// optionsMenuItem
			// 
			this.optionsMenuItem.Text = "Options";
			this.optionsMenuItem.Click += new EventHandler(this.optionsMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Text = "Help";
			this.helpMenuItem.Click += new EventHandler(this.helpMenuItem_Click);
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Text = "About";
			this.aboutMenuItem.Click += new EventHandler(this.aboutMenuItem_Click);
			// 
			// separatorMenuItem
			// 
			this.separatorMenuItem.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new EventHandler(this.exitMenuItem_Click);
			// 
			// BillsScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.billList);
			this.ForeColor = Color.White;
			this.Name = "BillsScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
