/*
 * Keeps one bill: its name, description and date, the people billed on it, and the balances that
 * say who pays whom. It raises a change event when any of these is set or when either list reports
 * a change. Load fills the bill from an XML element in the layout Save writes, reading the
 * attributes first and then each BilledPerson and Balance child. In this class the balance list
 * changes only through Load or RefreshBalances, which rebuilds it from the people's prices and
 * payments.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace AlneNex.DutchTab.Mobile
{
	internal class Bill : UniqueItem
	{
		/// <summary>
		/// Both constructors hook the two lists' Changed events, so whatever raises those is passed
		/// on as BilledPeopleChanged or BalancesChanged on the bill.
		/// </summary>
		public Bill()
			: base()
		{
			m_people.Changed += new EventHandler(BilledPeopleList_Changed);
			m_balances.Changed += new EventHandler(BalancesList_Changed);
		}

		public Bill(Guid guid)
			: base(guid)
		{
			m_people.Changed += new EventHandler(BilledPeopleList_Changed);
			m_balances.Changed += new EventHandler(BalancesList_Changed);
		}

		#region Events

		public event EventHandler BalancesChanged;
		public UniqueItemList<Balance> Balances
		{
			get { return m_balances; }
		}
		private void BalancesList_Changed(object sender, EventArgs e)
		{
			OnBalancesChanged();
		}
		private void OnBalancesChanged()
		{
			if (BalancesChanged != null)
			{
				BalancesChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler BilledPeopleChanged;
        public UniqueItemList<BilledPerson> BilledPeople
        {
            get { return m_people; }
        }
		private void BilledPeopleList_Changed(object sender, EventArgs e)
		{
			OnBilledPeopleChanged();
		}
		private void OnBilledPeopleChanged()
		{
			if (BilledPeopleChanged != null)
			{
				BilledPeopleChanged(this, EventArgs.Empty);
			}
		}

		#region Date
		public event EventHandler DateChanged;
		private DateTime m_date = DateTime.MinValue;
		public DateTime Date
		{
			get { return m_date; }
			set
			{
				m_date = value;
				OnDateChanged();
			}
		}

		private void OnDateChanged()
		{
			if (DateChanged != null)
			{
				DateChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Description
		public event EventHandler DescriptionChanged;
		private string m_description;
		public string Description
		{
			// Returns an empty string in place of null, so callers and Save never see null here.
			get { return m_description != null ? m_description : string.Empty; }
			set
			{
				m_description = value;
				OnDescriptionChanged();
			}
		}

		private void OnDescriptionChanged()
		{
			if (DescriptionChanged != null)
			{
				DescriptionChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Name
		public event EventHandler NameChanged;
		private string m_name;
		public string Name
		{
			get { return m_name != null ? m_name : string.Empty; }
			set
			{
				m_name = value;
				OnNameChanged();
			}
		}

		private void OnNameChanged()
		{
			if (NameChanged != null)
			{
				NameChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#endregion

		public IList<Balance> GetPersonBalances(BilledPerson billedPerson)
		{
			return null;
		}

		#region Private members
		/// <summary>
		/// Created with the bill and not reassigned in this class, so the constructors' event hooks
		/// stay attached for the bill's lifetime.
		/// </summary>
		private UniqueItemList<BilledPerson> m_people = new UniqueItemList<BilledPerson>();
		private UniqueItemList<Balance> m_balances = new UniqueItemList<Balance>();
		#endregion

		#region Serialization/Deserialization

		/// <summary>
		/// A missing attribute or an unreadable date is caught by the outer handler and makes Load
		/// return false, but any of Name, Description and Date set before the failure keep their
		/// new values. Children are added to the existing lists, which are not cleared first.
		/// </summary>
		public override bool Load(System.Xml.XmlNode node)
		{
			try
			{
				Name = node.Attributes["Name"].Value;
				Description = node.Attributes["Description"].Value;
				// Save writes the date in UTC, and reading it in Local mode converts it back to
				// the device's local time.
				Date = XmlConvert.ToDateTime(node.Attributes["Date"].Value, XmlDateTimeSerializationMode.Local);

				XmlNodeList billedPeopleNodes = node.SelectNodes("BilledPeople/BilledPerson");
				foreach (XmlNode billedPersonNode in billedPeopleNodes)
				{
					// Each child has its own handler, so a child with a missing or malformed Guid
					// is skipped while the rest still load. A child whose own Load returns false
					// is dropped the same way.
					try
					{
						Guid guid = XmlConvert.ToGuid(billedPersonNode.Attributes["Guid"].Value);
						BilledPerson billedPerson = new BilledPerson(guid);
						if (billedPerson.Load(billedPersonNode))
						{
							this.BilledPeople.Add(billedPerson);
						}
					}
					catch {}
				}

				XmlNodeList balanceNodes = node.SelectNodes("Balances/Balance");
				foreach (XmlNode balanceNode in balanceNodes)
				{
					try
					{
						Guid guid = XmlConvert.ToGuid(balanceNode.Attributes["Guid"].Value);
						Balance balance = new Balance(guid);
						if (balance.Load(balanceNode))
						{
							this.Balances.Add(balance);
						}
					}
					catch { }
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		public void RefreshBalances()
		{
			// Clearing first means the early return below leaves the bill with no balances rather
			// than stale ones.
			m_balances.Clear();

			// Compute sums and debts

			float totalPrice = 0.0f;
			float totalPaid = 0.0f;
			foreach (BilledPerson billedPerson in m_people)
			{
				totalPrice += billedPerson.Price;
				totalPaid += billedPerson.Paid;
			}
			// Positive when more was paid than the items cost, and negative when the payments fall
			// short.
			float difference = totalPaid - totalPrice;

			// Adjust sums
			if (totalPrice == 0.0f)
			{
				// A zero total would divide by zero in the share below, so the method stops here
				// and the balance list stays empty.
				MessageBox.Show("The total price is zero (0). Balances cannot be calculated.", 
					"Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			// A shortfall only warns, and the calculation continues with a negative difference.
			if (difference < 0.0f)
			{
				MessageBox.Show("The total price of items is greater than the amount actually paid. The results may not be valid. Check if you did not forget someone's payment.", 
					"Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
			foreach (BilledPerson billedPerson in m_people)
			{
					// Spreads the difference over the people in proportion to their price. With
					// prices 30 and 10 (total 40) and 50 paid, the difference of 10 gives true
					// prices of 37.5 and 12.5.
					billedPerson.TruePrice = billedPerson.Price +
					billedPerson.Price * difference / totalPrice;
			}

			// Sort people into debtors and creditors
			List<BilledPerson> debtors = new List<BilledPerson>();
			List<BilledPerson> creditors = new List<BilledPerson>();
			foreach (BilledPerson billedPerson in m_people)
			{
				// Debt comes from BilledPerson. A negative value puts the person among the
				// debtors, and zero or positive among the creditors.
				if (billedPerson.Debt < 0.0f)
				{
					debtors.Add(billedPerson);
				}
				else
				{
					creditors.Add(billedPerson);
				}
			}
			// List.Sort uses BilledPerson's own comparison, which decides who sits at each end.
			// The loop takes debtors from the front and creditors from the back.
			creditors.Sort();
			debtors.Sort();

			// Create balances to make people owe eachother money

			float margin = Options.Rounding / 2.0f;
			// As long as there is at least one debtor and one creditor
			while (debtors.Count > 0 && creditors.Count > 0)
			{
				// Take them (with the highest respective debt)
				BilledPerson debtor = debtors[0];
				BilledPerson creditor = creditors[creditors.Count-1];

				// Compute minimal amount that is due
				float rest = Math.Min(creditor.Debt, -debtor.Debt);

				// Adjust if sum needs to be rounded
				float sum = Options.Rounding > 0.0f ?
					(float)Math.Round(rest / Options.Rounding) * Options.Rounding :
					rest;

				// Create balance for this money exchange
				Balance balance = new Balance(debtor.Person, creditor.Person, sum);
				// Rounding example: with Rounding 0.5 and a rest of 3.3, 3.3 / 0.5 = 6.6 rounds to
				// 7, giving a balance of 3.5. Math.Round sends exact halves to the nearest even
				// number.
				m_balances.Add(balance);

				// Remove the paid amount from both debtors' and creditors' debts 
				creditor.Debt -= rest;
				// Debts are reduced by the unrounded rest, so rounding one balance does not shift
				// the remaining debts.
				debtor.Debt += rest;

				// If either of them paid everything, remove him from the debtors/creditors list
				if (creditor.Debt <= margin) creditors.Remove(creditor); else creditors.Sort();
				// Rest equals the smaller of the two debts, so that side is brought down to zero.
				// Margin is half a rounding step: with Rounding 0.5, a leftover of 0.2 would round
				// to a zero balance, so that person is dropped too. Whoever stays is re-sorted for
				// the next pass.
				if (-debtor.Debt <= margin) debtors.Remove(debtor); else debtors.Sort();
			}
		}

		/// <summary>
		/// Writes the layout Load reads: the bill attributes, then a BilledPeople wrapper and a
		/// Balances wrapper, each holding the elements written by each item's own Save.
		/// </summary>
		public override void Save(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("Bill");
			writer.WriteAttributeString("Guid", XmlConvert.ToString(this.Guid));
			writer.WriteAttributeString("Name", this.Name);
			writer.WriteAttributeString("Description", this.Description);
			writer.WriteAttributeString("Date", XmlConvert.ToString(this.Date, XmlDateTimeSerializationMode.Utc));

			writer.WriteStartElement("BilledPeople");
			foreach (BilledPerson billedPerson in this.BilledPeople)
			{
				billedPerson.Save(writer);
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Balances");
			foreach (Balance balance in this.Balances)
			{
				balance.Save(writer);
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
		
		#endregion
	}
}
