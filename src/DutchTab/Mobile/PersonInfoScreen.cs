/*
 * Edits one person's name, email and picture. Showing copies the person's fields into the text
 * boxes and m_picture, which then hold the pending edits; Hiding with success writes all three
 * back, raising the person's NameChanged and EmailChanged even when nothing changed. Without
 * success the person is left untouched, or is removed from Database.People when the screen was
 * opened for a newly made person. Done and Cancel close the screen with true and false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;

using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// A person's name, email and picture. Nothing is written to the person until Done.
	/// </summary>
	internal class PersonInfoScreen : UserControl, IScreen
	{
		private Person m_person;
		/// <summary>
		/// True when the person was created for this screen, so that cancel removes it again.
		/// </summary>
		private bool m_deleteIfCancel;
		/// <summary>
		/// Pending picture: pictureBox shows it, and it reaches the person only on success, so
		/// Cancel keeps the old picture.
		/// </summary>
		private Image m_picture;

		private IContainer components = null;
		private Label label1;
		private AutoSelectTextBox nameText;
		private Label label2;
		private AutoSelectTextBox emailText;
		private Label label3;
		private PictureBox pictureBox;
		private ImageBasedButton pictureButton;
		private MainMenu mainMenu;
		private MenuItem acceptMenuItem;
		private MenuItem cancelMenuItem;

		public PersonInfoScreen()
		{
			InitializeComponent();
		}

		public PersonInfoScreen(Person person, bool deleteIfCancel)
			: this()
		{
			m_person = person;
			m_deleteIfCancel = deleteIfCancel;
		}

		#region IScreen Members

		public MainMenu Menu
		{
			get { return mainMenu; }
		}

		public string Title
		{
			get { return "DutchTab - Person info"; }
		}

		public void Hiding(bool success)
		{
			// Null when the parameterless constructor was used; then Hiding and Showing do
			// nothing.
			if (m_person != null)
			{
				if (success)
				{
					m_person.Name = nameText.Text;
					m_person.Email = emailText.Text;
					m_person.Picture = m_picture;
				}
				else if (m_deleteIfCancel)
				{
					Database.People.Remove(m_person);
				}
			}
		}

		public void Showing()
		{
			if (m_person != null)
			{
				// Each call reloads the controls from the person, replacing text typed but not yet
				// saved.
				nameText.Text = m_person.Name;
				emailText.Text = m_person.Email;
				m_picture = m_person.Picture;
				pictureBox.Image = m_picture;
			}
		}

		#endregion

		#region Event handling

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(true);
		}

		private void cancelMenuItem_Click(object sender, EventArgs e)
		{
			Program.CloseScreen(false);
		}

		/// <summary>
		/// The picture is copied, so that its file is not kept open.
		/// </summary>
		private void pictureButton_Click(object sender, EventArgs e)
		{
			using (SelectPictureDialog dialog = new SelectPictureDialog())
			{
				dialog.Title = "Select picture";
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					using (Image image = Image.FromFile(dialog.FileName))
					{
						m_picture = new Bitmap(image);
					}
					pictureBox.Image = m_picture;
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
			this.label1 = new Label();
			this.nameText = new AutoSelectTextBox();
			this.label2 = new Label();
			this.emailText = new AutoSelectTextBox();
			this.label3 = new Label();
			this.pictureBox = new PictureBox();
			this.pictureButton = new ImageBasedButton();
			this.mainMenu = new MainMenu();
			this.acceptMenuItem = new MenuItem();
			this.cancelMenuItem = new MenuItem();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new Size(100, 17);
			this.label1.Text = "Name:";
			// 
			// nameText
			// 
			this.nameText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nameText.Location = new Point(3, 20);
			this.nameText.Name = "nameText";
			this.nameText.Size = new Size(234, 20);
			this.nameText.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.ForeColor = Color.White;
			this.label2.Location = new Point(3, 47);
			this.label2.Name = "label2";
			this.label2.Size = new Size(100, 17);
			this.label2.Text = "Email:";
			// 
			// emailText
			// 
			this.emailText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.emailText.Location = new Point(3, 64);
			this.emailText.Name = "emailText";
			this.emailText.Size = new Size(234, 20);
			this.emailText.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.ForeColor = Color.White;
			this.label3.Location = new Point(3, 91);
			this.label3.Name = "label3";
			this.label3.Size = new Size(100, 17);
			this.label3.Text = "Picture:";
			// 
			// pictureBox
			// 
			this.pictureBox.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox.Location = new Point(3, 108);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(64, 64);
			this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			// 
			// pictureButton
			// 
			this.pictureButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.pictureButton.Location = new Point(73, 108);
			this.pictureButton.Name = "pictureButton";
			this.pictureButton.Size = new Size(164, 38);
			this.pictureButton.TabIndex = 2;
			this.pictureButton.TemplateBottomMargin = 6;
			this.pictureButton.TemplateLeftMargin = 6;
			this.pictureButton.TemplateRightMargin = 6;
			this.pictureButton.TemplateTopMargin = 6;
			this.pictureButton.Text = "Select picture";
			this.pictureButton.TransparencyKey = Color.Fuchsia;
			this.pictureButton.Click += new EventHandler(this.pictureButton_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Done";
			this.acceptMenuItem.Click += new EventHandler(this.acceptMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new EventHandler(this.cancelMenuItem_Click);
			// 
			// PersonInfoScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.emailText);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.pictureButton);
			this.ForeColor = Color.White;
			this.Name = "PersonInfoScreen";
			this.Size = new Size(240, 268);
			this.ResumeLayout(false);
		}
	}
}
