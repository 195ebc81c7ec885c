/*
 * Builds a fixed screen showing the skin's picture, the product name and a version string read
 * once in the constructor, with Done and a Menu of three links. Each menu click only forwards to a
 * Program method, and Showing and Hiding do nothing, so the content set in the constructor stays
 * as it is while the screen lives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// The product's picture, name and version, with links to the web site, the forums and
	/// support.
	/// </summary>
	internal class AboutScreen : UserControl, IScreen
	{
		private IContainer components = null;
		private PictureBox pictureBox;
		private Label nameLabel;
		private Label versionLabel;
		private MainMenu mainMenu;
		private MenuItem doneMenuItem;
		private MenuItem menuMenuItem;
		private MenuItem visitDutchTabMenuItem;
		private MenuItem visitForumsMenuItem;
		private MenuItem contactSupportMenuItem;

		public AboutScreen()
		{
			// InitializeComponent has to run first, since it creates pictureBox and versionLabel,
			// which are still null until then, and the next two lines fill them in.
			InitializeComponent();
			pictureBox.Image = Skin.DutchTab;
			versionLabel.Text = "Version " + VersionInfo.DynamicVersion;
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - About"; }
		}

		public void Hiding(bool success)
		{
		}

		public void Showing()
		{
		}

		#endregion

		#region Event handling

		private void doneMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		private void visitDutchTabMenuItem_Click(object sender, EventArgs e)
		{
			Program.VisitDutchTab();
		}

		private void visitForumsMenuItem_Click(object sender, EventArgs e)
		{
			Program.VisitForums();
		}

		private void contactSupportMenuItem_Click(object sender, EventArgs e)
		{
			Program.ContactSupport();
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
			this.pictureBox = new PictureBox();
			this.nameLabel = new Label();
			this.versionLabel = new Label();
			this.mainMenu = new MainMenu();
			this.doneMenuItem = new MenuItem();
			this.menuMenuItem = new MenuItem();
			this.visitDutchTabMenuItem = new MenuItem();
			this.visitForumsMenuItem = new MenuItem();
			this.contactSupportMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = AnchorStyles.Top;
			this.pictureBox.Location = new Point(88, 20);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(64, 64);
			this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nameLabel.Font = new Font("Tahoma", 12F, FontStyle.Bold);
			this.nameLabel.ForeColor = Color.White;
			this.nameLabel.Location = new Point(3, 95);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new Size(234, 24);
			this.nameLabel.Text = "DutchTab";
			this.nameLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// versionLabel
			// 
			this.versionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.versionLabel.ForeColor = Color.White;
			this.versionLabel.Location = new Point(3, 122);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new Size(234, 18);
			this.versionLabel.TextAlign = ContentAlignment.TopCenter;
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
			this.menuMenuItem.MenuItems.Add(this.visitDutchTabMenuItem);
			this.menuMenuItem.MenuItems.Add(this.visitForumsMenuItem);
			this.menuMenuItem.MenuItems.Add(this.contactSupportMenuItem);
			this.menuMenuItem.Text = "Menu";
			// 
			// visitDutchTabMenuItem
			// 
			this.visitDutchTabMenuItem.Text = "Visit DutchTab web site";
			this.visitDutchTabMenuItem.Click += new EventHandler(this.visitDutchTabMenuItem_Click);
			// 
			// visitForumsMenuItem
			// 
			this.visitForumsMenuItem.Text = "Visit forums";
			this.visitForumsMenuItem.Click += new EventHandler(this.visitForumsMenuItem_Click);
			// 
			// contactSupportMenuItem
			// 
			this.contactSupportMenuItem.Text = "Contact support";
			this.contactSupportMenuItem.Click += new EventHandler(this.contactSupportMenuItem_Click);
			// 
			// AboutScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.versionLabel);
			this.ForeColor = Color.White;
			this.Name = "AboutScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
