using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// All the program's data: options, people and bills, kept in DutchTab.xml beside the program.
	/// </summary>
	static class Database
	{
		static UniqueItemList<Bill> mg_bills = new UniqueItemList<Bill>();
		static UniqueItemList<Person> mg_people = new UniqueItemList<Person>();

		public static UniqueItemList<Bill> Bills
		{
			get { return mg_bills; }
		}

		public static UniqueItemList<Person> People
		{
			get { return mg_people; }
		}

		public static string FileName
		{
			get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DutchTab.xml"); }
		}

		/// <summary>
		/// No file yet is an empty start. A file that is not well-formed XML throws; a bad person
		/// or bill is skipped. People are read before bills, since partakers and balances find
		/// their persons by Guid.
		/// </summary>
		public static void Load()
		{
			if (!File.Exists(FileName))
			{
				return;
			}

			XmlDocument document = new XmlDocument();
			document.Load(FileName);

			Options.Load(document.DocumentElement.SelectSingleNode("Options"));
			LoadItems(document.DocumentElement.SelectNodes("People/Person"), mg_people, delegate(Guid guid) { return new Person(guid); });
			LoadItems(document.DocumentElement.SelectNodes("Bills/Bill"), mg_bills, delegate(Guid guid) { return new Bill(guid); });
		}

		static void LoadItems<T>(XmlNodeList nodes, UniqueItemList<T> list, Converter<Guid, T> create)
			where T : UniqueItem
		{
			foreach (XmlNode node in nodes)
			{
				try
				{
					T item = create(XmlConvert.ToGuid(node.Attributes["Guid"].Value));
					if (item.Load(node))
					{
						list.Add(item);
					}
				}
				catch { }
			}
		}

		public static void Save()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;

			using (XmlWriter writer = XmlWriter.Create(FileName, settings))
			{
				writer.WriteStartElement("DutchTab");

				Options.Save(writer);

				writer.WriteStartElement("People");
				foreach (Person person in mg_people)
				{
					person.Save(writer);
				}
				writer.WriteEndElement();

				writer.WriteStartElement("Bills");
				foreach (Bill bill in mg_bills)
				{
					bill.Save(writer);
				}
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}
	}
}
