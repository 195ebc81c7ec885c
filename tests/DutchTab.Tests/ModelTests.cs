/*
 * Checks Bill.RefreshBalances, the data file round trip and LicenseKey validation on in-memory
 * objects built with Harness. Each test starts from Harness.Reset with no data file, and the file
 * is deleted again afterwards, so no test sees another's saved data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

using AlneNex.DutchTab;
using AlneNex.DutchTab.Mobile;
using AlneNex.Licensing;
using Xunit;

namespace DutchTab.Tests
{
	public class ModelTests : IDisposable
	{
		public ModelTests()
		{
			Harness.Reset();
			File.Delete(Database.FileName);
		}

		public void Dispose()
		{
			File.Delete(Database.FileName);
		}

		[Fact]
		public void RefreshBalances_SpreadsTheSurplusAndTheOneWhoPaidLessOwes()
		{
			// Prices total 100 and payments 110, so each share is scaled by 110/100: A's 30
			// becomes 33, which A owes B, having paid nothing.
			Bill bill = new Bill();
			Harness.Partaker(bill, "A", 30, 0);
			Harness.Partaker(bill, "B", 70, 110);

			bill.RefreshBalances();

			Balance balance = Assert.Single(bill.Balances);
			Assert.Equal("A", balance.From.Name);
			Assert.Equal("B", balance.To.Name);
			Assert.Equal(33.0f, balance.Amount, 3);
		}

		[Fact]
		public void RefreshBalances_RoundsToOptionsRounding()
		{
			Bill bill = new Bill();
			Harness.Partaker(bill, "A", 12, 0);
			Harness.Partaker(bill, "B", 0, 12);

			// A owes exactly 12; with rounding 5 the amount comes out as 10.
			Options.Rounding = 5;
			bill.RefreshBalances();
			Assert.Equal(10.0f, Assert.Single(bill.Balances).Amount, 3);

			// No rounding: a debt settled to exactly zero still ends the loop.
			Options.Rounding = 0;
			// Runs on a background thread with a five-second join, so a loop that never ends fails
			// the test instead of hanging the run.
			Thread thread = new Thread(bill.RefreshBalances);
			thread.IsBackground = true;
			thread.Start();
			Assert.True(thread.Join(5000));
			Assert.Equal(12.0f, Assert.Single(bill.Balances).Amount, 3);
		}

		[Fact]
		public void RefreshBalances_WarnsOnUnderpaymentAndSpreadsIt_AndAZeroTotalLeavesNoBalances()
		{
			Bill bill = new Bill();
			BilledPerson a = Harness.Partaker(bill, "A", 30, 0);
			BilledPerson b = Harness.Partaker(bill, "B", 70, 50);

			using (Harness.MessageBoxAnswerer answerer = Harness.Answer("OK"))
			{
				// Payments total 50 against prices of 100, which raises one message box and halves
				// every share: A's 30 becomes 15.
				bill.RefreshBalances();
				Assert.Equal(1, answerer.Count);
				Assert.Equal(15.0f, a.TruePrice, 3);
				Assert.Equal(15.0f, Assert.Single(bill.Balances).Amount, 3);

				a.Items[0].Price = 0;
				b.Items[0].Price = 0;
				// With every price at zero there is a second warning and no balance at all.
				bill.RefreshBalances();
				Assert.Equal(2, answerer.Count);
				Assert.Empty(bill.Balances);
			}
		}

		/// <summary>
		/// Items can't be made twice with one Guid in a process, so the saved file is read back with
		/// every Guid swapped for a new one, consistently.
		/// </summary>
		[Fact]
		public void DataFile_KeepsOptionsPeopleBillsPartakersItemsAndBalances()
		{
			Options.LicenseKey = "DT1-KEY";
			Options.Rounding = 0.05f;
			Person person = new Person();
			person.Name = "Ann";
			person.Email = "ann@example.org";
			person.Picture = new Bitmap(4, 3);
			Database.People.Add(person);
			Bill bill = new Bill();
			bill.Name = "Dinner";
			bill.Description = "Friday";
			bill.Date = new DateTime(2007, 5, 4, 20, 30, 0);
			BilledPerson billedPerson = Harness.Partaker(bill, "Bob", 12.5f, 20);
			Database.People.Add(billedPerson.Person);
			bill.Balances.Add(new Balance(person, billedPerson.Person, 7.5f));
			Database.Bills.Add(bill);
			Database.Save();

			Dictionary<string, string> guids = new Dictionary<string, string>();
			// The pattern matches 36 characters in Guid form; the dictionary gives each distinct
			// Guid one replacement, so references between records still agree.
			string text = Regex.Replace(File.ReadAllText(Database.FileName), "[0-9a-f]{8}-[0-9a-f-]{27}", delegate(Match match)
			{
				if (!guids.ContainsKey(match.Value))
				{
					guids[match.Value] = Guid.NewGuid().ToString();
				}
				return guids[match.Value];
			});
			File.WriteAllText(Database.FileName, text);
			// Clears the in-memory database before loading, so everything asserted below comes
			// from the file.
			Harness.Reset();
			Database.Load();

			Assert.Equal("DT1-KEY", Options.LicenseKey);
			Assert.Equal(0.05f, Options.Rounding);
			Assert.Equal(2, Database.People.Count);
			Assert.Equal("ann@example.org", Database.People[0].Email);
			Assert.Equal(new Size(4, 3), Database.People[0].Picture.Size);
			Assert.Null(Database.People[1].Picture);
			Bill loaded = Assert.Single(Database.Bills);
			Assert.Equal("Friday", loaded.Description);
			Assert.Equal(bill.Date, loaded.Date);
			BilledPerson loadedPartaker = Assert.Single(loaded.BilledPeople);
			// Same, not just equal: the partaker's reference in the file is resolved to the loaded
			// Person object.
			Assert.Same(Database.People[1], loadedPartaker.Person);
			Assert.Equal(20, loadedPartaker.Paid);
			Assert.Equal(12.5f, Assert.Single(loadedPartaker.Items).Price);
			Balance balance = Assert.Single(loaded.Balances);
			Assert.Same(Database.People[0], balance.From);
			Assert.Same(loadedPartaker.Person, balance.To);
			Assert.Equal(7.5f, balance.Amount);
		}

		[Fact]
		public void DataFile_NoFileIsAnEmptyStart_ABrokenFileThrows()
		{
			Database.Load();
			Assert.Equal(0, Database.Bills.Count);

			// Truncated XML, unlike a missing file, makes Load throw.
			File.WriteAllText(Database.FileName, "<DutchTab><People>");
			Assert.Throws<XmlException>(() => Database.Load());
		}

		[Fact]
		public void LicenseKey_RefusesEmptyAndMalformedKeys()
		{
			Assert.Throws<ArgumentException>(() => new LicenseKey("", "salt"));
			// Keys of the wrong shape fail with some exception; only the empty key is pinned to
			// ArgumentException.
			Assert.ThrowsAny<Exception>(() => new LicenseKey("DT1-AAAAA-AAAAA-AAAAA", "Copyright (c) 2007 alneNex Software Inc."));
			Assert.ThrowsAny<Exception>(() => new LicenseKey("DT1-AB", "Copyright (c) 2007 alneNex Software Inc."));
		}
	}
}
