using System;
using System.IO;
using System.Windows.Forms;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;
using CALTEVO.Repository.Shared;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the repository shared classes and client that need no server.
	/// </summary>
	public class RepositoryTests
	{
		private static string NewTempFolder()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "pvtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			return strFolder;
		}

		[Fact]
		public void R6_VerticalSystemXml_SavedLoadedAndListedInFileTree()
		{
			string strRoot = NewTempFolder();
			string strOrtho = Path.Combine(strRoot, "Vertical", "Orthometric");
			string strEllip = Path.Combine(strRoot, "Vertical", "Ellipsoid");
			Directory.CreateDirectory(strOrtho);
			Directory.CreateDirectory(strEllip);
			File.WriteAllText(Path.Combine(strRoot, "Vertical", "readme.txt"), "not a coordinate system");

			GCVerticalSystemIO vcs = new GCVerticalSystemIO("NAVD88", "NAVD88 - Geoid03 (Meters)", "Geoid03",
				(int)GCVerticalCoordinateSystemType.Geoid, "Meter", 1.0, "NAD83", null);
			Assert.True(vcs.SaveToXml(Path.Combine(strOrtho, "NAVD88.xml")));
			Assert.True(new GCVerticalSystemIO("Ellipsoid", "Ellipsoid (Feet)", "", (int)GCVerticalCoordinateSystemType.Ellipsoidal,
				"Feet", 0.3048, "", null).SaveToXml(Path.Combine(strEllip, "Ellipsoid (Feet).xml")));

			GCVerticalSystemIO loaded = GCVerticalSystemIO.CreateFromXml(Path.Combine(strOrtho, "NAVD88.xml"));
			Assert.Equal("NAVD88", loaded.Name);
			Assert.Equal(GCVerticalCoordinateSystemType.Geoid, loaded.Type);
			Assert.Equal("Geoid03", loaded.PathToFiles);
			Assert.Equal("NAD83", loaded.HorizontalDatum);
			Assert.Equal(0.3048, GCVerticalSystemIO.CreateFromXml(Path.Combine(strEllip, "Ellipsoid (Feet).xml")).UnitScaleFactor);

			GCCoordinateSystemNode tree = new GCCoordinateSystemNode(strRoot, "Coordinate Systems", "", ".XML");
			Assert.Equal(2, tree.TotalFileCount);
			GCCoordinateSystemNode vertical = Assert.Single(tree.Nodes);
			GCCoordinateSystemNode ortho = Array.Find(vertical.Nodes, n => n.Name == "Orthometric");
			GCCoordinateSystemNode navd = Assert.Single(ortho.Nodes);
			Assert.Equal("NAVD88", navd.Name);
			Assert.Equal(Path.Combine(strOrtho, "NAVD88.xml"), strRoot + navd.Filename);

			string strTreeFile = Path.Combine(strRoot, "tree.xml");
			Assert.True(tree.SaveToXml(strTreeFile));
			GCCoordinateSystemNode reloaded = GCCoordinateSystemNode.CreateFromXml(strTreeFile);
			Assert.Equal(2, reloaded.TotalFileCount);
			Assert.Equal("Coordinate Systems", reloaded.Name);
			Directory.Delete(strRoot, true);
		}

		[Fact]
		public void R6_VerticalSystemIO_ReadsFlatCustomFileAsUserFile()
		{
			string strRoot = NewTempFolder();
			string strFile = Path.Combine(strRoot, "Leica.xml");
			File.WriteAllText(strFile, "<LeicaVCS>\n  <CustomType>leica</CustomType>\n  <VCS>NAVD88</VCS>\n  <Units>Meters</Units>\n</LeicaVCS>\n");

			GCVerticalSystemIO vcs = GCVerticalSystemIO.CreateFromXml(strFile);
			Assert.Equal(GCVerticalCoordinateSystemType.UserFile, vcs.Type);
			Assert.Equal("leica", vcs.CustomInfo["CustomType"]);
			Assert.Equal("NAVD88", vcs.CustomInfo["VCS"]);
			Assert.Null(GCVerticalSystemIO.CreateFromXml(Path.Combine(strRoot, "missing.xml")));
			Directory.Delete(strRoot, true);
		}

		[Fact]
		public void K9_NRSTOpenDialog_ReturnsTheChosenRepositoryFile()
		{
			string strRoot = NewTempFolder();
			File.WriteAllText(Path.Combine(strRoot, "strip1.las"), "");
			NRSTOpenDialog dlg = new NRSTOpenDialog(3, 7);
			dlg.openFileDialog.InitialDirectory = strRoot;
			dlg.openFileDialog.Filter = "LAS files (*.las)|*.las";
			dlg.openFileDialog.FileName = "strip1.las";

			// press Open like a user; close the dialog if it does not accept the file
			int nTicks = 0;
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.AcceptButton != null)
					{
						if (nTicks++ == 0)
							((Button)form.AcceptButton).PerformClick();
						else if (nTicks > 20)
							form.Close();
						break;
					}
				}
			};
			timer.Start();
			DialogResult result = dlg.openFileDialog.ShowDialog();
			timer.Stop();

			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(Path.Combine(strRoot, "strip1.las"), dlg.openFileDialog.FileName);
			Directory.Delete(strRoot, true);
		}
	}
}
