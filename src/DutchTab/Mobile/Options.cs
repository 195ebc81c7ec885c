using System.Xml;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// The program's settings, kept in the data file.
	/// </summary>
	static class Options
	{
		static string mg_licenseKey = string.Empty;
		static float mg_rounding = 0.01f;

		public static string LicenseKey
		{
			get { return mg_licenseKey; }
			set { mg_licenseKey = value; }
		}

		/// <summary>
		/// Balances are rounded to a multiple of this; zero leaves them unrounded.
		/// </summary>
		public static float Rounding
		{
			get { return mg_rounding; }
			set { mg_rounding = value; }
		}

		#region Serialization/Deserialization

		/// <summary>
		/// A missing node or attribute keeps the current value.
		/// </summary>
		public static void Load(XmlNode node)
		{
			if (node == null)
			{
				return;
			}

			XmlAttribute attribute = node.Attributes["LicenseKey"];
			if (attribute != null)
			{
				LicenseKey = attribute.Value;
			}
			attribute = node.Attributes["Rounding"];
			if (attribute != null)
			{
				Rounding = XmlConvert.ToSingle(attribute.Value);
			}
		}

		public static void Save(XmlWriter writer)
		{
			writer.WriteStartElement("Options");
			writer.WriteAttributeString("LicenseKey", LicenseKey);
			writer.WriteAttributeString("Rounding", XmlConvert.ToString(Rounding));
			writer.WriteEndElement();
		}

		#endregion
	}
}
