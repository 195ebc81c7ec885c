/*
 * Lists every person in Database.People and leads to the person info screen. Rows are refilled on
 * each Showing and after a slide deletes a person, through a static method that takes the list to
 * fill as an argument. A click opens a person, a sideways slide asks before deleting, and New adds
 * a person and opens it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Every person known to the program.
	/// </summary>
	internal class PeopleScreen : UserControl, IScreen
	{
		private IContainer components = null;
		private ImageBasedList personList;
		private MainMenu mainMenu;
		private MenuItem doneMenuItem;
		private MenuItem newMenuItem;

		public PeopleScreen()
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
			get { return "DutchTab - People"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
			UpdatePeople(personList);
		}

		#endregion

		/// <summary>
		/// Fills a list with every person, or the placeholder when there is nobody; Select person
		/// lists them the same way.
		/// </summary>
		internal static void UpdatePeople(ImageBasedList personList)
		{
			// Cleared first because the same list is refilled on every Showing and after each
			// deletion.
			personList.Items.Clear();
			foreach (Person person in Database.People)
			{
				personList.Items.Add(new PersonView(person));
			}

			if (personList.Items.Count == 0)
			{
				personList.Items.Add(new MessageView("No people yet"));
			}
		}

		#region Event handling

		private void doneMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		/// <summary>
		/// The person joins the list at once; Person info removes it again if the user cancels.
		/// </summary>
		private void newMenuItem_Click(object sender, EventArgs e)
		{
			// New passes true to ShowPersonInfo while a click passes false; true is the case in
			// which cancelling removes the person again.
			Person person = new Person();
			Database.People.Add(person);
			Program.ShowPersonInfo(person, true);
		}

		private void personList_ItemClick(object sender, ItemEventArgs args)
		{
			PersonView personView = args.Item as PersonView;
			if (personView != null)
			{
				Program.ShowPersonInfo(personView.Person, false);
			}
		}

		private void personList_ItemSlide(object sender, ItemEventArgs args)
		{
			PersonView personView = args.Item as PersonView;
			if (personView != null)
			{
				if (MessageBox.Show(
							string.Format("Do you really want to delete person '{0}'?", personView.Person.Name),
							"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// The list is rebuilt right away, so the deleted row disappears at once and
					// the placeholder appears if nobody is left.
					Database.People.Remove(personView.Person);
					UpdatePeople(personList);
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
			this.doneMenuItem = new MenuItem();
			this.newMenuItem = new MenuItem();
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
			this.personList.ItemSlide += new ItemEventHandler(this.personList_ItemSlide);
			this.personList.ItemClick += new ItemEventHandler(this.personList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			this.mainMenu.MenuItems.Add(this.newMenuItem);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new EventHandler(this.doneMenuItem_Click);
			// 
			// newMenuItem
			// 
			this.newMenuItem.Text = "New";
			this.newMenuItem.Click += new EventHandler(this.newMenuItem_Click);
			// 
			// PeopleScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.personList);
			this.ForeColor = Color.White;
			this.Name = "PeopleScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
