/*
 * Shows the partakers of one bill and leads to the screens that edit them. The rows are rebuilt
 * from m_bill.BilledPeople on each Showing and after a slide removes a partaker, so edits made on
 * the partaker, select-person and bill-info screens appear on return. A click opens a partaker, a
 * sideways slide asks before removing one, and the Menu adds a partaker or opens bill info or
 * balances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// One bill: its partakers, with their prices and what they paid.
	/// </summary>
	internal class BillScreen : UserControl, IScreen
	{
		/// <summary>
		/// Null with the parameterless constructor; the list then holds only the placeholder, so
		/// the click and slide handlers find no BilledPersonView to act on.
		/// </summary>
		private Bill m_bill;

		private IContainer components = null;
		private ImageBasedList billedPersonList;
		private MainMenu mainMenu;
		private MenuItem doneMenuItem;
		private MenuItem menuMenuItem;
		private MenuItem addPartakerMenuItem;
		private MenuItem billInfoMenuItem;
		private MenuItem balancesMenuItem;

		public BillScreen()
		{
			InitializeComponent();
		}

		public BillScreen(Bill bill)
			: this()
		{
			m_bill = bill;
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - Bill"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
			UpdateBilledPeople();
		}

		#endregion

		private void UpdateBilledPeople()
		{
			// Cleared first because this runs on every Showing and again after each removal, and
			// rows would otherwise pile up.
			billedPersonList.Items.Clear();
			if (m_bill != null)
			{
				foreach (BilledPerson billedPerson in m_bill.BilledPeople)
				{
					billedPersonList.Items.Add(new BilledPersonView(billedPerson));
				}
			}

			// Count is zero here when the bill is null or has no partakers. The MessageView row is
			// not a BilledPersonView, so clicking or sliding it does nothing.
			if (billedPersonList.Items.Count == 0)
			{
				billedPersonList.Items.Add(new MessageView("No partakers yet"));
			}
		}

		#region Event handling

		private void doneMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		/// <summary>
		/// The new partaker joins the bill once a person has been selected for it.
		/// </summary>
		private void addPartakerMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowSelectPerson(m_bill, new BilledPerson(), true);
		}

		private void billInfoMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowBillInfo(m_bill, false);
		}

		private void balancesMenuItem_Click(object sender, EventArgs e)
		{
			Program.ShowBalances(m_bill);
		}

		private void billedPersonList_ItemClick(object sender, ItemEventArgs args)
		{
			BilledPersonView billedPersonView = args.Item as BilledPersonView;
			if (billedPersonView != null)
			{
				Program.ShowBilledPerson(billedPersonView.BilledPerson);
			}
		}

		private void billedPersonList_ItemSlide(object sender, ItemEventArgs args)
		{
			BilledPersonView billedPersonView = args.Item as BilledPersonView;
			if (billedPersonView != null)
			{
				// Person can be null, for example for a partaker loaded without a Person
				// attribute, so the prompt falls back to three question marks.
				Person person = billedPersonView.BilledPerson.Person;
				if (MessageBox.Show(
							string.Format("Do you really want to remove '{0}' from this bill?", person == null ? "???" : person.Name),
							"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					m_bill.BilledPeople.Remove(billedPersonView.BilledPerson);
					UpdateBilledPeople();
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
			this.billedPersonList = new ImageBasedList();
			this.mainMenu = new MainMenu();
			this.doneMenuItem = new MenuItem();
			this.menuMenuItem = new MenuItem();
			this.addPartakerMenuItem = new MenuItem();
			this.billInfoMenuItem = new MenuItem();
			this.balancesMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// billedPersonList
			// 
			this.billedPersonList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.billedPersonList.BackColor = Color.FromArgb(0, 17, 34);
			this.billedPersonList.ForeColor = Color.White;
			this.billedPersonList.Location = new Point(3, 3);
			this.billedPersonList.LockHorizontally = true;
			this.billedPersonList.Name = "billedPersonList";
			this.billedPersonList.Size = new Size(234, 262);
			this.billedPersonList.TabIndex = 0;
			this.billedPersonList.TemplateBottomMargin = 6;
			this.billedPersonList.TemplateLeftMargin = 6;
			this.billedPersonList.TemplateRightMargin = 6;
			this.billedPersonList.TemplateTopMargin = 6;
			this.billedPersonList.TransparencyKey = Color.Fuchsia;
			this.billedPersonList.ItemSlide += new ItemEventHandler(this.billedPersonList_ItemSlide);
			this.billedPersonList.ItemClick += new ItemEventHandler(this.billedPersonList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			this.mainMenu.MenuItems.Add(this.menuMenuItem);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new EventHandler(this.doneMenuItem_Click);
			// 
			// menuMenuItem
			// 
			this.menuMenuItem.MenuItems.Add(this.addPartakerMenuItem);
			this.menuMenuItem.MenuItems.Add(this.billInfoMenuItem);
			this.menuMenuItem.MenuItems.Add(this.balancesMenuItem);
			this.menuMenuItem.Text = "Menu";
			// 
			// addPartakerMenuItem
			// 
			this.addPartakerMenuItem.Text = "Add partaker";
			this.addPartakerMenuItem.Click += new EventHandler(this.addPartakerMenuItem_Click);
			// 
			// billInfoMenuItem
			// 
			this.billInfoMenuItem.Text = "Bill info";
			this.billInfoMenuItem.Click += new EventHandler(this.billInfoMenuItem_Click);
			// 
			// balancesMenuItem
			// 
			this.balancesMenuItem.Text = "Balances";
			this.balancesMenuItem.Click += new EventHandler(this.balancesMenuItem_Click);
			// 
			// BillScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.billedPersonList);
			this.ForeColor = Color.White;
			this.Name = "BillScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
