/*
 * Edits a bill's name, description and date on a screen pushed onto the program's screen stack.
 * Showing copies the bill into the fields. Hiding writes the fields back only on success, and on
 * cancel removes a newly created bill from the database. Done closes the screen and, for a new
 * bill, then opens that bill's screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Summary description for BillInfoScreen.
	/// </summary>
	internal class BillInfoScreen : UserControl, IScreen
	{
		private Bill m_bill;
		private bool m_newBill;

		private IContainer components = null;
		private DateTimePicker datePicker;
		private MenuItem acceptMenuItem;
		private Label label3;
		private MainMenu mainMenu;
		private MenuItem cancelMenuItem;
		private AutoSelectTextBox descriptionText;
		private Label label2;
		private AutoSelectTextBox nameText;
		private Label label1;

		#region IScreen Members

		public MainMenu Menu
		{
			get
			{
				return mainMenu;
			}
		}

		public string Title
		{
			get
			{
				return "DutchTab - Bill info";
			}
		}

		public void Hiding(bool success)
		{
			if(m_bill != null)
			{
				if(success)
				{
					m_bill.Name = nameText.Text;
					m_bill.Description = descriptionText.Text;
					m_bill.Date = datePicker.Value;
				}
				else if(m_newBill)
				{
					// Only a bill created for this screen is removed; cancelling an edit of an
					// existing bill leaves it as it was.
					Database.Bills.Remove(m_bill);
				}
			}
		}

		public void Showing()
		{
			UpdateInfo();
		}

		#endregion

		public BillInfoScreen()
		{
			InitializeComponent();
		}

		public BillInfoScreen(Bill bill, bool newBill)
			: this()
		{
			m_bill = bill;
			m_newBill = newBill;
		}

		void UpdateInfo()
		{
			if(m_bill != null)
			{
				nameText.Text = m_bill.Name;
				descriptionText.Text = m_bill.Description;
				try
				{
					// A date outside the picker's range throws; the error is ignored and the
					// picker keeps its current value.
					datePicker.Value = m_bill.Date;
				}
				catch
				{
				}
			}
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			// Closing first pops this screen, so the bill screen is pushed on top of the previous
			// screen instead of above this one.
			Program.CloseScreen(true);

			if(m_newBill)
			{
				Program.ShowBill(m_bill);
			}
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(false);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.datePicker = new DateTimePicker();
			this.acceptMenuItem = new MenuItem();
			this.label3 = new Label();
			this.mainMenu = new MainMenu();
			this.cancelMenuItem = new MenuItem();
			this.descriptionText = new AutoSelectTextBox();
			this.label2 = new Label();
			this.nameText = new AutoSelectTextBox();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// datePicker
			// 
			this.datePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.datePicker.Location = new Point(3, 108);
			this.datePicker.MinDate = new DateTime(1901, 1, 1, 0, 0, 0, 0);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new Size(234, 22);
			this.datePicker.TabIndex = 2;
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Done";
			this.acceptMenuItem.Click += new EventHandler(this.acceptMenuItem_Click);
			// 
			// label3
			// 
			this.label3.ForeColor = Color.White;
			this.label3.Location = new Point(3, 91);
			this.label3.Name = "label3";
			this.label3.Size = new Size(100, 17);
			this.label3.Text = "Date:";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new EventHandler(this.cancelMenuItem_Click);
			// 
			// descriptionText
			// 
			this.descriptionText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.descriptionText.Location = new Point(3, 64);
			this.descriptionText.Name = "descriptionText";
			this.descriptionText.Size = new Size(234, 20);
			this.descriptionText.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.ForeColor = Color.White;
			this.label2.Location = new Point(3, 47);
			this.label2.Name = "label2";
			this.label2.Size = new Size(100, 17);
			this.label2.Text = "Description:";
			// 
			// nameText
			// 
			this.nameText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nameText.Location = new Point(3, 20);
			this.nameText.Name = "nameText";
			this.nameText.Size = new Size(234, 20);
			this.nameText.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new Size(100, 17);
			this.label1.Text = "Bill name:";
			// 
			// BillInfoScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.descriptionText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.label1);
			this.ForeColor = Color.White;
			this.Name = "BillInfoScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
