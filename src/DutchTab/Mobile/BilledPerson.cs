using System;
using System.Xml;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// A partaker of a bill: the person, the items they had and what they paid. TruePrice and Debt
	/// are worked out by Bill.RefreshBalances.
	/// </summary>
	internal class BilledPerson : UniqueItem, IComparable<BilledPerson>
	{
		private Person m_person;
		private UniqueItemList<BillItem> m_items = new UniqueItemList<BillItem>();
		private float m_paid = 0;
		private float m_truePrice = 0;
		private float m_debt = 0;

		public BilledPerson()
		{
		}

		public BilledPerson(Guid guid)
			: base(guid)
		{
		}

		public Person Person
		{
			get { return m_person; }
			set { m_person = value; }
		}

		public UniqueItemList<BillItem> Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// The sum of the prices of the items.
		/// </summary>
		public float Price
		{
			get
			{
				float price = 0.0f;
				foreach (BillItem item in m_items)
				{
					price += item.Price;
				}

				return price;
			}
		}

		public float Paid
		{
			get { return m_paid; }
			set { m_paid = value; }
		}

		/// <summary>
		/// The price with this person's share of the surplus or shortfall. Setting it makes Debt
		/// Paid less TruePrice, below zero while something is left to pay.
		/// </summary>
		public float TruePrice
		{
			get { return m_truePrice; }
			set
			{
				m_truePrice = value;
				m_debt = m_paid - m_truePrice;
			}
		}

		public float Debt
		{
			get { return m_debt; }
			set { m_debt = value; }
		}

		#region IComparable Members

		/// <summary>
		/// Orders by Debt, smallest first.
		/// </summary>
		public int CompareTo(BilledPerson other)
		{
			return m_debt.CompareTo(other.m_debt);
		}

		#endregion

		#region Serialization/Deserialization

		/// <summary>
		/// The person is found by Guid, so people must be loaded first. A bad item is skipped.
		/// </summary>
		public override bool Load(XmlNode node)
		{
			try
			{
				XmlAttribute attribute = node.Attributes["Person"];
				if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
				{
					Person = FindItem<Person>(XmlConvert.ToGuid(attribute.Value));
				}
				Paid = XmlConvert.ToSingle(node.Attributes["Paid"].Value);

				foreach (XmlNode itemNode in node.SelectNodes("BillItem"))
				{
					try
					{
						BillItem item = new BillItem(XmlConvert.ToGuid(itemNode.Attributes["Guid"].Value));
						if (item.Load(itemNode))
						{
							m_items.Add(item);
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

		public override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("BilledPerson");

			writer.WriteAttributeString("Guid", XmlConvert.ToString(Guid));
			if (Person != null)
			{
				writer.WriteAttributeString("Person", XmlConvert.ToString(Person.Guid));
			}
			writer.WriteAttributeString("Paid", XmlConvert.ToString(Paid));

			foreach (BillItem item in m_items)
			{
				item.Save(writer);
			}

			writer.WriteEndElement();
		}

		#endregion
	}
}
