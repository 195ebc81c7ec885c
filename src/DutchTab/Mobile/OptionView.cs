/*
 * Base for option rows drawn by BaseView that can be edited in place: subclasses must implement
 * BeginEdit and EndEdit, while Apply and Cancel default to doing nothing.
 */
using AlneNex.Windows.Controls.Mobile;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
    abstract class OptionView: BaseView
    {
        #region Constructors

        protected OptionView(): base()
        {
        }

        #endregion

        #region Abstract Methods

        public abstract void BeginEdit(UserControl screen);
        
        public abstract void EndEdit(UserControl screen, bool success);

        public virtual void Apply()
        {
        }

        public virtual void Cancel()
        {
        }

        #endregion
    }
}
