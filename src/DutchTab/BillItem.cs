/*
 * A bill line holding a description and a price. Each setter raises its own change event. The item
 * reads itself from an XML element and writes itself back through the load and save methods its
 * base requires.
 */
using System;
using System.Xml;

namespace AlneNex.DutchTab
{
	/// <summary>
	/// Summary description for BillItem.
	/// </summary>
	internal class BillItem : UniqueItem
	{
		private string m_description;
		private float m_price = 0;

		public BillItem()
		{
		}

		public BillItem(Guid guid)
			: base(guid)
		{
		}

		public event EventHandler DescriptionChanged;
		public string Description
		{
			get
			{
				// Never returns null, so an unset description reads and saves as an empty string.
				return m_description ?? string.Empty;
			}
			set
			{
				m_description = value;
				OnDescriptionChanged();
			}
		}
		private void OnDescriptionChanged()
		{
			EventHandler handler = DescriptionChanged;
			if(handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public event EventHandler PriceChanged;
		public float Price
		{
			get
			{
				return m_price;
			}
			set
			{
				m_price = value;
				OnPriceChanged();
			}
		}
		private void OnPriceChanged()
		{
			EventHandler handler = PriceChanged;
			if(handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public override bool Load(XmlNode node)
		{
			try
			{
				// Price is set before Description, so a missing Description attribute leaves the
				// new price in place, with its event already raised, before false is returned.
				Price = XmlConvert.ToSingle(node.Attributes["Price"].Value);
				Description = node.Attributes["Description"].Value;

				return true;
			}
			catch
			{
				// Any missing attribute or unparsable price lands here, and the caller sees only
				// false.
				return false;
			}
		}

		public override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("BillItem");

			writer.WriteAttributeString("Guid", XmlConvert.ToString(Guid));
			writer.WriteAttributeString("Price", XmlConvert.ToString(Price));
			writer.WriteAttributeString("Description", Description);

			writer.WriteEndElement();
		}
	}
}
