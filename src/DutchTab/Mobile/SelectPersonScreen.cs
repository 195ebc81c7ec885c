/*
 * Lists the people and lets the user pick one for a billed person, or make a new person. Picking
 * sets the billed person's Person and closes the screen with success; for a new partaker it also
 * adds the partaker to m_bill and opens it. Cancel closes without touching the bill, so a new
 * partaker is then never added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Picks the person of a partaker. A new partaker joins the bill only once a person is picked.
	/// </summary>
	internal class SelectPersonScreen : UserControl, IScreen
	{
		private Bill m_bill;
		private BilledPerson m_billedPerson;
		private bool m_newBilledPerson;

		private IContainer components = null;
		private ImageBasedList personList;
		private MainMenu mainMenu;
		private MenuItem newMenuItem;
		private MenuItem cancelMenuItem;

		public SelectPersonScreen()
		{
			InitializeComponent();
		}

		public SelectPersonScreen(Bill bill, BilledPerson billedPerson, bool newBilledPerson)
			: this()
		{
			m_bill = bill;
			m_billedPerson = billedPerson;
			m_newBilledPerson = newBilledPerson;
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - Select person"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
			PeopleScreen.UpdatePeople(personList);
		}

		#endregion

		#region Event handling

		private void newMenuItem_Click(object sender, EventArgs e)
		{
			// The person joins Database.People before any details are entered; the true passed on
			// marks it as newly made.
			Person person = new Person();
			Database.People.Add(person);
			Program.ShowPersonInfo(person, true);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(false);
		}

		/// <summary>
		/// A new partaker joins the bill and opens in this screen's place on the stack.
		/// </summary>
		private void personList_ItemClick(object sender, ItemEventArgs args)
		{
			PersonView personView = args.Item as PersonView;
			// Items that are not a PersonView are ignored.
			if (personView != null)
			{
				m_billedPerson.Person = personView.Person;
				// CloseScreen comes before ShowBilledPerson; for an existing partaker only its
				// Person is changed and nothing is added.
				Program.CloseScreen(true);

				if (m_newBilledPerson)
				{
					m_bill.BilledPeople.Add(m_billedPerson);
					Program.ShowBilledPerson(m_billedPerson);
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
			this.personList = new ImageBasedList();
			this.mainMenu = new MainMenu();
			this.newMenuItem = new MenuItem();
			this.cancelMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// personList
			// 
			this.personList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.personList.BackColor = Color.FromArgb(0, 17, 34);
			this.personList.ForeColor = Color.White;
			this.personList.Location = new Point(3, 3);
			this.personList.LockHorizontally = true;
			this.personList.Name = "personList";
			this.personList.Size = new Size(234, 262);
			this.personList.TabIndex = 0;
			this.personList.TemplateBottomMargin = 6;
			this.personList.TemplateLeftMargin = 6;
			this.personList.TemplateRightMargin = 6;
			this.personList.TemplateTopMargin = 6;
			this.personList.TransparencyKey = Color.Fuchsia;
			this.personList.ItemClick += new ItemEventHandler(this.personList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.newMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// newMenuItem
			// 
			this.newMenuItem.Text = "New person";
			this.newMenuItem.Click += new EventHandler(this.newMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new EventHandler(this.cancelMenuItem_Click);
			// 
			// SelectPersonScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.personList);
			this.ForeColor = Color.White;
			this.Name = "SelectPersonScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
