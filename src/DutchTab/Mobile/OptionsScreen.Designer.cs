using System;
using System.Windows.Forms;
using System.Drawing;
using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile {
  partial class OptionsScreen : UserControl, IScreen {
    private System.ComponentModel.IContainer components = null;
    private ImageBasedList optionsList;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem acceptMenuItem;
    private System.Windows.Forms.MenuItem cancelMenuItem;
    private System.Windows.Forms.MainMenu editionMenu;
    private System.Windows.Forms.MenuItem acceptEditMenuItem;
    private System.Windows.Forms.MenuItem cancelEditMenuItem;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants
    private void InitializeComponent() {
      this.optionsList = new ImageBasedList();
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.acceptMenuItem = new System.Windows.Forms.MenuItem();
      this.cancelMenuItem = new System.Windows.Forms.MenuItem();
      this.editionMenu = new System.Windows.Forms.MainMenu();
      this.acceptEditMenuItem = new System.Windows.Forms.MenuItem();
      this.cancelEditMenuItem = new System.Windows.Forms.MenuItem();
      this.SuspendLayout();
      // 
      // optionsList
      // 
      this.optionsList.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.optionsList.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
      this.optionsList.BackgroundImage = null;
      this.optionsList.ForeColor = System.Drawing.Color.White;
      this.optionsList.Location = new System.Drawing.Point(3, 3);
      this.optionsList.Name = "optionsList";
      this.optionsList.Size = new System.Drawing.Size(234, 262);
      this.optionsList.TabIndex = 0;
      this.optionsList.TemplateBottomMargin = 6;
      this.optionsList.TemplateLeftMargin = 6;
      this.optionsList.TemplateRightMargin = 6;
      this.optionsList.TemplateTopMargin = 6;
      this.optionsList.TransparencyKey = System.Drawing.Color.Fuchsia;
      this.optionsList.ItemSlide += new ItemEventHandler(this.optionsList_ItemSlide);
      this.optionsList.ItemClick += new ItemEventHandler(this.optionsList_ItemClick);
      // 
      // mainMenu
      // 
      this.mainMenu.MenuItems.Add(this.acceptMenuItem);
      this.mainMenu.MenuItems.Add(this.cancelMenuItem);
      // 
      // acceptMenuItem
      // 
      this.acceptMenuItem.Text = "Done";
      this.acceptMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
      // 
      // cancelMenuItem
      // 
      this.cancelMenuItem.Text = "Cancel";
      this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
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
      // OptionsScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
      this.Controls.Add(this.optionsList);
      this.ForeColor = System.Drawing.Color.White;
      this.Name = "OptionsScreen";
      this.Size = new System.Drawing.Size(240, 268);
      this.ResumeLayout(false);
    }
    #endregion

    #region IScreen Membres

    public System.Windows.Forms.MainMenu Menu {
      get {
        return mainMenu; 
      }
    }

    public string Title {
      get {
        return "DutchTab - Options";
      }
    }

    public void Hiding(bool success) {
      foreach (BaseView view in optionsList.Items) {
        OptionView optionView = view as OptionView;
        if (optionView != null) {
          if (success) {
            optionView.Apply();
          } else {
            optionView.Cancel();
          }
        }
      }
    }

    public void Showing() {
      UpdateOptions();
    }

    #endregion
  }
}
