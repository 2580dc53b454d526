using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CALTEVO.iDEMSControls;
using CALTEVO.iDEMSLib;
using CALTEVO.Repository.API;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// The LAS output filter control (DefineOutput) in a form, with its class map, sources and settings in the repository
	/// server stand-in (ClassMap parameters; project 4 of RepositoryServer.xml).
	/// </summary>
	[Collection("Repository")]
	public class DefineOutputTests
	{
		private IGCUtility m_util;
		private IGCCredentials m_creds;

		public DefineOutputTests(RepositoryServerFixture server)
		{
			m_util = CALTEVO.Repository.Client.GCRepository.GetIGCUtility();
			m_creds = m_util.EstablishCredentials("analyst", System.Environment.MachineName);
		}

		[Fact]
		public void C2_DefineOutput_BuildsThePointFilterFromTheSelectionsAndKeepsThemInTheRepository()
		{
			IGCProject project = m_util.OpenProject(4);
			Form form = new Form();
			DefineOutput output = new DefineOutput();
			form.Controls.Add(output);
			form.ClientSize = output.Size;
			UltraGrid classes = Find<UltraGrid>(output, "ugClasses");
			UltraGrid sources = Find<UltraGrid>(output, "ugSources");
			ArrayList seen = new ArrayList();
			LASPointFilter filter = null;
			object[] restored = null;
			Exception failure = null;
			form.Shown += delegate
			{
				try
				{
					output.LoadSettingsFromRepository("C2 Test", "Ground.", project, m_creds, m_util);
					seen.Add(Include(classes, "Class") + " / " + Include(sources, "Source ID") + " " + classes.Enabled + sources.Enabled);
					Find<UltraCheckEditor>(output, "uceAllClasses").Checked = false;
					Select(classes, 3, 5);
					Click(classes, Row(classes, "Class", 5));
					Click(classes, Row(classes, "Class", 3));
					Click(classes, Row(classes, "Class", 5));
					Click(classes, Row(classes, "Class", 6));
					Find<UltraCheckEditor>(output, "ucbAllSources").Checked = false;
					Click(sources, Row(sources, "Source ID", 7));
					seen.Add(Include(classes, "Class") + " / " + Include(sources, "Source ID") + " " + classes.Enabled + sources.Enabled);
					Find<UltraComboEditor>(output, "uceReturns").SelectedIndex = 1;
					Find<UltraCheckEditor>(output, "ucbReturn2").Checked = true;
					seen.Add(Enabled(output, "ucbReturn1", "ucbReturn2", "ucbReturnL", "uosSynthetic"));
					Find<UltraCheckEditor>(output, "uceSynthetic").Checked = true;
					((RadioButton)Find<UltraOptionSet>(output, "uosSynthetic").Controls[1]).PerformClick();
					seen.Add(Enabled(output, "ucbReturn1", "ucbReturn2", "ucbReturnL", "uosSynthetic"));
					filter = output.PointFilter;
					output.SaveSettingsToRepository("C2 Test", "Ground.", project, m_creds);

					Click(sources, Row(sources, "Source ID", 7));
					Find<UltraComboEditor>(output, "uceReturns").SelectedIndex = 0;
					Find<UltraCheckEditor>(output, "uceSynthetic").Checked = false;
					output.LoadSettingsFromRepository("C2 Test", "Ground.", project, m_creds, m_util);
					seen.Add(Include(classes, "Class") + " / " + Include(sources, "Source ID") + " " + classes.Enabled + sources.Enabled);
					restored = new object[] { output.ReturnType, output.ReturnNumbers, output.PointTypeFilter };
				}
				catch (Exception ex)
				{
					failure = ex;
				}
				form.Close();
			};
			form.ShowDialog();

			Assert.Null(failure);
			Assert.Equal(new object[] {
				"1+ 2+ 3+ 5+ 6+ 7+ 9+ / 0+ 7+ 9+ FalseFalse",
				"1+ 2+ 3- 5- 6- 7+ 9+ / 0+ 7- 9+ TrueTrue",
				"False True True False",
				"False True True True",
				"1+ 2+ 3- 5- 6- 7+ 9+ / 0+ 7- 9+ TrueTrue" }, seen.ToArray());
			Assert.Equal(new object[] { ReturnType.FIRST, ReturnNums.TWO, PointTypes.SYNTHETIC | PointTypes.KEYPOINT_CHECKBIT | PointTypes.WITHHELD_CHECKBIT }, restored);
			Assert.Equal(new[] { true, false, false, true, false }, new[] { filter.classFilter[2], filter.classFilter[3], filter.classFilter[2 | 0x20], filter.classFilter[7 | 0x80], filter.classFilter[12] });
			Assert.Equal(new[] { true, true, true, false }, new[] { filter.returnFilter[9], filter.returnFilter[17], filter.returnFilter[18], filter.returnFilter[27] });
			Assert.Equal(new[] { 0, 9 }, filter.sourceFilter.sourceIds);
			Assert.Equal(new[] { 0, 9 }, (int[])m_creds.GetParameterValue("C2 Test", project, "Ground.Sources", null));
			Assert.Null(m_creds.GetParameterValue("C2 Test", null, "Ground.Sources", null));
			form.Dispose();
		}

		private static T Find<T>(Control parent, string strName) where T : Control
		{
			return (T)parent.Controls.Find(strName, true)[0];
		}

		/// <summary>
		/// The rows of a grid as "value+" (included) or "value-", in display order.
		/// </summary>
		private static string Include(UltraGrid grid, string strKey)
		{
			ArrayList rows = new ArrayList();
			foreach (UltraGridRow row in grid.Rows)
			{
				rows.Add(row.Cells[strKey].Text + ((bool)row.Cells["Include"].Value ? "+" : "-"));
			}
			return string.Join(" ", (string[])rows.ToArray(typeof(string)));
		}

		private static string Enabled(Control parent, params string[] names)
		{
			return string.Join(" ", Array.ConvertAll(names, name => parent.Controls.Find(name, true)[0].Enabled.ToString()));
		}

		private static UltraGridRow Row(UltraGrid grid, string strKey, int nValue)
		{
			foreach (UltraGridRow row in grid.Rows)
			{
				if ((int)row.Cells[strKey].Value == nValue)
				{
					return row;
				}
			}
			return null;
		}

		private static void Select(UltraGrid grid, params int[] classes)
		{
			foreach (UltraGridRow row in grid.Rows)
			{
				row.Selected = Array.IndexOf(classes, (int)row.Cells["Class"].Value) >= 0;
			}
		}

		/// <summary>
		/// Presses and releases the left mouse button on the Include cell of a row, as the grid's own view gets them.
		/// </summary>
		private static void Click(UltraGrid grid, UltraGridRow row)
		{
			DataGridView view = (DataGridView)grid.Controls[0];
			Rectangle cell = view.GetCellDisplayRectangle(0, row.Index, false);
			MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
			foreach (string strMethod in new[] { "OnMouseDown", "OnMouseUp" })
			{
				view.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { args });
			}
		}
	}
}
