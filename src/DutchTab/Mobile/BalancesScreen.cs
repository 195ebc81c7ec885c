/*
 * Lists the balances of one bill as BalanceView rows. Showing clears the list, has the bill work
 * out its balances again and rebuilds the rows, so changes made on other screens appear on each
 * return. One message row stands in when there is no bill or no balance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Who owes whom how much once the bill is settled. The balances are worked out anew each
	/// time the screen is shown.
	/// </summary>
	internal class BalancesScreen : UserControl, IScreen
	{
		/// <summary>
		/// Null when the parameterless constructor is used; Showing then lists only the message
		/// row.
		/// </summary>
		private Bill m_bill;

		private IContainer components = null;
		private ImageBasedList balanceList;
		private MainMenu mainMenu;
		private MenuItem doneMenuItem;

		public BalancesScreen()
		{
			InitializeComponent();
		}

		public BalancesScreen(Bill bill)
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
			get { return "DutchTab - Balances"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
			balanceList.Items.Clear();
			if (m_bill != null)
			{
				// Called before Balances is read so the rows come from the bill as it stands now,
				// not from an earlier refresh.
				m_bill.RefreshBalances();
				foreach (Balance balance in m_bill.Balances)
				{
					balanceList.Items.Add(new BalanceView(balance));
				}
			}

			if (balanceList.Items.Count == 0)
			{
				balanceList.Items.Add(new MessageView("Nobody owes anything"));
			}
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

		private void InitializeComponent()
		{
			this.balanceList = new ImageBasedList();
			this.mainMenu = new MainMenu();
			this.doneMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// balanceList
			// 
			this.balanceList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.balanceList.BackColor = Color.FromArgb(0, 17, 34);
			this.balanceList.ForeColor = Color.White;
			this.balanceList.Location = new Point(3, 3);
			this.balanceList.LockHorizontally = true;
			this.balanceList.Name = "balanceList";
			this.balanceList.Size = new Size(234, 262);
			this.balanceList.TabIndex = 0;
			this.balanceList.TemplateBottomMargin = 6;
			this.balanceList.TemplateLeftMargin = 6;
			this.balanceList.TemplateRightMargin = 6;
			this.balanceList.TemplateTopMargin = 6;
			this.balanceList.TransparencyKey = Color.Fuchsia;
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
			// BalancesScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.balanceList);
			this.ForeColor = Color.White;
			this.Name = "BalancesScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
