/*
 * Stacks items top to bottom at their preferred heights and shows a scroll bar when they overflow.
 * LayoutItems measures them into m_layout in unscrolled coordinates; SetScrollPosition offsets
 * those rectangles into each item's ClientRectangle, which painting and hit testing use. A press
 * records where and at which scroll position it began; a mostly vertical move past the threshold
 * turns it into a scroll, and otherwise the release raises ItemSlide or ItemClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Controls.Mobile
{
	/// <summary>
	/// Vertical, scrollable list of items. A tap raises ItemClick, a sideways drag ItemSlide and
	/// a vertical drag scrolls.
	/// </summary>
	public class ImageBasedList : ImageBasedControl
	{
		#region Constants

		/// <summary>Vertical movement, in pixels, after which a press becomes a scroll.</summary>
		const int mg_scrollThreshold = 8;

		#endregion

		#region Member Variables

		readonly ImageBasedItemCollection m_items;
		readonly VScrollBar m_scrollBar;
		/// <summary>Unscrolled item rectangles, in the order of m_items.</summary>
		readonly List<Rectangle> m_layout = new List<Rectangle>();
		int m_contentHeight;
		/// <summary>Own flag: Visible reads false while the list itself is hidden.</summary>
		bool m_scrollBarShown;
		/// <summary>
		/// Pixels scrolled down, kept between 0 and m_contentHeight minus the client height.
		/// </summary>
		int m_scrollPosition;
		ImageBasedItem m_selectedItem;
		ImageBasedItem m_pressedItem;
		bool m_lockHorizontally;

		bool m_mouseDown;
		bool m_scrolling;
		Point m_downPoint;
		/// <summary>
		/// Scroll position at the press; a drag scrolls relative to it.
		/// </summary>
		int m_downScroll;

		#endregion

		#region Events

		/// <summary>Raised when an item is tapped, or Enter is pressed on the selected item.</summary>
		public event ItemEventHandler ItemClick;

		/// <summary>Raised when an item is pressed and dragged sideways.</summary>
		public event ItemEventHandler ItemSlide;

		#endregion

		#region Constructors

		public ImageBasedList()
		{
			SetStyle(ControlStyles.Selectable, true);
			TabStop = true;

			m_items = new ImageBasedItemCollection(this);
			m_scrollBar = new VScrollBar();
			m_scrollBar.Visible = false;
			m_scrollBar.TabStop = false;
			m_scrollBar.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
			Controls.Add(m_scrollBar);
		}

		#endregion

		#region Properties

		/// <summary>The items, top to bottom.</summary>
		public ImageBasedItemCollection Items
		{
			get { return m_items; }
		}

		/// <summary>Item drawn with SelectedTemplate; setting it scrolls it into view.</summary>
		public ImageBasedItem SelectedItem
		{
			get { return m_selectedItem; }
			set
			{
				m_selectedItem = value;
				// A null or foreign item has no index, so EnsureVisible leaves the scroll position
				// alone.
				EnsureVisible(value);
				Invalidate();
			}
		}

		/// <summary>The list never scrolls horizontally; kept for designer code.</summary>
		public bool LockHorizontally
		{
			get { return m_lockHorizontally; }
			set { m_lockHorizontally = value; }
		}

		#endregion

		#region Event Raising

		protected virtual void OnItemClick(ItemEventArgs args)
		{
			if(ItemClick != null)
			{
				ItemClick(this, args);
			}
		}

		protected virtual void OnItemSlide(ItemEventArgs args)
		{
			if(ItemSlide != null)
			{
				ItemSlide(this, args);
			}
		}

		#endregion

		#region Layout and Scrolling

		internal void ItemsChanged()
		{
			// Drops a selected or pressed item that the collection has just removed, as removal
			// clears its Parent.
			if(m_selectedItem != null && m_selectedItem.Parent != this)
			{
				m_selectedItem = null;
			}

			if(m_pressedItem != null && m_pressedItem.Parent != this)
			{
				m_pressedItem = null;
			}

			LayoutItems();
			Invalidate();
		}

		/// <summary>
		/// Stacks the items at their preferred heights, shows the scroll bar when they overflow
		/// and updates their ClientRectangle.
		/// </summary>
		void LayoutItems()
		{
			if(m_items == null)
			{
				return;
			}

			Size client = ClientSize;
			bool scroll = false;
			m_layout.Clear();
			m_contentHeight = 0;

			if(m_items.Count > 0)
			{
				using(Graphics graphics = CreateGraphics())
				{
					ImageBasedPaintEventArgs args = new ImageBasedPaintEventArgs(graphics);
					m_contentHeight = Measure(args, client.Width, client.Height);
					scroll = m_contentHeight > client.Height;

					if(scroll)
					{
						// Measured again at the narrower width beside the scroll bar, since
						// GetPreferredSize receives the width and may return other heights for it.
						m_contentHeight = Measure(args, client.Width - m_scrollBar.Width, client.Height);
					}
				}
			}

			if(scroll)
			{
				m_scrollBar.SetBounds(client.Width - m_scrollBar.Width, 0, m_scrollBar.Width, client.Height);
				m_scrollBar.Minimum = 0;
				// With Maximum one below the content height and LargeChange the client height, the
				// bar's top value equals SetScrollPosition's limit: content 300 and client 268
				// give Maximum 299 and values 0 to 32.
				m_scrollBar.Maximum = m_contentHeight - 1;
				m_scrollBar.LargeChange = Math.Max(1, client.Height);
				m_scrollBar.SmallChange = 16;
			}

			m_scrollBarShown = scroll;
			m_scrollBar.Visible = scroll;
			// Clamps the position to the new content height and positions the items.
			SetScrollPosition(m_scrollPosition, true);
		}

		int Measure(ImageBasedPaintEventArgs args, int width, int height)
		{
			// Each call starts afresh, so the second pass in LayoutItems replaces the first.
			m_layout.Clear();
			int top = 0;

			foreach(ImageBasedItem item in m_items)
			{
				Size size = item.GetPreferredSize(args, new Rectangle(0, top, width, height));
				m_layout.Add(new Rectangle(0, top, width, size.Height));
				top += size.Height;
			}

			return top;
		}

		void SetScrollPosition(int position, bool force)
		{
			int max = Math.Max(0, m_contentHeight - ClientSize.Height);
			// Example: content 300 and client 268 give max 32, so 50 becomes 32 and -5 becomes 0;
			// content no taller than the client always gives 0.
			position = Math.Max(0, Math.Min(position, max));

			if(position == m_scrollPosition && !force)
			{
				return;
			}

			// Stored before the scroll bar is moved, so the ValueChanged call that follows finds
			// the same position and returns at once.
			m_scrollPosition = position;

			if(m_scrollBarShown && m_scrollBar.Value != position)
			{
				m_scrollBar.Value = position;
			}

			for(int i = 0; i < m_layout.Count; i++)
			{
				Rectangle rect = m_layout[i];
				rect.Offset(0, -position);
				m_items[i].ClientRectangle = rect;
			}

			Invalidate();
		}

		void EnsureVisible(ImageBasedItem item)
		{
			int index = m_items.IndexOf(item);

			if(index < 0 || index >= m_layout.Count)
			{
				return;
			}

			Rectangle rect = m_layout[index];

			// Example: client 268, position 0 and an item spanning 280 to 310 give position 310 -
			// 268 = 42.
			if(rect.Top < m_scrollPosition)
			{
				SetScrollPosition(rect.Top, false);
			}
			else if(rect.Bottom > m_scrollPosition + ClientSize.Height)
			{
				SetScrollPosition(rect.Bottom - ClientSize.Height, false);
			}
		}

		void ScrollBar_ValueChanged(object sender, EventArgs e)
		{
			SetScrollPosition(m_scrollBar.Value, false);
		}

		ImageBasedItem ItemAt(Point point)
		{
			foreach(ImageBasedItem item in m_items)
			{
				if(item.ClientRectangle.Contains(point))
				{
					return item;
				}
			}

			return null;
		}

		#endregion

		#region Overrides

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutItems();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			LayoutItems();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ImageBasedPaintEventArgs args = new ImageBasedPaintEventArgs(e.Graphics);

			foreach(ImageBasedItem item in m_items)
			{
				Rectangle rect = item.ClientRectangle;

				if(!rect.IntersectsWith(e.ClipRectangle))
				{
					continue;
				}

				Image template = Template;

				if(item == m_pressedItem)
				{
					template = TemplateOrDefault(PressedTemplate);
				}
				else if(item == m_selectedItem)
				{
					template = TemplateOrDefault(SelectedTemplate);
				}

				DrawTemplate(e.Graphics, template, rect);
				item.DrawItem(args);
			}

			base.OnPaint(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Enter || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if(Enabled && !e.Handled && e.KeyCode == Keys.Enter && m_selectedItem != null)
			{
				e.Handled = true;
				OnItemClick(new ItemEventArgs(m_selectedItem));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if(!Enabled || e.Button != MouseButtons.Left)
			{
				return;
			}

			if(CanFocus)
			{
				Focus();
			}

			m_mouseDown = true;
			m_scrolling = false;
			m_downPoint = new Point(e.X, e.Y);
			m_downScroll = m_scrollPosition;
			// Null when the press is below the last item; such a press can still scroll but raises
			// no item event.
			m_pressedItem = ItemAt(m_downPoint);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if(!m_mouseDown || !Enabled)
			{
				return;
			}

			int dx = e.X - m_downPoint.X;
			int dy = e.Y - m_downPoint.Y;

			// Example: a press at y 100 moved to y 110 with dx 3 passes the 8-pixel threshold and
			// is more vertical than sideways, so it scrolls and loses its pressed item for the
			// rest of the gesture.
			if(!m_scrolling && Math.Abs(dy) > mg_scrollThreshold && Math.Abs(dy) >= Math.Abs(dx))
			{
				m_scrolling = true;
				m_pressedItem = null;
				Invalidate();
			}

			if(m_scrolling)
			{
				// Dragging down by 10 from scroll 40 gives 30, so the content follows the finger.
				SetScrollPosition(m_downScroll - dy, false);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			ImageBasedItem pressed = m_pressedItem;
			bool wasDown = m_mouseDown && !m_scrolling;
			m_mouseDown = false;
			m_scrolling = false;
			// All press state is reset before any event is raised, so handlers see a finished
			// gesture.
			m_pressedItem = null;
			Invalidate();

			if(!wasDown || pressed == null || !Enabled)
			{
				return;
			}

			int dx = e.X - m_downPoint.X;
			int dy = e.Y - m_downPoint.Y;

			// A slide needs more than a third of the item's width, mostly sideways: on a 234-pixel
			// item, dx 90 and dy 10 slide, since 90 exceeds 78.
			if(Math.Abs(dx) > pressed.ClientRectangle.Width / 3 && Math.Abs(dx) > Math.Abs(dy))
			{
				OnItemSlide(new ItemEventArgs(pressed));
			}
			else if(ItemAt(new Point(e.X, e.Y)) == pressed)
			{
				// The release must be over the same item; SelectedItem is set first, so ItemClick
				// handlers see the item selected and scrolled into view.
				SelectedItem = pressed;
				OnItemClick(new ItemEventArgs(pressed));
			}
		}

		#endregion
	}
}
