/*
 * Drives ImageBasedList through its protected mouse handlers, with no window shown, to check how a
 * press, move and release become a click, a slide or a scroll, and how rows are laid out. Every
 * list is 200 by 100 pixels and holds FixedItem rows, so each row's bounds follow from the heights
 * given.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNex.Windows.Controls.Mobile;
using Xunit;

namespace DutchTab.Tests
{
	public class ControlsTests
	{
		#region Helpers

		/// <summary>
		/// A row whose preferred size is the whole working width and a fixed height, which makes
		/// item bounds predictable.
		/// </summary>
		class FixedItem : ImageBasedItem
		{
			readonly int m_height;

			public FixedItem(int height)
			{
				m_height = height;
			}

			protected override Size GetPreferredSize(ImageBasedPaintEventArgs args, Rectangle workingRect)
			{
				return new Size(workingRect.Width, m_height);
			}
		}

		class TestList : ImageBasedList
		{
			public readonly List<string> Log = new List<string>();

			public TestList(params int[] heights)
			{
				Size = new Size(200, 100);
				ItemClick += (sender, args) => Log.Add("click " + Items.IndexOf(args.Item));
				ItemSlide += (sender, args) => Log.Add("slide " + Items.IndexOf(args.Item));
				foreach(int height in heights)
				{
					Items.Add(new FixedItem(height));
				}
			}

			/// <summary>
			/// Sends one down, one move and one up, so the list sees a single jump from the press
			/// point to the release point.
			/// </summary>
			public void Drag(int x1, int y1, int x2, int y2)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
				OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
			}
		}

		#endregion

		[Fact]
		public void TapClicksAndSelectsTheItemUnlessDisabled()
		{
			using(TestList list = new TestList(30, 30, 30))
			{
				// Y 45 lies in the second 30-pixel row (30 to 60), and a 2-pixel move still counts
				// as a tap.
				list.Drag(50, 45, 52, 47);

				Assert.Equal(new[] { "click 1" }, list.Log);
				Assert.Same(list.Items[1], list.SelectedItem);

				list.Enabled = false;
				list.Drag(50, 15, 50, 15);

				Assert.Single(list.Log);
				Assert.Same(list.Items[1], list.SelectedItem);
			}
		}

		[Fact]
		public void SidewaysDragSlidesWithoutClicking()
		{
			using(TestList list = new TestList(30, 30, 30))
			{
				// Y 75 is in the third row; moving 130 across and 5 down is a slide, which neither
				// clicks nor selects.
				list.Drag(20, 75, 150, 80);

				Assert.Equal(new[] { "slide 2" }, list.Log);
				Assert.Null(list.SelectedItem);
			}
		}

		[Fact]
		public void ItemsStackAtPreferredHeightsAndFollowTheScroll()
		{
			using(TestList list = new TestList(30, 40))
			{
				Assert.Equal(new Rectangle(0, 0, 200, 30), list.Items[0].ClientRectangle);
				Assert.Equal(new Rectangle(0, 30, 200, 40), list.Items[1].ClientRectangle);

				// A third item overflows the list: the scroll bar takes its width from the items.
				list.Items.Add(new FixedItem(50));
				// The rows now total 120 against a height of 100, so a scroll bar appears and
				// every row narrows by its width.
				int width = 200 - list.Controls.OfType<VScrollBar>().Single().Width;
				Assert.Equal(new[] { 0, 30, 70 }, list.Items.Select(item => item.ClientRectangle.Top));
				Assert.All(list.Items, item => Assert.Equal(width, item.ClientRectangle.Width));

				// Dragging up by 15 scrolls by 15; further drags stop at the 20 pixels of overflow.
				list.Drag(50, 50, 50, 35);
				Assert.Equal(new[] { -15, 15, 55 }, list.Items.Select(item => item.ClientRectangle.Top));
				// A 90-pixel drag up is clamped to the 20 pixels of overflow.
				list.Drag(50, 90, 50, 0);
				Assert.Equal(new[] { -20, 10, 50 }, list.Items.Select(item => item.ClientRectangle.Top));
				Assert.Empty(list.Log);

				// Removing an item brings the rest back to full width, unscrolled.
				list.Items.Remove(list.Items[2]);
				Assert.Equal(new Rectangle(0, 30, 200, 40), list.Items[1].ClientRectangle);
			}
		}
	}
}
