using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// Someone who can take part in bills: a name, an email address and an optional picture.
	/// </summary>
	internal class Person : UniqueItem
	{
		private string m_name;
		private string m_email;
		private Image m_picture;

		public Person()
		{
		}

		public Person(Guid guid)
			: base(guid)
		{
		}

		#region Name
		public event EventHandler NameChanged;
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

		#region Email
		public event EventHandler EmailChanged;
		public string Email
		{
			get { return m_email != null ? m_email : string.Empty; }
			set
			{
				m_email = value;
				OnEmailChanged();
			}
		}

		private void OnEmailChanged()
		{
			if (EmailChanged != null)
			{
				EmailChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		/// <summary>
		/// Null when the person has no picture.
		/// </summary>
		public Image Picture
		{
			get { return m_picture; }
			set { m_picture = value; }
		}

		#region Serialization/Deserialization

		/// <summary>
		/// The picture is kept in the file as a base64 PNG; a person without one has no Picture
		/// attribute.
		/// </summary>
		public override bool Load(XmlNode node)
		{
			try
			{
				Name = node.Attributes["Name"].Value;
				Email = node.Attributes["Email"].Value;

				XmlAttribute attribute = node.Attributes["Picture"];
				if (attribute != null)
				{
					Picture = new Bitmap(new MemoryStream(Convert.FromBase64String(attribute.Value)));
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
			writer.WriteStartElement("Person");

			writer.WriteAttributeString("Guid", XmlConvert.ToString(Guid));
			writer.WriteAttributeString("Name", Name);
			writer.WriteAttributeString("Email", Email);
			if (Picture != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					Picture.Save(stream, ImageFormat.Png);
					writer.WriteAttributeString("Picture", Convert.ToBase64String(stream.ToArray()));
				}
			}

			writer.WriteEndElement();
		}

		#endregion
	}
}
