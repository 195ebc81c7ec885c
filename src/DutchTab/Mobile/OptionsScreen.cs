/*
 * Drives the options screen: each time it is shown the list is rebuilt, clicking an option
 * switches to an edit mode with its own menu, and the main menu closes the screen with an accept
 * or cancel flag.
 */
using System;
using System.Windows.Forms;
using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile {
  partial class OptionsScreen {
    #region Contructeur
    public OptionsScreen() {
      InitializeComponent();
    }
    #endregion

    #region Méthodes privées
    private void UpdateOptions() {
      optionsList.Items.Clear();
      optionsList.Items.Add(new LicenseView(Options.LicenseKey));
    }
    #endregion

    #region Gestionnaires d'événements
    private void optionsList_ItemSlide(object sender, ItemEventArgs args) {
    }

    private void optionsList_ItemClick(object sender, ItemEventArgs args) {
      OptionView optionView = args.Item as OptionView;
      if (optionView != null) {
        EditOption(optionView);
      }
    }

    private void acceptMenuItem_Click(object sender, EventArgs e) {
      Program.CloseScreen(true);
    }

    private void cancelMenuItem_Click(object sender, EventArgs e) {
      Program.CloseScreen(false);
    }

    private void acceptEditMenuItem_Click(object sender, EventArgs e) {
      EndEditOption(true);
    }

    private void cancelEditMenuItem_Click(object sender, EventArgs e) {
      EndEditOption(false);
    }
    #endregion

    #region Gestion de la modification d'un option
    private OptionView m_editedOption = null;

    /// <summary>
    /// Disables the list and swaps the parent form's menu, so only the Accept or Cancel edit items
    /// can end the edit; the parent must be a Form or the cast throws.
    /// </summary>
    private void EditOption(OptionView optionView) {
      m_editedOption = optionView;
      optionsList.Enabled = false;
      ((Form) this.Parent).Menu = editionMenu;
      optionView.BeginEdit(this);
    }

    /// <summary>
    /// Restores the main menu and re-enables the list even when no option is being edited.
    /// </summary>
    private void EndEditOption(bool success) {
      if (m_editedOption != null) {
        m_editedOption.EndEdit(this, success);
      }
      ((Form) this.Parent).Menu = mainMenu;
      optionsList.Enabled = true;
    }
    #endregion
  }
}
