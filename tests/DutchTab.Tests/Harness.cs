using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using AlneNex.DutchTab;
using AlneNex.DutchTab.Mobile;
using AlneNex.Windows.Controls.Mobile;
using Xunit;

namespace DutchTab.Tests
{
	/// <summary>
	/// Sets Program up as Main does, and works the screens as a user would.
	/// </summary>
	internal static class Harness
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		/// <summary>
		/// A new main form for Program, no screens, an empty database and the first options.
		/// </summary>
		public static MainForm Reset()
		{
			MainForm form = new MainForm();
			typeof(Program).GetField("mg_mainForm", Any).SetValue(null, form);
			Screens.Clear();
			Database.Bills.Clear();
			Database.People.Clear();
			Options.LicenseKey = string.Empty;
			Options.Rounding = 0.01f;
			return form;
		}

		/// <summary>
		/// A partaker with one item, joined to the bill.
		/// </summary>
		public static BilledPerson Partaker(Bill bill, string name, float price, float paid)
		{
			BilledPerson billedPerson = new BilledPerson();
			billedPerson.Person = new Person();
			billedPerson.Person.Name = name;
			BillItem item = new BillItem();
			item.Price = price;
			billedPerson.Items.Add(item);
			billedPerson.Paid = paid;
			bill.BilledPeople.Add(billedPerson);
			return billedPerson;
		}

		public static Stack<UserControl> Screens
		{
			get { return (Stack<UserControl>)typeof(Program).GetField("mg_screens", Any).GetValue(null); }
		}

		public static UserControl Top
		{
			get { return Screens.Peek(); }
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		/// <summary>
		/// Clicks the item of the form's current menu, at any level, that has this text.
		/// </summary>
		public static void Click(Form form, string text)
		{
			MenuItem item = Find(form.Menu.MenuItems, text);
			Assert.NotNull(item);
			item.PerformClick();
		}

		static MenuItem Find(Menu.MenuItemCollection items, string text)
		{
			foreach (MenuItem item in items)
			{
				MenuItem found = item.Text == text ? item : Find(item.MenuItems, text);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A tap on the item, or with slide a press dragged sideways over half its width.
		/// </summary>
		public static void Tap(ImageBasedList list, ImageBasedItem item, bool slide = false)
		{
			Rectangle rect = item.ClientRectangle;
			int x = rect.Left + 10;
			int y = rect.Top + rect.Height / 2;
			int dx = slide ? rect.Width / 2 : 0;
			Mouse(list, "OnMouseDown", x, y);
			Mouse(list, "OnMouseMove", x + dx, y);
			Mouse(list, "OnMouseUp", x + dx, y);
		}

		public static void Press(Control control)
		{
			Mouse(control, "OnMouseDown", 5, 5);
			Mouse(control, "OnMouseUp", 5, 5);
		}

		static void Mouse(Control control, string method, int x, int y)
		{
			typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>
		/// Until disposed, answers every message box that opens on this thread with the button of
		/// that text, and counts them.
		/// </summary>
		public static MessageBoxAnswerer Answer(string button)
		{
			return new MessageBoxAnswerer(button);
		}

		internal class MessageBoxAnswerer : IDisposable
		{
			Timer m_timer = new Timer();
			public int Count;

			public MessageBoxAnswerer(string button)
			{
				m_timer.Interval = 50;
				m_timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form.Modal)
						{
							foreach (Control control in form.Controls)
							{
								if (control is Button && control.Text.Replace("&", "") == button)
								{
									Count++;
									((Button)control).PerformClick();
									return;
								}
							}
						}
					}
				};
				m_timer.Start();
			}

			public void Dispose()
			{
				m_timer.Dispose();
			}
		}
	}
}
