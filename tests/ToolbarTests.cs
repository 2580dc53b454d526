using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CALTEVO.PointVue;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// The toolbar behaviours that only PointVue's toolbars manager uses, driven through the PointVue form's own toolbar and
	/// menus (GCMenuBuilder's are in K5; the MRU list tool and the MDI window list are in P5 and P7): images from the image
	/// list, option sets, state buttons, every copy of a tool following its root.
	/// </summary>
	public class ToolbarTests
	{
		[Fact]
		public void Toolbar_ImagesOptionSetAndStateButtons_DrivePointVue()
		{
			using (PointVue.PointVue pv = new PointVue.PointVue())
			{
				// a tool on the toolbar shows its image from the image list by index
				ToolStripItem open = Items(pv, "File Open").Find(item => !item.IsOnDropDown);
				Assert.Equal(ToolStripItemDisplayStyle.Image, open.DisplayStyle);
				Assert.Equal(new System.Drawing.Size(16, 16), open.Image.Size);

				// the ViewingMode option set: a click checks one tool and unchecks the others; a second click leaves it checked
				ToolStripItem pan = Assert.Single(Items(pv, "Pan"));
				pan.PerformClick();
				Assert.Equal(InteractiveViewMode.Pan, pv.iViewMode);
				Assert.True(IsChecked(pan));
				Assert.False(IsChecked(Assert.Single(Items(pv, "Rotate"))));
				pan.PerformClick();
				Assert.True(IsChecked(pan));

				// Checked set in code raises ToolClick (the legend shows); a click unchecks before ToolClick (it hides)
				Form legend = (Form)typeof(PointVue.PointVue).GetField("colorElevationLegend", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pv);
				pv.SetColorElevationEnabledState(true);
				Assert.True(legend.Visible);
				List<ToolStripItem> copies = Items(pv, "View ElevationColors");
				Assert.Equal(2, copies.Count);
				Assert.All(copies, item => Assert.True(IsChecked(item)));
				copies[0].PerformClick();
				Assert.False(legend.Visible);
				Assert.All(copies, item => Assert.False(IsChecked(item)));
			}
		}

		/// <summary>
		/// The items showing a tool on the form's toolbars and in their menus.
		/// </summary>
		private static List<ToolStripItem> Items(Control control, string strKey)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			foreach (Control child in control.Controls)
			{
				if (child is ToolStrip)
				{
					AddItems(((ToolStrip)child).Items, strKey, items);
				}
				items.AddRange(Items(child, strKey));
			}
			return items;
		}

		private static void AddItems(ToolStripItemCollection collection, string strKey, List<ToolStripItem> items)
		{
			foreach (ToolStripItem item in collection)
			{
				if (item.Tag is ToolBase && ((ToolBase)item.Tag).Key == strKey)
				{
					items.Add(item);
				}
				if (item is ToolStripDropDownItem)
				{
					AddItems(((ToolStripDropDownItem)item).DropDownItems, strKey, items);
				}
			}
		}

		private static bool IsChecked(ToolStripItem item)
		{
			return item is ToolStripButton ? ((ToolStripButton)item).Checked : ((ToolStripMenuItem)item).Checked;
		}
	}
}
