/*
 * Contract for a screen: its menu and title, plus callbacks when it is shown or hidden with a
 * success flag.
 */
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using AlneNex.Licensing;

namespace AlneNex.DutchTab.Mobile
{
    interface IScreen
    {
        MainMenu Menu { get; }
        string Title { get; }
        void Hiding(bool success);
        void Showing();
    }
}
