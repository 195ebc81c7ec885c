/*
 * Exercises the screens end to end. Each test starts from a fresh main form and an empty database,
 * opens a screen through Program, then clicks menu items by text, types into private TextBox
 * fields and taps or slides list rows, checking the screen stack Program keeps. Message boxes
 * raised along the way are answered and counted through Harness.Answer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using AlneNex.DutchTab;
using AlneNex.DutchTab.Mobile;
using AlneNex.Windows.Controls.Mobile;
using Xunit;

namespace DutchTab.Tests
{
	/// <summary>
	/// What the program offers, as a user reaches it: screens shown through Program, menu items
	/// clicked, list rows tapped and slid.
	/// </summary>
	public class ProgramTests : IDisposable
	{
		MainForm m_form;

		public ProgramTests()
		{
			m_form = Harness.Reset();
			File.Delete(Database.FileName);
		}

		public void Dispose()
		{
			File.Delete(Database.FileName);
		}

		/// <summary>
		/// Reads a list from a private field of whatever screen is on top of Program's stack, so
		/// call it only after that screen is shown.
		/// </summary>
		static ImageBasedList List(string name)
		{
			return Harness.Get<ImageBasedList>(Harness.Top, name);
		}

		static void Type(string field, string text)
		{
			Harness.Get<TextBox>(Harness.Top, field).Text = text;
		}

		/// <summary>
		/// Runs Main until the bills list shows, then exits, and counts the message boxes.
		/// </summary>
		static int RunMain()
		{
			// A Windows Forms timer ticks on the message loop Main runs; once the bills screen is
			// on top it stops itself and clicks Exit on the main form held in Program's private
			// field.
			Timer exit = new Timer();
			exit.Interval = 100;
			exit.Tick += delegate
			{
				if (Harness.Screens.Count > 0 && Harness.Top is BillsScreen)
				{
					exit.Stop();
					Harness.Click((Form)typeof(Program).GetField("mg_mainForm", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "Exit");
				}
			};
			exit.Start();

			using (Harness.MessageBoxAnswerer answerer = Harness.Answer("OK"))
			{
				// Blocks until Exit ends the loop; the count covers every box answered during
				// startup, use and shutdown.
				Program.Main();
				return answerer.Count;
			}
		}

		[Fact]
		public void Main_ReportsABrokenFile_ShowsTheBills_AndSavesAtExit_OrReportsAFailedSave()
		{
			File.WriteAllText(Database.FileName, "<DutchTab>");
			// An unreadable file gives exactly one message box, the bills screen is still reached,
			// and the save at exit rewrites the file with a Bills element.
			Assert.Equal(1, RunMain());
			Assert.Empty(Harness.Screens);
			Assert.Contains("<Bills", File.ReadAllText(Database.FileName));

			// A directory in the file's place makes the save fail.
			File.Delete(Database.FileName);
			Directory.CreateDirectory(Database.FileName);
			try
			{
				Assert.Equal(1, RunMain());
			}
			finally
			{
				// Done in finally so a failed assertion doesn't leave a directory where later
				// tests delete the file.
				Directory.Delete(Database.FileName);
			}
		}

		[Fact]
		public void Bills_NewBillInfoDoneOpensTheBill_CancelRemovesIt_TapOpens_SlideDeletes()
		{
			Program.ShowBills();
			Harness.Click(m_form, "New");
			Assert.IsType<BillInfoScreen>(Harness.Top);
			Type("nameText", "Dinner");
			Harness.Click(m_form, "Done");
			Assert.IsType<BillScreen>(Harness.Top);
			Assert.Equal("Dinner", Assert.Single(Database.Bills).Name);
			Harness.Click(m_form, "Done");

			Harness.Click(m_form, "New");
			// Cancelling a new bill's info drops that bill, so the count stays at one.
			Harness.Click(m_form, "Cancel");
			Assert.IsType<BillsScreen>(Harness.Top);
			Assert.Single(Database.Bills);

			ImageBasedList list = List("billList");
			Harness.Tap(list, list.Items[0]);
			Assert.IsType<BillScreen>(Harness.Top);
			Harness.Click(m_form, "Done");

			using (Harness.Answer("Yes"))
			{
				// Sliding asks for confirmation, answered Yes; the emptied list then holds a
				// single MessageView instead of rows.
				Harness.Tap(list, list.Items[0], true);
			}
			Assert.Empty(Database.Bills);
			Assert.IsType<MessageView>(Assert.Single(list.Items));
		}

		[Fact]
		public void Bill_AddPartakerWithANewPerson_ThenChangeThePersonFromThePartaker()
		{
			Bill bill = new Bill();
			Database.Bills.Add(bill);
			Program.ShowBill(bill);
			Harness.Click(m_form, "Add partaker");
			Assert.IsType<SelectPersonScreen>(Harness.Top);
			Harness.Click(m_form, "New person");
			Type("nameText", "Ann");
			Harness.Click(m_form, "Done");
			ImageBasedList list = List("personList");
			// The new person is the only row, so tapping row 0 picks it and adds the partaker.
			Harness.Tap(list, list.Items[0]);

			Assert.IsType<BilledPersonScreen>(Harness.Top);
			BilledPerson billedPerson = Assert.Single(bill.BilledPeople);
			Assert.Equal("Ann", billedPerson.Person.Name);

			Person bob = new Person();
			Database.People.Add(bob);
			billedPerson.Person = null;
			Harness.Click(m_form, "Done");
			Program.ShowBilledPerson(billedPerson);
			// Pressing the person panel opens the person list again; row 1 is the second person in
			// the database, and choosing it replaces the partaker's person without adding a
			// partaker.
			Harness.Press(Harness.Get<Control>(Harness.Top, "personInfo"));
			list = List("personList");
			Harness.Tap(list, list.Items[1]);
			Assert.IsType<BilledPersonScreen>(Harness.Top);
			Assert.Same(bob, billedPerson.Person);
			Assert.Single(bill.BilledPeople);
		}

		[Fact]
		public void Bill_TapOpensThePartaker_SlideRemovesIt_MenuReachesBillInfoAndBalances()
		{
			Bill bill = new Bill();
			BilledPerson billedPerson = new BilledPerson();
			bill.BilledPeople.Add(billedPerson);
			Program.ShowBill(bill);
			ImageBasedList list = List("billedPersonList");

			Harness.Tap(list, list.Items[0]);
			Assert.IsType<BilledPersonScreen>(Harness.Top);
			Harness.Click(m_form, "Done");
			Harness.Click(m_form, "Bill info");
			Assert.IsType<BillInfoScreen>(Harness.Top);
			Harness.Click(m_form, "Cancel");

			using (Harness.Answer("Yes"))
			{
				Harness.Tap(list, list.Items[0], true);
			}
			Assert.Empty(bill.BilledPeople);

			using (Harness.MessageBoxAnswerer answerer = Harness.Answer("OK"))
			{
				// A bill with no partakers raises one message box before the balances screen
				// opens.
				Harness.Click(m_form, "Balances");
				Assert.Equal(1, answerer.Count);
			}
			Assert.IsType<BalancesScreen>(Harness.Top);
		}

		[Fact]
		public void Partaker_AddEditAndDeleteItems_TotalFollowsAtOnce_PaidKeptOnDone()
		{
			BilledPerson billedPerson = new BilledPerson();
			Program.ShowBilledPerson(billedPerson);
			ImageBasedList list = List("billItemList");
			Label total = Harness.Get<Label>(Harness.Top, "totalPriceLabel");
			// Paid is typed first and must survive the item edits until Done stores it.
			Type("paidText", "10");

			Harness.Click(m_form, "Add item");
			// These fields belong to the item editor that Add item puts on top of the stack.
			Type("m_descriptionText", "Soup");
			Type("m_priceText", "4.5");
			Harness.Click(m_form, "Accept");
			Assert.Equal("Soup", Assert.Single(billedPerson.Items).Description);

			Harness.Tap(list, list.Items[0]);
			Type("m_priceText", "6");
			Harness.Click(m_form, "Accept");
			// Checked before Done, so the label must update as soon as an item is accepted; it
			// uses the current culture's currency format.
			Assert.Equal(string.Format("Total price: {0:C}", 6f), total.Text);

			Harness.Click(m_form, "Add item");
			Harness.Click(m_form, "Cancel");
			Assert.Single(billedPerson.Items);

			using (Harness.Answer("Yes"))
			{
				Harness.Tap(list, list.Items[0], true);
			}
			Assert.Empty(billedPerson.Items);
			Assert.Empty(list.Items);
			Assert.Equal(string.Format("Total price: {0:C}", 0f), total.Text);

			Harness.Click(m_form, "Done");
			Assert.Equal(10, billedPerson.Paid);
		}

		[Fact]
		public void Balances_ListsWhoOwesWhom()
		{
			Bill bill = new Bill();
			Harness.Partaker(bill, "A", 30, 0);
			Harness.Partaker(bill, "B", 70, 110);

			// Same figures as the model test: shares are scaled by 110/100, so the partaker who
			// paid nothing owes 33.
			Program.ShowBalances(bill);

			BalanceView view = Assert.IsType<BalanceView>(Assert.Single(List("balanceList").Items));
			Assert.Same(bill.BilledPeople[0].Person, view.Balance.From);
			Assert.Equal(33.0f, view.Balance.Amount, 3);
		}

		[Fact]
		public void People_NewCancelledIsRemoved_NewDoneIsKept_TapEdits_SlideDeletes()
		{
			Program.ShowPeople();
			Harness.Click(m_form, "New");
			Harness.Click(m_form, "Cancel");
			Assert.Empty(Database.People);

			Harness.Click(m_form, "New");
			Type("nameText", "Bob");
			Type("emailText", "bob@example.org");
			Harness.Click(m_form, "Done");
			Person person = Assert.Single(Database.People);
			Assert.Equal("bob@example.org", person.Email);

			ImageBasedList list = List("personList");
			Harness.Tap(list, list.Items[0]);
			Type("nameText", "Robert");
			Harness.Click(m_form, "Cancel");
			Assert.Equal("Bob", Assert.Single(Database.People).Name);

			using (Harness.Answer("Yes"))
			{
				Harness.Tap(list, list.Items[0], true);
			}
			Assert.Empty(Database.People);
		}

		[Fact]
		public void Options_DoneKeepsTheEnteredKey_CancelDropsIt()
		{
			// Done runs first, so the final key shows that the later Cancel did not overwrite it.
			foreach (string menuItem in new string[] { "Done", "Cancel" })
			{
				Program.ShowOptions();
				ImageBasedList list = List("optionsList");
				Harness.Tap(list, list.Items[0]);
				// The text typed into the first row's text box is what reaches Options.LicenseKey
				// on Done.
				Harness.Get<TextBox>(list.Items[0], "m_textBox").Text = menuItem + "-KEY";
				Harness.Click(m_form, "Accept");
				Harness.Click(m_form, menuItem);
			}

			Assert.Equal("Done-KEY", Options.LicenseKey);
		}

		[Fact]
		public void AboutAndHelp_ShowAndClose()
		{
			Program.ShowBills();
			Program.ShowAbout();
			Assert.Equal("Version " + VersionInfo.DynamicVersion, Harness.Get<Label>(Harness.Top, "versionLabel").Text);
			Assert.NotNull(Harness.Get<PictureBox>(Harness.Top, "pictureBox").Image);
			Harness.Click(m_form, "Done");

			Program.ShowHelp();
			Assert.NotEmpty(Harness.Get<TextBox>(Harness.Top, "helpText").Text);
			Harness.Click(m_form, "Done");
			// Both screens were pushed over the bills screen, and closing them returns to it.
			Assert.IsType<BillsScreen>(Harness.Top);
		}
	}
}
