/*
 * Loads the bills database, shows the bills list and runs the main form, then saves the database
 * once the form closes. Screens are kept on a stack. Each Show method pushes a new screen and
 * displays it. CloseScreen pops the top screen and redisplays the one below, or closes the main
 * form when none remain. Load and save failures are reported in a message box without stopping the
 * program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AlneNex.DutchTab;

namespace AlneNex.DutchTab.Mobile
{
	static class Program
	{
		static MainForm mg_mainForm;

		/// <summary>
		/// The top of this stack is the current screen. Each push in ShowScreen is matched by one
		/// pop in CloseScreen.
		/// </summary>
		private static Stack<UserControl> mg_screens = new Stack<UserControl>();

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		public static void Main()
		{
			try
			{
				// A load failure is reported, and start-up continues with whatever the database
				// holds after the failed load.
				Database.Load();
			}
			catch(Exception ex)
			{
				MessageBox.Show(string.Format("An error occurred reading your bills database.\n{0}", ex.Message),
					"Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}

			mg_mainForm = new MainForm();

			// Pushed before Application.Run, so the bills screen is the bottom of the stack, and
			// closing it ends the program.
			ShowBills();
			Application.Run(mg_mainForm);

			// Saving runs only after the main form has closed, so a failure is reported in a
			// message box of its own.
			try
			{
				Database.Save();
			}
			catch(Exception ex)
			{
				MessageBox.Show(string.Format("An error occurred saving your bills database.\n{0}", ex.Message),
					"Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		internal static void ShowBills()
		{
			ShowScreen(new BillsScreen());
		}

		internal static void ShowBill(Bill bill)
		{
			ShowScreen(new BillScreen(bill));
		}

		internal static void ShowBillInfo(Bill bill, bool newBill)
		{
			ShowScreen(new BillInfoScreen(bill, newBill));
		}

		internal static void ShowBilledPerson(BilledPerson billedPerson)
		{
			ShowScreen(new BilledPersonScreen(billedPerson));
		}

		internal static void ShowSelectPerson(Bill bill, BilledPerson billedPerson, bool newBilledPerson)
		{
			ShowScreen(new SelectPersonScreen(bill, billedPerson, newBilledPerson));
		}

		internal static void ShowBalances(Bill bill)
		{
			ShowScreen(new BalancesScreen(bill));
		}

		internal static void ShowPeople()
		{
			ShowScreen(new PeopleScreen());
		}

		internal static void ShowPersonInfo(Person person, bool deleteIfCancel)
		{
			ShowScreen(new PersonInfoScreen(person, deleteIfCancel));
		}

		internal static void ShowAbout()
		{
			ShowScreen(new AboutScreen());
		}

		internal static void ShowHelp()
		{
			ShowScreen(new HelpScreen());
		}

		internal static void ShowOptions()
		{
			ShowScreen(new OptionsScreen());
		}

		internal static void CloseScreen(bool success)
		{
			UserControl screen = mg_mainForm.HideScreen(success);
			
			// The pop follows hiding the current screen, so the stack top again matches the screen
			// now shown.
			mg_screens.Pop();

			// An empty stack closes the main form, which returns from Application.Run in Main and
			// leads to the save.
			if(mg_screens.Count == 0)
			{
				mg_mainForm.Close();
				return;
			}

			// The earlier screen instance is shown again, not recreated, so its controls keep
			// their state.
			screen = mg_screens.Peek();
			mg_mainForm.ShowScreen(screen, screen as IScreen);
		}

		private static void ShowScreen(UserControl control)
		{
			if(control == null)
			{
				throw new ArgumentNullException("control", "Null passed to ShowScreen");
			}

			mg_screens.Push(control);
			mg_mainForm.ShowScreen(control, control as IScreen);
		}

		internal static void VisitForums()
		{
			// Any failure to start the target is ignored.
			try
			{
				System.Diagnostics.Process.Start("http://www.vendor.example/cs/forums", string.Empty);
			}
			catch
			{
			}
		}

		internal static void VisitDutchTab()
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.product.example", string.Empty);
			}
			catch
			{
			}
		}

		internal static void ContactSupport()
		{
			try
			{
				System.Diagnostics.Process.Start("mailto:support@vendor.example?subject=DutchTab%20support", string.Empty);
			}
			catch
			{
			}
		}
	}
}
