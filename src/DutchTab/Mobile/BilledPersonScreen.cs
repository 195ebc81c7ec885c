/*
 * Shows one billed person for editing: a button for the chosen person, a box for the amount paid,
 * the list of that person's bill items and their total price. Showing fills every control from the
 * BilledPerson, and Hiding writes the paid amount back only when the screen closes with success.
 * Items are edited in place: EditBillItem lays two text boxes over the chosen item, disables the
 * other controls and swaps the parent form's menu to Accept and Cancel. EndEditBillItem applies or
 * drops the edit and undoes all of that. Item additions and removals go straight into the
 * BilledPerson's item list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	internal class BilledPersonScreen : UserControl, IScreen
	{
		public BilledPersonScreen()
        {
            InitializeComponent();
		}

		/// <summary>
		/// Only stores the person; nothing is shown until Showing runs.
		/// </summary>
		public BilledPersonScreen(BilledPerson billedPerson)
			: this()
		{
			m_billedPerson = billedPerson;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// editionMenu is built here but attached to no form; EditBillItem swaps it in for the
		/// length of an edit.
		/// </summary>
		private void InitializeComponent()
		{
			this.personInfo = new AlneNex.Windows.Controls.Mobile.ImageBasedButton();
			this.paidText = new AlneNex.Windows.Controls.Mobile.AutoSelectTextBox();
			this.editionMenu = new System.Windows.Forms.MainMenu();
			this.acceptEditMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelEditMenuItem = new System.Windows.Forms.MenuItem();
			this.addItemMenuItem = new System.Windows.Forms.MenuItem();
			this.doneMenuItem = new System.Windows.Forms.MenuItem();
			this.billItemList = new AlneNex.Windows.Controls.Mobile.ImageBasedList();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.totalPriceLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// personInfo
			// 
			this.personInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.personInfo.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.personInfo.ForeColor = System.Drawing.Color.White;
			this.personInfo.Location = new System.Drawing.Point(3, 3);
			this.personInfo.Name = "personInfo";
			this.personInfo.Size = new System.Drawing.Size(234, 38);
			this.personInfo.TabIndex = 2;
			this.personInfo.TemplateBottomMargin = 6;
			this.personInfo.TemplateLeftMargin = 6;
			this.personInfo.TemplateRightMargin = 6;
			this.personInfo.TemplateTopMargin = 6;
			this.personInfo.Text = "Select person";
			this.personInfo.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.personInfo.Click += new System.EventHandler(this.personInfo_Click);
			// 
			// paidText
			// 
			this.paidText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.paidText.Location = new System.Drawing.Point(159, 47);
			this.paidText.Name = "paidText";
			this.paidText.Size = new System.Drawing.Size(78, 20);
			this.paidText.TabIndex = 0;
			// 
			// editionMenu
			// 
			this.editionMenu.MenuItems.Add(this.acceptEditMenuItem);
			this.editionMenu.MenuItems.Add(this.cancelEditMenuItem);
			// 
			// acceptEditMenuItem
			// 
			this.acceptEditMenuItem.Text = "Accept";
			this.acceptEditMenuItem.Click += new System.EventHandler(this.acceptEditMenuItem_Click);
			// 
			// cancelEditMenuItem
			// 
			this.cancelEditMenuItem.Text = "Cancel";
			this.cancelEditMenuItem.Click += new System.EventHandler(this.cancelEditMenuItem_Click);
			// 
			// addItemMenuItem
			// 
			this.addItemMenuItem.Text = "Add item";
			this.addItemMenuItem.Click += new System.EventHandler(this.addItemMenuItem_Click);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
			// 
			// billItemList
			// 
			this.billItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.billItemList.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.billItemList.BackgroundImage = null;
			this.billItemList.ForeColor = System.Drawing.Color.White;
			this.billItemList.Location = new System.Drawing.Point(3, 73);
			this.billItemList.LockHorizontally = true;
			this.billItemList.Name = "billItemList";
			this.billItemList.Size = new System.Drawing.Size(234, 173);
			this.billItemList.TabIndex = 1;
			this.billItemList.TemplateBottomMargin = 6;
			this.billItemList.TemplateLeftMargin = 6;
			this.billItemList.TemplateRightMargin = 6;
			this.billItemList.TemplateTopMargin = 6;
			this.billItemList.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.billItemList.ItemSlide += new AlneNex.Windows.Controls.Mobile.ItemEventHandler(this.billItemList_ItemSlide);
			this.billItemList.ItemClick += new AlneNex.Windows.Controls.Mobile.ItemEventHandler(this.billItemList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			this.mainMenu.MenuItems.Add(this.addItemMenuItem);
			// 
			// totalPriceLabel
			// 
			this.totalPriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.totalPriceLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.totalPriceLabel.ForeColor = System.Drawing.Color.White;
			this.totalPriceLabel.Location = new System.Drawing.Point(3, 249);
			this.totalPriceLabel.Name = "totalPriceLabel";
			this.totalPriceLabel.Size = new System.Drawing.Size(234, 18);
			this.totalPriceLabel.Text = "Total price: $0.00";
			this.totalPriceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(3, 49);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(150, 18);
			this.label3.Text = "Paid:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// BilledPersonScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.personInfo);
			this.Controls.Add(this.paidText);
			this.Controls.Add(this.billItemList);
			this.Controls.Add(this.totalPriceLabel);
			this.Controls.Add(this.label3);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "BilledPersonScreen";
			this.Size = new System.Drawing.Size(240, 268);
			this.ResumeLayout(false);
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private AlneNex.Windows.Controls.Mobile.ImageBasedButton personInfo;
		private AlneNex.Windows.Controls.Mobile.AutoSelectTextBox paidText;
		private System.Windows.Forms.MainMenu editionMenu;
		private System.Windows.Forms.MenuItem acceptEditMenuItem;
		private System.Windows.Forms.MenuItem cancelEditMenuItem;
		private System.Windows.Forms.MenuItem addItemMenuItem;
		private System.Windows.Forms.MenuItem doneMenuItem;
		private AlneNex.Windows.Controls.Mobile.ImageBasedList billItemList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Label totalPriceLabel;
		private System.Windows.Forms.Label label3;

		#region Event handling

		private void personInfo_Click(object sender, EventArgs e)
		{
			// A PersonView on the button means a person is set, so the click opens that person's
			// info. Otherwise it opens person selection for this billed person.
			if (personInfo.Item is PersonView) Program.ShowPersonInfo(m_billedPerson.Person, false);
			else Program.ShowSelectPerson(null, m_billedPerson, false);
		}

		private void acceptEditMenuItem_Click(object sender, EventArgs e)
		{
			EndEditBillItem(true);
		}

		private void cancelEditMenuItem_Click(object sender, EventArgs e)
		{
			EndEditBillItem(false);
		}

		private void addItemMenuItem_Click(object sender, EventArgs e)
		{
			if (m_billedPerson != null)
			{
				// The placeholder shown for an empty list is a lone MessageView, and it is removed
				// so the new item does not sit beside it.
				if ((billItemList.Items.Count == 1) && (billItemList.Items[0] is MessageView))
				{
					billItemList.Items.Clear();
				}
				
				BillItem billItem = new BillItem();
				BillItemView billItemView = new BillItemView(billItem);
				// The item joins the model before editing starts, and passing true for newItem
				// lets Cancel take it back out.
				m_billedPerson.Items.Add(billItem);
				billItemList.Items.Add(billItemView);
				billItemList.SelectedItem = billItemView;
				EditBillItem(billItemView, true);
			}
		}

		private void doneMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		private void billItemList_ItemSlide(object sender, ItemEventArgs args)
		{
			BillItemView billItemView = args.Item as BillItemView;
			if (billItemView != null)
			{
				// Deletion needs a Yes. The item then leaves both the model and the list, and the
				// total is recomputed.
				if (MessageBox.Show(
							string.Format("Do you really want to delete bill item '{0}'?", 
							billItemView.BillItem.Description),
							"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					m_billedPerson.Items.Remove(billItemView.BillItem);
					billItemList.Items.Remove(billItemView);
					UpdateTotalPrice();
				}
			}
		}

		private void billItemList_ItemClick(object sender, ItemEventArgs args)
		{
			BillItemView billItemView = args.Item as BillItemView;
			if (billItemView != null)
			{
				EditBillItem(billItemView, false);
			}
		}

		#endregion

        // Private members
        private AutoSelectTextBox m_descriptionText = new AutoSelectTextBox();
		/// <summary>
		/// Both edit boxes are created once, then added to and removed from Controls for each edit.
		/// </summary>
		private AutoSelectTextBox m_priceText = new AutoSelectTextBox();
		private BilledPerson m_billedPerson;
		private int m_lastCount;
		/// <summary>
		/// UpdateBillItems selects this item's view while rebuilding the list and then clears it.
		/// </summary>
		private BillItem m_itemToSelect;
		private BillItemView m_edited;
		/// <summary>
		/// True while the edited item was just added, so cancelling deletes it instead of leaving
		/// an empty item behind.
		/// </summary>
		private bool m_editingNew;

		private void EditBillItem(BillItemView billItemView, bool newItem)
		{
			personInfo.Enabled = false;
			paidText.Enabled = false;
			billItemList.Enabled = false;
			m_edited = billItemView;
			m_editingNew = newItem;

			m_descriptionText.Location = new Point(
				billItemList.Left + billItemView.ClientRectangle.Left + 3,
				billItemList.Top + billItemView.ClientRectangle.Top + 3);
			// The price box is 75 pixels wide and 11 more pixels cover the margins and gap. An
			// item 228 pixels wide gives a 142-pixel description box, with the price box 5 pixels
			// to its right.
			m_descriptionText.Width = billItemView.ClientRectangle.Width - 75 - 11;
			m_descriptionText.Text = billItemView.BillItem.Description;
			m_descriptionText.Visible = true;
            this.Controls.Add(m_descriptionText);

			m_priceText.Location = new Point(
				m_descriptionText.Left + m_descriptionText.Width + 5,
				m_descriptionText.Top);
			m_priceText.Width = 75;
			// Shown in the current culture's currency format, which EndEditBillItem parses back
			// with NumberStyles.Currency.
			m_priceText.Text = billItemView.BillItem.Price.ToString("C");
			m_priceText.Visible = true;
			this.Controls.Add(m_priceText);
			m_priceText.BringToFront();

			m_descriptionText.BringToFront();
			// The menu swap after this needs the parent to be a Form; otherwise the cast gives
			// null and the assignment throws.
			m_descriptionText.Focus();

			(this.Parent as Form).Menu = editionMenu;
		}

		/// <summary>
		/// Accept stores the description, and a price that fails to parse leaves the old price in
		/// place. Cancel removes the item only when it was new, so an existing item stays
		/// unchanged.
		/// </summary>
		private void EndEditBillItem(bool accept)
		{
			(this.Parent as Form).Menu = mainMenu;

			if (accept)
			{
				m_edited.BillItem.Description = m_descriptionText.Text;
                try
                {
					m_edited.BillItem.Price = float.Parse(
						m_priceText.Text, System.Globalization.NumberStyles.Currency);
                }
                catch
                {}
			}
			else
			{
				if (m_editingNew)
				{
					m_billedPerson.Items.Remove(m_edited.BillItem);
					billItemList.Items.Remove(m_edited);
				}
			}

			m_edited = null;
			UpdateTotalPrice();
            // Taking the boxes out of Controls hides them until the next edit adds them back.
            this.Controls.Remove(m_descriptionText);
			this.Controls.Remove(m_priceText);
			billItemList.Focus();

			personInfo.Enabled = true;
			paidText.Enabled = true;
			billItemList.Enabled = true;
		}

		private void UpdatePerson()
		{
			// With no billed person or no person, the button shows no item, which personInfo_Click
			// treats as a request to select one.
			if (m_billedPerson == null || m_billedPerson.Person == null)
			{
				personInfo.SetItem(null);
				return;
			}

			personInfo.SetItem(new PersonView(m_billedPerson.Person));
		}

		private void UpdatePrices()
		{
			if (m_billedPerson != null)
			{
				paidText.Text = m_billedPerson.Paid.ToString("C");
				UpdateTotalPrice();
			}
		}

		/// <summary>
		/// Follows the items at once, and leaves what the user typed as the paid amount.
		/// </summary>
		private void UpdateTotalPrice()
		{
			totalPriceLabel.Text = string.Format("Total price: {0:C}", m_billedPerson.Price);
		}

		private void UpdateBillItems()
		{
			billItemList.Items.Clear();
			if (m_billedPerson != null)
			{
				foreach (BillItem billItem in m_billedPerson.Items)
				{
					BillItemView billItemView = new BillItemView(billItem);
					billItemList.Items.Add(billItemView);
					if (m_itemToSelect == billItem)
					{
						billItemList.SelectedItem = billItemView;
					}
				}
			}
			m_itemToSelect = null;
			m_lastCount = billItemList.Items.Count;

			// An empty list gets a MessageView placeholder, which addItemMenuItem_Click removes
			// again.
			if (m_lastCount == 0)
			{
				billItemList.Items.Add(new MessageView("No bill items yet"));
			}
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - Partaker"; }
		}

		/// <summary>
		/// Only a successful close stores the paid amount. Text that does not parse as currency,
		/// such as an empty box, sets Paid to zero.
		/// </summary>
		public void Hiding(bool success)
		{
			if (m_billedPerson != null)
			{
				if (success)
				{
					try
					{
						m_billedPerson.Paid = float.Parse(
							paidText.Text, System.Globalization.NumberStyles.Currency);
					}
					catch
					{
						m_billedPerson.Paid = 0.0f;
					}
				}
			}
		}

		public void Showing()
		{
			// Refreshes the person, the amounts and the item list from the model each time the
			// screen is shown.
			UpdatePerson();
			UpdatePrices();
			UpdateBillItems();
		}

		#endregion
	}
}
