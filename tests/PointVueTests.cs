using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using CALTEVO.LASLib;
using CALTEVO.PointVue;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using QuaneRex;
using Tao.OpenGl;
using Tao.Platform.Windows;
using Xunit;
using PointVueForm = CALTEVO.PointVue.PointVue;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs P1-P18 of PointVue, driven through its own main form, toolbar tools, event handlers and 3-D views under Xvfb,
	/// on small LAS files written by the library into a temp folder; the rules they rest on. PointVue's per-user settings
	/// (HKCU\Software\CALTEVO\PointVue) are put back as they were after each test.
	/// </summary>
	public class PointVueTests : IDisposable
	{
		private const string KEY = @"Software\CALTEVO\PointVue";
		private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		private const int NX = 20, NY = 10;

		private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "pv_" + Guid.NewGuid().ToString("N"));
		private readonly string[] m_astrArgs = Environment.GetCommandLineArgs();
		private readonly Dictionary<string, object> m_settings = new Dictionary<string, object>();
		private readonly string m_strDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");

		// Mono keeps the command line that Environment.GetCommandLineArgs() hands to PointVue_Activated here.
		[DllImport("__Internal")]
		private static extern int mono_runtime_set_main_args(int argc, string[] argv);

		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")]
		private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
		[DllImport("libX11.so.6")]
		private static extern int XCloseDisplay(IntPtr display);
		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

		public PointVueTests()
		{
			Directory.CreateDirectory(m_strDir);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
			{
				foreach (string name in (key == null ? new string[0] : key.GetValueNames()))
				{
					m_settings[name] = key.GetValue(name);
				}
			}
			Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
			Args();
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strDir);	// Mono's file dialogs start on the desktop
		}

		public void Dispose()
		{
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				form.Dispose();
			}
			mono_runtime_set_main_args(m_astrArgs.Length, m_astrArgs);
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strDesktop);
			Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
			{
				foreach (KeyValuePair<string, object> value in m_settings)
				{
					key.SetValue(value.Key, value.Value);
				}
			}
			Directory.Delete(m_strDir, true);
		}

		/// <summary>Makes the command line PointVue sees: PointVue.exe and the arguments.</summary>
		private static void Args(params string[] astrArgs)
		{
			List<string> args = new List<string> { "PointVue.exe" };
			args.AddRange(astrArgs);
			mono_runtime_set_main_args(args.Count, args.ToArray());
		}

		/// <summary>
		/// A LAS file of NX x NY points 1 m apart: Z = 100 + column/2 m, classes 2 / 5 / 6 by thirds of the columns,
		/// returns 1-3, intensity 10 x column + row, source ID 1 (rows 0-4) or 2; with rgb, the GPS time holds the AGAA
		/// colour R = 1000 x column, G = 2000 x row, B = 500.
		/// </summary>
		private string Las(string strName, byte format, bool rgb = false)
		{
			LASHdr hdr = LASTests.Hdr(26917, format);
			hdr.dXOffset = 500000;
			hdr.dYOffset = 4000000;
			string strPath = Path.Combine(m_strDir, strName);
			LAS las = new LAS();
			las.OpenWrite(strPath);
			las.WriteHeader(hdr);
			LASBufferedWriter w = new LASBufferedWriter(strPath);
			w.Init(las, 0, 4096, format);
			for (int i = 0; i < NX; i++)
			{
				for (int j = 0; j < NY; j++)
				{
					LASPointFormat1 pt = new LASPointFormat1();
					pt.X = i * 100;
					pt.Y = j * 100;
					pt.Z = 100000 + i * 500;
					pt.RetDirEdgeInfo = (byte)(((i + j) % 3 + 1) | (3 << 3));
					pt.Classification = (byte)(i < 7 ? 2 : i < 14 ? 5 : 6);
					pt.I = (ushort)(10 * i + j);
					pt.UserBitField = (ushort)(j < 5 ? 1 : 2);
					pt.GPSTime = rgb ? BitConverter.Int64BitsToDouble(unchecked((long)(0xCAFF000000000000UL
						| (ulong)(1000 * i) << 32 | (ulong)(2000 * j) << 16 | 500))) : i;
					w.AddToBuffer(pt);
				}
			}
			w.Close();
			return strPath;
		}

		private static object Get(object o, string strField)
		{
			return o.GetType().GetField(strField, ANY).GetValue(o);
		}

		private static object Call(object o, string strMethod, params object[] args)
		{
			return o.GetType().GetMethod(strMethod, ANY).Invoke(o, args);
		}

		/// <summary>Raises a control's (or menu item's) event as Windows Forms does, through its On... method.</summary>
		private static void Raise(object c, string strEvent, EventArgs e)
		{
			c.GetType().GetMethod("On" + strEvent, ANY, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
			Pump();
		}

		private static void Pump()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		/// <summary>The main window, shown as Main shows it.</summary>
		private static PointVueForm Start()
		{
			PointVueForm pv = new PointVueForm();
			pv.Show();
			Pump();
			return pv;
		}

		private static PointVueForm Open(string strPath)
		{
			PointVueForm pv = Start();
			Call(pv, "OpenLidarFile", strPath);
			Pump();
			return pv;
		}

		/// <summary>The toolbar or menu item of the tool with this key, as the user sees it (menus filled as on opening).</summary>
		private static ToolStripItem Item(Control c, string strKey, string strText = null)
		{
			foreach (Control child in c.Controls)
			{
				ToolStrip strip = child as ToolStrip;
				ToolStripItem item = (strip != null) ? Item(strip.Items, strKey, strText) : Item(child, strKey, strText);
				if (item != null)
				{
					return item;
				}
			}
			return null;
		}

		private static ToolStripItem Item(ToolStripItemCollection items, string strKey, string strText)
		{
			foreach (ToolStripItem item in items)
			{
				ToolBase tool = item.Tag as ToolBase;
				if (tool != null && tool.Key == strKey && (strText == null || strText == item.Text))
				{
					return item;
				}
				ToolStripDropDownItem menu = item as ToolStripDropDownItem;
				if (menu != null)
				{
					Raise(menu, "DropDownShow", EventArgs.Empty);		// Mono raises DropDownOpening there
					ToolStripItem inner = Item(menu.DropDownItems, strKey, strText);
					if (inner != null)
					{
						return inner;
					}
				}
			}
			return null;
		}

		/// <summary>Clicks the tool with this key on the toolbar or in its menu.</summary>
		private static void Click(PointVueForm pv, string strKey, string strText = null)
		{
			ToolStripItem item = Item(pv, strKey, strText);
			Assert.True(item != null && item.Available, strKey + " is not shown");
			item.PerformClick();
			Pump();
		}

		/// <summary>
		/// Runs action; each modal window it opens is handed once to answer, which closes it (a failure in answer closes
		/// the window and is thrown here).
		/// </summary>
		private static void Modal(Action action, Action<Form> answer)
		{
			List<Form> answered = new List<Form>();
			Exception error = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (form.Modal && form.Visible && !answered.Contains(form))
						{
							answered.Add(form);
							form.BeginInvoke((MethodInvoker)delegate
							{
								try
								{
									answer(form);
								}
								catch (Exception e)
								{
									error = error ?? e;
									form.Close();
								}
							});
						}
					}
				};
				timer.Start();
				action();
			}
			Pump();
			if (error != null)
			{
				throw new Exception(error.Message, error);
			}
		}

		/// <summary>Answers Mono's file dialog (it starts on the desktop, the temp folder here) with a file.</summary>
		private static void Pick(Form dlg, string strPath)
		{
			foreach (Control c in dlg.Controls)
			{
				if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
				{
					c.Text = strPath;		// the file name box
				}
			}
			((Button)dlg.AcceptButton).PerformClick();
		}

		/// <summary>The text of a message box.</summary>
		private static string MessageText(Form box)
		{
			return (string)Get(box, "msgbox_text");
		}

		/// <summary>Clicks a button of a dialog (only one the user can reach: on the shown tab, enabled).</summary>
		private static void Press(Form dlg, string strButton)
		{
			((Button)Get(dlg, strButton)).PerformClick();
			Pump();
		}

		/// <summary>Types a number into a numeric editor of a dialog and leaves it.</summary>
		private static UltraNumericEditor Type(Form dlg, string strEditor, string strText)
		{
			UltraNumericEditor une = (UltraNumericEditor)Get(dlg, strEditor);
			une.Text = strText;
			Raise(une, "Validating", new CancelEventArgs());
			return une;
		}

		private static void Tab(Form dlg, string strTab)
		{
			UltraTabControl tabs = (UltraTabControl)Get(dlg, "ultraTabControlViewSettings");
			tabs.SelectedTab = tabs.Tabs[strTab];
			Pump();
		}

		/// <summary>The cells of the columns of a View Settings grid, row after row as the grid shows them.</summary>
		private static List<object> Cells(Form dlg, string strGrid, params string[] astrColumns)
		{
			List<object> cells = new List<object>();
			foreach (UltraGridRow row in ((UltraGrid)Get(dlg, strGrid)).Rows)
			{
				foreach (string strColumn in astrColumns)
				{
					cells.Add(row.Cells[strColumn].Value);
				}
			}
			return cells;
		}

		private static View3d View(PointVueForm pv, int i = 0)
		{
			return (View3d)pv.MdiChildren[i];
		}

		private static SimpleOpenGlControl Gl3d(View3d v)
		{
			return (SimpleOpenGlControl)Get(v, "oglCtl");
		}

		/// <summary>The colours on screen of a view with their pixel counts (background left out).</summary>
		private static Dictionary<Color, int> Screen(View3d v)
		{
			SimpleOpenGlControl gl = Gl3d(v);
			gl.MakeCurrent();
			byte[] px = new byte[gl.Width * gl.Height * 4];
			Gl.glPixelStorei(Gl.GL_PACK_ROW_LENGTH, gl.Width);
			Gl.glReadBuffer(Gl.GL_FRONT);
			Gl.glReadPixels(0, 0, gl.Width, gl.Height, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, px);
			Dictionary<Color, int> colors = new Dictionary<Color, int>();
			for (int i = 0; i < px.Length; i += 4)
			{
				Color c = Color.FromArgb(px[i], px[i + 1], px[i + 2]);
				if (c.ToArgb() != Color.Black.ToArgb())
				{
					colors[c] = colors.ContainsKey(c) ? colors[c] + 1 : 1;
				}
			}
			return colors;
		}

		private static void Mouse(View3d v, string strEvent, MouseButtons button, int x, int y, int delta = 0)
		{
			Raise(Gl3d(v), "Mouse" + strEvent, new MouseEventArgs(button, 1, x, y, delta));
		}

		private static void Drag(View3d v, MouseButtons button, int x0, int y0, int x1, int y1)
		{
			Mouse(v, "Down", button, x0, y0);
			Mouse(v, "Move", button, (x0 + x1) / 2, (y0 + y1) / 2);
			Mouse(v, "Move", button, x1, y1);
			Mouse(v, "Up", button, x1, y1);
		}

		/// <summary>Drops (or drags over the window) a file as the desktop does.</summary>
		private static DragEventArgs Drop(Form f, string strEvent, string strPath)
		{
			DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { strPath }), 0, 0, 0,
				DragDropEffects.All, DragDropEffects.None);
			Raise(f, strEvent, e);
			return e;
		}

		/// <summary>Number of pixels of a view drawn in other colours than the axes (white) and the background.</summary>
		private static int Lit(View3d v)
		{
			int n = 0;
			foreach (KeyValuePair<Color, int> c in Screen(v))
			{
				n += (c.Key.R > 250 && c.Key.G > 250 && c.Key.B > 250) ? 0 : c.Value;
			}
			return n;
		}

		[Fact]
		public void P1_Start_ShowsMainWindowAndRestoresSettings()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
			{
				key.SetValue("STARTUP_X", 60);
				key.SetValue("STARTUP_Y", 50);
				key.SetValue("STARTUP_WIDTH", 900);
				key.SetValue("STARTUP_HEIGHT", 640);
				key.SetValue("MAX_POINTS_TO_READ", 12345);
				key.SetValue("WHEEL_POLARITY", -1);
				key.SetValue("MRU0001", "/data/b.las");
				key.SetValue("MRU0002", "/data/a.las");
			}
			PointVueForm pv = null;
			bool splash = false;
			List<string> shownTools = new List<string>();
			FieldInfo splashShown = typeof(SplashScreen).GetField("splash", ANY);
			EventHandler idle = delegate
			{
				// the first idle moment of Main's message loop: the window is up
				if (pv == null)
				{
					pv = (PointVueForm)Application.OpenForms[0];
					foreach (string key in new[] { "File", "View", "Tools", "Window", "Help", "File Open", "Fit" })
					{
						if (Item(pv, key).Available)
						{
							shownTools.Add(key);
						}
					}
					pv.Close();
				}
			};
			Application.Idle += idle;
			using (new System.Threading.Timer(delegate { splash |= splashShown.GetValue(null) != null; }, null, 0, 20))
			{
				typeof(PointVueForm).GetMethod("Main", ANY).Invoke(null, null);
			}
			Application.Idle -= idle;

			Assert.True(splash);
			Assert.Equal("PointVue LE", pv.Text);
			Assert.True(pv.IsMdiContainer);
			Assert.Equal(new[] { "File", "View", "Tools", "Help", "File Open" }, shownTools);	// the rest once a file is open
			Assert.Equal(new Rectangle(60, 50, 900, 640), pv.Bounds);
			Assert.Equal(12345, pv.optionsDlg.maxPointsToRead);
			Assert.Equal(-1, pv.optionsDlg.wheelPolarity);
			ListTool mru = (ListTool)pv.ultraTBMgr.Tools["MRUList"];
			Assert.Equal(new[] { "/data/b.las", "/data/a.las" }, new[] { mru.ListToolItems[0].Key, mru.ListToolItems[1].Key });
		}

		[Fact]
		public void P2_CommandLine_OpensFileAndSettingsTabOrReportsMissingFile()
		{
			string strLas = Las("cmd.las", 1);
			Args("-p", "7", "-s", "Depth", strLas);
			PointVueForm pv = Start();
			string strTab = null;
			Modal(() => Raise(pv, "Activated", EventArgs.Empty), dlg =>
			{
				strTab = ((Infragistics.Win.UltraWinTabControl.UltraTabControl)Get(dlg, "ultraTabControlViewSettings")).SelectedTab.Key;
				dlg.Close();
			});
			Assert.Equal("Depth", strTab);
			Assert.Equal(7, pv.projectID);
			Assert.Equal(NX * NY, pv.lidarPoints.Count);
			Assert.Single(pv.MdiChildren);
			Assert.Equal("PointVue LE - " + strLas, pv.Text);
			Raise(pv, "Activated", EventArgs.Empty);		// only the first activation reads the command line
			Assert.Single(pv.MdiChildren);

			string strTxt = Path.Combine(m_strDir, "notes.txt");
			File.WriteAllText(strTxt, "not a LAS file");
			Args(strTxt);
			pv = Start();
			string strMessage = null;
			Modal(() => Raise(pv, "Activated", EventArgs.Empty), box =>
			{
				strMessage = MessageText(box);
				box.Close();
			});
			Assert.Equal(strTxt + Strings.GetString("ERR_FileNoExist"), strMessage);
			Assert.Empty(pv.lidarPoints);
		}

		[Fact]
		public void P3_FileOpen_ReadsThinnedPointsBuildsHistogramsAndOpensView()
		{
			string strLas = Las("open.las", 1);
			PointVueForm pv = Start();
			pv.optionsDlg.maxPointsToRead = NX * NY / 2;
			Modal(() => Click(pv, "File Open"), dlg => Pick(dlg, strLas));
			Assert.Equal(NX * NY / 2, pv.lidarPoints.Count);		// every second point
			Assert.Equal("Data Thinned 1:2", ((StatusBarPanel)Get(pv, "statusBarStaticPanel")).Text);
			Assert.False(((Button)Get(pv, "butCancel")).Visible);
			Assert.Equal(new[] { 34, 33, 33 }, new[] { pv.returnHisto[1], pv.returnHisto[2], pv.returnHisto[3] });
			Assert.Equal(new[] { 35, 35, 30 }, new[] { pv.classHisto[2], pv.classHisto[5], pv.classHisto[6] });
			Assert.Equal(new object[] { 60, 40 }, new[] { pv.sourceIDHisto[1], pv.sourceIDHisto[2] });
			Assert.Equal(new[] { 100f, 109.5f }, new[] { pv.mbr.zmin, pv.mbr.zmax });
			Assert.Equal(100, pv.elevHisto.LowerPercentClip(0), 6);
			Assert.Equal(strLas, ((ListTool)pv.ultraTBMgr.Tools["MRUList"]).ListToolItems[0].Key);
			View3d v = View(pv);
			Assert.Equal("View : 1", v.Text);
			Assert.True(Lit(v) >= 90);		// the points are drawn

			// for work of unknown length the progress block moves on every tick with no other change
			StatusBarProgressPanel progress = (StatusBarProgressPanel)Get(pv, "progressPanel");
			int nDrawn = 0;
			pv.statusBar1.DrawItem += delegate(object sender, StatusBarDrawItemEventArgs e) { nDrawn += e.Panel == progress ? 1 : 0; };
			progress.AnimationTick = TimeSpan.FromMilliseconds(20);
			progress.AnimationStyle = ProgressDisplayStyle.Infinite;
			for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(10))
			{
				Application.DoEvents();
			}
			progress.AnimationStyle = ProgressDisplayStyle.LeftToRight;
			Assert.True(nDrawn > 5, nDrawn.ToString());
		}

		[Fact]
		public void P4_DropLasFile_OpensIt()
		{
			string strLas = Las("drop.las", 0);
			PointVueForm pv = Start();
			Assert.Equal(DragDropEffects.None, Drop(pv, "DragEnter", Path.Combine(m_strDir, "a.txt")).Effect);
			Assert.Equal(DragDropEffects.All, Drop(pv, "DragEnter", strLas).Effect);
			Drop(pv, "DragDrop", strLas);
			Assert.Equal(NX * NY, pv.lidarPoints.Count);
			Assert.True(Lit(View(pv)) >= 180);
		}

		[Fact]
		public void P5_RecentFiles_ReopenRemoveMissingCleanAndSave()
		{
			string a = Las("a.las", 0), b = Las("b.las", 1), c = Las("c.las", 0);
			PointVueForm pv = Open(a);
			Call(pv, "OpenLidarFile", c);
			Call(pv, "OpenLidarFile", b);
			ListToolItemsCollection mru = ((ListTool)pv.ultraTBMgr.Tools["MRUList"]).ListToolItems;
			Assert.Equal(new[] { b, c, a }, new[] { mru[0].Key, mru[1].Key, mru[2].Key });
			Click(pv, "MRUList", "a.las");
			Assert.Equal("PointVue LE - " + a, pv.Text);
			Assert.Equal(a, mru[0].Key);
			File.Delete(c);
			string strMessage = null;
			Modal(() => Click(pv, "MRUList", "c.las"), box =>
			{
				strMessage = MessageText(box);
				box.Close();
			});
			Assert.Equal(c + Strings.GetString("ERR_FileNoExist"), strMessage);
			Assert.Equal(2, mru.Count);
			File.Delete(b);
			Click(pv, "File CleanMRUList");
			Assert.Equal(a, mru[0].Key);
			Assert.Equal(1, mru.Count);
			pv.Close();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
			{
				Assert.Equal(new object[] { a, null }, new[] { key.GetValue("MRU0001"), key.GetValue("MRU0002") });
			}
		}

		[Fact]
		public void P6_CloseFileAndExit_SavesWindowOptionsAndRecentFiles()
		{
			string strLas = Las("close.las", 0);
			PointVueForm pv = Open(strLas);
			Click(pv, "File Close");
			Assert.Empty(pv.MdiChildren);
			Assert.Empty(pv.lidarPoints);
			Assert.Null(pv.m_las);
			Assert.Equal("PointVue LE", pv.Text);
			Assert.False(Item(pv, "Fit").Available);
			pv.Bounds = new Rectangle(70, 40, 800, 500);
			pv.optionsDlg.maxPointsToRead = 5000;
			pv.optionsDlg.wheelPolarity = -1;
			Click(pv, "File Exit");
			Assert.True(pv.IsDisposed);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
			{
				Assert.Equal(new object[] { 70, 40, 800, 500, 5000, -1, strLas }, new[] { key.GetValue("STARTUP_X"),
					key.GetValue("STARTUP_Y"), key.GetValue("STARTUP_WIDTH"), key.GetValue("STARTUP_HEIGHT"),
					key.GetValue("MAX_POINTS_TO_READ"), key.GetValue("WHEEL_POLARITY"), key.GetValue("MRU0001") });
			}
		}

		[Fact]
		public void P7_WindowNew_OpensAnotherViewWithItsOwnSettings()
		{
			PointVueForm pv = Open(Las("views.las", 0));
			Click(pv, "Window New");
			Assert.Equal(2, pv.MdiChildren.Length);
			View3d v1 = View(pv, 0), v2 = View(pv, 1);
			Assert.Equal("View : 2", v2.Text);
			Assert.True(Lit(v2) >= 180);
			List<string> windows = new List<string>();
			ToolStripDropDownItem menu = (ToolStripDropDownItem)Item(pv, "Window");
			Raise(menu, "DropDownShow", EventArgs.Empty);		// Mono raises DropDownOpening there
			foreach (ToolStripItem item in menu.DropDownItems)
			{
				windows.Add(item.Text);
			}
			Assert.Contains("&1 View : 1", windows);
			Assert.Contains("&2 View : 2", windows);

			// each view draws the classes in its own priority order (no Z-buffering: the points are sorted per view)
			foreach (View3d v in new[] { v1, v2 })
			{
				v.vsd.bZbuffering = false;
				v.vsd.colorBy = eColorBy.Classification;
				foreach (int c in new[] { 2, 5, 6 })
				{
					((ModulatableColor)v.vsd.classColorMap[c]).priority = (v == v1) ? c : 10 - c;
				}
			}
			v2.RenderScene();
			Assert.Equal(6, ((LidarPoint)pv.lidarPoints[0]).bClass);
			v1.RenderScene();
			Assert.Equal(2, ((LidarPoint)pv.lidarPoints[0]).bClass);
		}

		[Fact]
		public void P8_Navigate_RotatePanZoomAndWheel()
		{
			PointVueForm pv = Open(Las("nav.las", 0));
			View3d v = View(pv);
			ViewSettingsData vsd = v.vsd;
			Drag(v, MouseButtons.Left, 100, 100, 140, 80);		// Rotate is the starting mode: 0.375 degrees a pixel
			Assert.Equal(new[] { 15.0, -7.5 }, new[] { vsd.thetaZ, vsd.thetaX });
			vsd.thetaZ = vsd.thetaX = 0;
			v.RenderScene();
			FPoint3d c = vsd.center;
			Click(pv, "Pan");
			Drag(v, MouseButtons.Left, 100, 100, 150, 100);		// the data follows the mouse
			Assert.True(vsd.center.x < c.x - 1 && Math.Abs(vsd.center.y - c.y) < 0.01, c.x + " " + c.y + " -> " + vsd.center.x + " " + vsd.center.y);
			c = vsd.center;
			Click(pv, "Zoom In");
			Drag(v, MouseButtons.Middle, 100, 100, 100, 150);	// middle button pans in any mode
			Assert.True(vsd.center.y > c.y + 1 && vsd.zoomFactor == 1, c.y + " -> " + vsd.center.y);
			Mouse(v, "Down", MouseButtons.Left, 120, 120);
			Mouse(v, "Up", MouseButtons.Left, 120, 120);
			Assert.Equal(0.5, vsd.zoomFactor);					// a click zooms in twice
			SimpleOpenGlControl gl = Gl3d(v);
			Drag(v, MouseButtons.Left, 10, 10, 10 + gl.Width / 4, 10 + gl.Height / 8);
			Assert.Equal(0.125, vsd.zoomFactor, 2);				// the box fills the view
			Click(pv, "Zoom Out");
			for (int i = 0; i < 8; i++)
			{
				Mouse(v, "Down", MouseButtons.Left, gl.Width / 2, gl.Height / 2);
				Mouse(v, "Up", MouseButtons.Left, gl.Width / 2, gl.Height / 2);
			}
			Assert.Equal(6.0, vsd.zoomFactor);					// field of view kept below 180 degrees
			Assert.True(Lit(v) > 0);
			Mouse(v, "Wheel", MouseButtons.None, 120, 120, -120);
			Assert.Equal(6.0 * 0.76, vsd.zoomFactor, 6);
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			uint shift = XKeysymToKeycode(display, (IntPtr)0xFFE1);
			XTestFakeKeyEvent(display, shift, true, IntPtr.Zero);
			XCloseDisplay(display);
			Mouse(v, "Wheel", MouseButtons.None, 120, 120, 120);	// Shift + wheel: Z exaggeration
			display = XOpenDisplay(IntPtr.Zero);
			XTestFakeKeyEvent(display, shift, false, IntPtr.Zero);
			XCloseDisplay(display);
			Assert.Equal(1.12f, vsd.zExaggeration, 5);
			Assert.Equal("Z exaggeration: 1.12", pv.statusBarPanel1.Text);
		}

		[Fact]
		public void P9_FitAndPresetOrientations()
		{
			PointVueForm pv = Open(Las("fit.las", 0));
			View3d v = View(pv);
			int top = Lit(v);
			v.vsd.zoomFactor = 0.3;
			v.vsd.center.x += 5;
			Click(pv, "Fit");
			Assert.Equal(pv.mbr.center, v.vsd.center);
			Assert.Equal(1.0, v.vsd.zoomFactor);
			string[] tools = { "View Bottom", "View Left", "View Right", "View Front", "View Back", "View Top" };
			double[] thetas = { 180, 0, -90, 90, -90, -90, -90, 0, -90, 180, 0, 0 };
			for (int i = 0; i < tools.Length; i++)
			{
				Click(pv, tools[i]);
				Assert.Equal(new[] { thetas[2 * i], thetas[2 * i + 1] }, new[] { v.vsd.thetaX, v.vsd.thetaZ });
				if (tools[i] == "View Front")
				{
					Assert.True(Lit(v) < top);		// seen from the side the rows of points cover each other
				}
			}
			Assert.Equal(top, Lit(v));
		}

		[Fact]
		public void P10_ColorBy_EachModeColoursThePoints()
		{
			PointVueForm pv = Open(Las("colors.las", 1, true));
			View3d v = View(pv);
			Click(pv, "View AxesToggle");
			string[] tools = { "Colorby Classification", "Colorby Return", "Colorby SourceID", "Colorby Intensity", "Colorby Depth",
				"Colorby RGB" };
			eColorBy[] modes = { eColorBy.Classification, eColorBy.Return, eColorBy.SourceID, eColorBy.Intensity, eColorBy.Depth,
				eColorBy.RGB };
			int[] counts = { 3, 3, 2, 0, 0, 0 };	// distinct colours, 0 = many
			for (int i = 0; i < tools.Length; i++)
			{
				Click(pv, tools[i]);
				Assert.Equal(modes[i], v.vsd.colorBy);
				Dictionary<Color, int> colors = Screen(v);
				if (counts[i] > 0)
				{
					Assert.Equal(counts[i], colors.Count);
				}
				else
				{
					Assert.True(colors.Count >= 15, tools[i]);
				}
				bool grey = true;
				foreach (Color col in colors.Keys)
				{
					grey &= col.R == col.G && col.G == col.B;
				}
				Assert.Equal(modes[i] == eColorBy.Intensity, grey);
			}
			Click(pv, "Colorby Classification");
			Assert.True(Screen(v).ContainsKey(Color.FromArgb(200, 130, 0)));	// TerraScan ground
			Click(pv, "Apply Intensity");
			Assert.Equal(eColorBy.ClassAndIntensity, v.vsd.colorBy);
			Assert.True(Screen(v).Count > 3);
			Click(pv, "Colorby Depth");
			Assert.Equal(eColorBy.DepthAndIntensity, v.vsd.colorBy);
		}

		[Fact]
		public void P11_AxesToggle_ShowsAndHidesTheAxes()
		{
			PointVueForm pv = Open(Las("axes.las", 0));
			View3d v = View(pv);
			Color white = Color.FromArgb(255, 255, 255);
			Assert.True(Screen(v).ContainsKey(white));
			Click(pv, "View AxesToggle");
			Assert.False(v.vsd.bAxesOn);
			Assert.False(Screen(v).ContainsKey(white));
			Assert.True(Lit(v) >= 180);
			Click(pv, "View AxesToggle");
			Assert.True(Screen(v).ContainsKey(white));
		}

		[Fact]
		public void P12_ElevationLegend_FollowsTheActiveViewAndItsCloseBoxUnchecksTheTool()
		{
			PointVueForm pv = Open(Las("legend.las", 0));
			Click(pv, "Window New");
			View3d v1 = View(pv, 0), v2 = View(pv, 1);
			v2.vsd.saturation = 0.3;
			ColorElevationLegend legend = (ColorElevationLegend)Get(pv, "colorElevationLegend");
			Control inactive = (Control)Get(legend, "ulblInactive");
			Click(pv, "View ElevationColors");
			Assert.True(legend.Visible);
			Assert.False(inactive.Visible);					// view 2 colours by depth
			Assert.Equal(0.3, legend.elevationColorControl1.ColorSaturation);
			Modal(() => Click(pv, "View Settings"), dlg =>			// Depth: auto clip off, the user's high and low Z
			{
				Tab(dlg, "Depth");
				CALTEVO.iDEMSControls.ElevationColorControl depth = (CALTEVO.iDEMSControls.ElevationColorControl)Get(dlg, "elevationColorControl1");
				depth.AutoClip = false;
				depth.HighZ = 108;
				depth.LowZ = 102;
				Press(dlg, "bOK");
			});
			Assert.Equal(new double[] { 108, 102 }, new double[] { legend.elevationColorControl1.HighZ, legend.elevationColorControl1.LowZ });
			Click(pv, "Colorby Classification");
			Assert.True(inactive.Visible);
			v1.Activate();
			Pump();
			Assert.False(inactive.Visible);
			Assert.Equal(0.6, legend.elevationColorControl1.ColorSaturation);
			v2.Activate();
			Pump();
			Assert.True(inactive.Visible);
			legend.Close();									// its close box
			Pump();
			Assert.False(legend.Visible || legend.IsDisposed);
			Assert.False(((StateButtonTool)pv.ultraTBMgr.Tools["View ElevationColors"]).Checked);
			Assert.False(((ToolStripButton)Item(pv, "View ElevationColors")).Checked);
		}

		[Fact]
		public void P13_ViewSettings_ShowsAppliesDefaultsAndSavesAndLoadsTheActiveViewsSettings()
		{
			PointVueForm pv = Open(Las("settings.las", 0));
			View3d v = View(pv);
			v.vsd.pointSize = 2;
			v.vsd.saturation = 0.4;
			v.vsd.lowerIntensityPercentClip = 1.5;
			((ModulatableColor)v.vsd.classColorMap[5]).priority = 7;
			string strPvs = Path.Combine(m_strDir, "view.pvs");
			Color bg = Color.FromArgb(200, 100, 50);
			Modal(() => Click(pv, "View Settings"), dlg =>
			{
				if (!(dlg is ViewSettings))
				{
					Pick(dlg, strPvs);		// Save, then Load
					return;
				}
				UltraComboEditor size = (UltraComboEditor)Get(dlg, "ucePointSize"), colorBy = (UltraComboEditor)Get(dlg, "uceColorBy");
				UltraColorPicker background = (UltraColorPicker)Get(dlg, "ucpBackgroundColor");
				Assert.Equal(1, size.SelectedIndex);
				Assert.Equal(0.4, ((CALTEVO.iDEMSControls.ElevationColorControl)Get(dlg, "elevationColorControl1")).ColorSaturation);
				Assert.Equal(1.5, ((UltraNumericEditor)Get(dlg, "uneILowerClip")).Value);
				Assert.Equal(new object[] { 2, 1, 5, 7, 6, 1 }, Cells(dlg, "ugClass", "Value", "Priority"));
				Assert.Equal(new object[] { 1, 2, 3 }, Cells(dlg, "ugReturn", "Value"));
				Assert.Equal(new object[] { 1, 2 }, Cells(dlg, "ugSourceID", "Value"));
				size.SelectedIndex = 3;
				colorBy.Text = "Classification";
				background.Color = bg;
				Assert.Equal(5000000, Type(dlg, "uneMaxDisplayPoints", "0").Value);	// refused: it divides
				Press(dlg, "buttApply");
				Assert.Equal(new object[] { 4, eColorBy.Classification, bg }, new object[] { v.vsd.pointSize, v.vsd.colorBy, v.vsd.bgcolor });
				Press(dlg, "bSave");
				Press(dlg, "butDefault");
				Assert.Equal(new object[] { 0, eColorBy.Depth, Color.Black }, new object[] { size.SelectedIndex,
					colorBy.SelectedItem.DataValue, background.Color });
				Assert.Equal(new object[] { 2, 1, 5, 1, 6, 1 }, Cells(dlg, "ugClass", "Value", "Priority"));
				Press(dlg, "bLoad");
				Assert.Equal(new object[] { 3, eColorBy.Classification, bg }, new object[] { size.SelectedIndex,
					colorBy.SelectedItem.DataValue, background.Color });
				Assert.Equal(new object[] { 2, 1, 5, 7, 6, 1 }, Cells(dlg, "ugClass", "Value", "Priority"));
				Tab(dlg, "Return");
				Press(dlg, "bOK");
			});
			Assert.True(File.Exists(strPvs));
			Assert.True(Screen(v)[bg] > Gl3d(v).Width * Gl3d(v).Height / 2);		// the background drawn as chosen
			Assert.True(Screen(v).ContainsKey(Color.FromArgb(200, 130, 0)));		// ground points
		}

		[Fact]
		public void P14_EditRows_ChangesColourAndPriorityOfTheSelectedClassAndSourceIDRows()
		{
			PointVueForm pv = Open(Las("edit.las", 0));
			View3d v = View(pv);
			Action<Form> edit = null;
			string strMessage = null;
			Modal(() => Click(pv, "View Settings"), dlg =>
			{
				if (dlg is EditRows)
				{
					edit(dlg);
					((Button)dlg.AcceptButton).PerformClick();
					return;
				}
				if (!(dlg is ViewSettings))
				{
					strMessage = MessageText(dlg);
					dlg.Close();
					return;
				}
				Tab(dlg, "Classification");
				UltraGrid ug = (UltraGrid)Get(dlg, "ugClass");
				DataGridView grid = (DataGridView)ug.Controls[0];
				grid.Sort(grid.Columns["Name"], ListSortDirection.Descending);	// High Vegetation (5), Ground (2), Building (6)
				foreach (UltraGridRow row in ug.Rows)
				{
					row.Selected = (int)row.Cells["Value"].Value == 5;
				}
				edit = er =>
				{
					Assert.Equal(255, ((NumericUpDown)Get(er, "nudPriority")).Maximum);
					((CheckBox)Get(er, "cbChangeColor")).Checked = true;
					((RadioButton)Get(er, "rbSaturation")).Checked = true;
					((NumericUpDown)Get(er, "nudSaturation")).Value = 0.5M;
					((CheckBox)Get(er, "cbChangePriority")).Checked = true;
					((RadioButton)Get(er, "rbEqualsValue")).Checked = true;
				};
				Press(dlg, "ubEditClassRows");
				Assert.Equal(new object[] { 5, 5, Color.FromArgb(128, 255, 128), 2, 1, Color.FromArgb(200, 130, 0), 6, 1, Color.Red },
					Cells(dlg, "ugClass", "Value", "Priority", "Color"));

				grid.CurrentCell = grid.Rows[0].Cells["Priority"];		// a class priority above 255 is refused
				grid.BeginEdit(true);
				grid.EditingControl.Text = "300";
				grid.EndEdit();
				Pump();
				Assert.Equal(5, Cells(dlg, "ugClass", "Priority")[0]);

				Tab(dlg, "SourceID");
				foreach (UltraGridRow row in ((UltraGrid)Get(dlg, "ugSourceID")).Rows)
				{
					row.Selected = true;
				}
				edit = er =>
				{
					((CheckBox)Get(er, "cbChangeColor")).Checked = true;
					((Button)Get(er, "bColor")).BackColor = Color.Navy;
					((CheckBox)Get(er, "cbChangePriority")).Checked = true;
					((NumericUpDown)Get(er, "nudPriority")).Value = 9;
				};
				Press(dlg, "ubEditRows");
				Press(dlg, "bOK");
			});
			Assert.Equal(Strings.GetString("TXT_MaxPriority255"), strMessage);
			ModulatableColor high = (ModulatableColor)v.vsd.classColorMap[5], ground = (ModulatableColor)v.vsd.classColorMap[2];
			Assert.Equal(new object[] { 5, Color.FromArgb(128, 255, 128).ToArgb(), 1, Color.FromArgb(200, 130, 0).ToArgb() },
				new object[] { high.priority, high.baseColor.ToArgb(), ground.priority, ground.baseColor.ToArgb() });
			foreach (int id in new[] { 1, 2 })
			{
				ModulatableColor mc = (ModulatableColor)v.vsd.sourceIDColorMap[id];
				Assert.Equal(new object[] { 9, Color.Navy.ToArgb() }, new object[] { mc.priority, mc.baseColor.ToArgb() });
			}
			Assert.False(pv.ClassPrioritySorted || pv.SourceIDPrioritySorted);
		}

		[Fact]
		public void P15_FileInformation_ShowsTheHeaderAndVariableLengthRecords()
		{
			string strLas = Las("info.las", 1);
			PointVueForm pv = Open(strLas);
			string strInfo = null;
			Modal(() => Click(pv, "Tools File Information"), dlg =>
			{
				strInfo = ((Control)Get(dlg, "uteFileInfo")).Text;
				dlg.Close();
			});
			foreach (string strLine in new[] { "Information for: " + strLas, "Version:\t\t\t1.1", "System Identifier:\t\tCALTEVO",
				"Point Data Format(0-99):\t1", "Number of point records:\t200", "  by return:\t\t[1]- 67  [2]- 67  [3]- 66  [4]- 0  [5]- 0  ",
				"XYZ scales :\t\t0.01  0.01  0.001", "Max XYZs:\t\t" + N6(500019) + "    " + N6(4000009) + "    " + N6(109.5),
				"\tUser ID: \t\tLASF_Projection", "\tRecord ID: \t34735", "\tDescription: \tCALTEVO Timestamp" })
			{
				Assert.True(strInfo.Contains(strLine + "\r\n"), strInfo);
			}
		}

		private static string N6(double d)
		{
			return d.ToString("N6").PadLeft(15);
		}

		[Fact]
		public void P16_CompareHeader_ShowsHeaderAndLoadedPointExtents()
		{
			PointVueForm pv = Start();
			pv.optionsDlg.maxPointsToRead = NX * NY / 3;		// every third point: the last row is not read
			Call(pv, "OpenLidarFile", Las("compare.las", 0));
			string strText = null;
			Modal(() => Click(pv, "Tools CompareHeader"), dlg =>
			{
				strText = dlg.Text + "\n" + ((frmText)dlg).TextBox.Text;
				dlg.Close();
			});
			Assert.Equal(Strings.GetString("TXT_ComparePointsToHeaderRange") + "\n"
				+ Strings.GetString("TXT_HeaderMinXYZ") + "\t\t" + N6(500000) + "    " + N6(4000000) + "    " + N6(100) + "\r\n"
				+ Strings.GetString("TXT_PointsMinXYZ") + "\t\t" + N6(500000) + "    " + N6(4000000) + "    " + N6(100) + "\r\n"
				+ Strings.GetString("TXT_HeaderMaxXYZ") + "\t\t" + N6(500019) + "    " + N6(4000009) + "    " + N6(109.5) + "\r\n"
				+ Strings.GetString("TXT_PointsMaxXYZ") + "\t\t" + N6(500019) + "    " + N6(4000008) + "    " + N6(109.5) + "\r\n",
				strText);
		}

		[Fact]
		public void P17_Options_MaxPointsReopensTheFileAndWheelPolarityReverses()
		{
			PointVueForm pv = Open(Las("options.las", 0));
			string strQuestion = null;
			Modal(() => Click(pv, "Tools Options"), dlg =>
			{
				if (!(dlg is Options))
				{
					strQuestion = MessageText(dlg);
					dlg.DialogResult = DialogResult.Yes;
					return;
				}
				Assert.Equal(10000000, Type(dlg, "uneMaxReadPoints", "0").Value);		// refused: nothing would be read
				Type(dlg, "uneMaxReadPoints", "50");
				((UltraCheckEditor)Get(dlg, "uceWheelPolarity")).Checked = true;
				Press(dlg, "butOK");
			});
			Assert.Equal(Strings.GetString("Maximum points to read from the file has changed.  Do you want to reopen the file to reflect this new setting ?"),
				strQuestion);
			Assert.Equal(new object[] { 50, -1, "Data Thinned 1:4" }, new object[] { pv.lidarPoints.Count, pv.optionsDlg.wheelPolarity,
				((StatusBarPanel)Get(pv, "statusBarStaticPanel")).Text });
			View3d v = View(pv);
			Mouse(v, "Wheel", MouseButtons.None, 120, 120, -120);
			Assert.Equal(1.24, v.vsd.zoomFactor, 6);			// the wheel zooms the other way
		}

		[Fact]
		public void P18_AboutShowsProductAndVersionAndHelpAsksForItsChm()
		{
			PointVueForm pv = Start();
			List<string> texts = new List<string>();
			Modal(() =>
			{
				Click(pv, "Help About");
				Click(pv, "Help PointVueHelp");
			}, dlg =>
			{
				texts.Add(dlg is About ? dlg.Text + "|" + dlg.Controls[0].Text : MessageText(dlg));
				dlg.Close();
			});
			Assert.Equal("About PointVue LE|PointVue LE\nVersion 1.0.0", texts[0]);
			Assert.Contains("NIIRS10/PointVue_LE.chm", texts[1].Replace('\\', '/'));		// no CHM viewer here
		}

		[Fact]
		public void View3d_PartialRepaintFromBackingStoreKeepsTheColours()
		{
			PointVueForm pv = Open(Las("repaint.las", 0));
			View3d v = View(pv);
			Click(pv, "Colorby Classification");
			Dictionary<Color, int> drawn = Screen(v);
			SimpleOpenGlControl gl = Gl3d(v);
			using (Graphics g = gl.CreateGraphics())
			{
				Raise(gl, "Paint", new PaintEventArgs(g, new Rectangle(0, 0, gl.Width, gl.Height / 2)));	// uncovered
			}
			Assert.Equal(drawn, Screen(v));
		}

		[Fact]
		public void PvsFile_ReadBackWhateverAssemblyWroteItWithDefaultSourceIDColoursAndTheirLevels()
		{
			ViewSettingsData vsd = new ViewSettingsData();
			vsd.sourceIDColorMap = vsd.CreateDefaultSourceIDColorMap(new Hashtable { { 12, 1 }, { 3, 5 }, { 7, 2 } }, 65536);
			vsd.colorBy = eColorBy.SourceIDandIntensity;
			vsd.center.x = 12.5f;
			MemoryStream ms = new MemoryStream();
			new BinaryFormatter().Serialize(ms, vsd);
			ms.Position = 0;
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = (SerializationBinder)Activator.CreateInstance(typeof(ViewSettingsData).Assembly.GetType(
				"CALTEVO.PointVue.PointVueSettingsDeserializationBinder"), true);
			ViewSettingsData back = (ViewSettingsData)bf.Deserialize(ms);
			Assert.Equal(new object[] { eColorBy.SourceIDandIntensity, 12.5f, 3 }, new object[] { back.colorBy, back.center.x,
				back.sourceIDColorMap.Count });
			int hue = 0;
			foreach (int id in new[] { 3, 7, 12 })		// the pool's hues in the order of the IDs
			{
				ModulatableColor mc = (ModulatableColor)back.sourceIDColorMap[id];
				Assert.Equal(QuaneRex.Colors.ColorUtil.HSVtoRGB(hue, 0.6f, 0.8f), mc.baseColor);
				Assert.Equal(mc.baseColor.G / 255.0, mc.RGBFromIntensityIndex(255)[1], 6);		// levels rebuilt after loading
				hue += 150;
			}
			Assert.Equal(typeof(ModulatableColor), bf.Binder.BindToType("PointVue LE, Version=2.0.0.0", "PointVue.ModulatableColor"));
			Assert.Throws<SerializationException>(() => bf.Binder.BindToType("mscorlib", "System.IO.FileInfo"));   // no settings type
		}

		[Fact]
		public void RGB_ReadFromTaggedGPSTimeOfFormat1Only()
		{
			string strRgb = Las("rgb.las", 1, true);
			PointVueForm pv = Open(strRgb);
			Assert.True(pv.bRGBData);
			Assert.Equal(new float[] { 3000, 8000, 500 }, ((LidarPoint)pv.lidarPoints[3 * NY + 4]).rgb);
			Assert.True(Item(pv, "Colorby RGB").Available);
			Call(pv, "OpenLidarFile", Las("time.las", 1));		// GPS time without the AGAA tag
			Assert.False(pv.bRGBData);
			Assert.Null(((LidarPoint)pv.lidarPoints[0]).rgb);
			Call(pv, "OpenLidarFile", strRgb);
			Call(pv, "OpenLidarFile", Las("f0.las", 0));		// format 0 after an RGB file
			Assert.False(pv.bRGBData);
			Assert.False(Item(pv, "Colorby RGB").Available);
		}

		[Fact]
		public void Histogram_ClipsInterpolateInsideBinsAndNeedsOneBin()
		{
			Histogram h = new Histogram(10, 0, 100);
			double[] values = new double[100];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = i + 0.5;
			}
			h.AddData(values);
			Assert.Equal(new[] { 25.0, 90.0, 0.0, 100.0 },
				new[] { h.LowerPercentClip(25), h.UpperPercentClip(10), h.LowerPercentClip(0), h.UpperPercentClip(0) });
			h = new Histogram(4, 0, 4);
			h.AddData(new double[] { -3, 9, 2.5 });				// outside the range: end bins
			Assert.Equal(new[] { 1, 0, 1, 1 }, h.Counts);
			Assert.Throws<ArgumentOutOfRangeException>(() => new Histogram(0, 5, 5));	// PointVue then takes 255 bins
		}

		[Fact]
		public void ColorMaps_HueFromElevationGreyFromIntensityClassColours()
		{
			ElevationColorMap ecm = new ElevationColorMap();
			ecm.Initialize(100, 200, false, 30, false, 10);		// continuous hue over [low, high], clamped
			Assert.Equal(new[] { 0f, 180f, 0f }, new[] { ecm.HueFromElevation(50), ecm.HueFromElevation(150), ecm.HueFromElevation(250) });
			Assert.Equal(new[] { 0.8f, 0, 0 }, ecm.RGBFromElevationAndSat(100, 1));
			ecm.Initialize(100, 200, true, 30, false, 10);		// discrete steps of 359.5 / 12 degrees
			Assert.Equal((float)(6 * 359.5 / 12), ecm.HueFromElevation(150), 3);
			ecm.Initialize(100, 200, false, 30, true, 10);		// 30 degrees a 10 m interval
			Assert.Equal(150f, ecm.HueFromElevation(150), 3);
			IntensityColorMap icm = new IntensityColorMap();
			icm.Initialize(10, 110);
			Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, icm.RGBFromIntensity(60));
			Assert.Equal(new[] { 0, 255 }, new[] { icm.IndexFromIntensity(0), icm.IndexFromIntensity(200) });
			ModulatableColor mc = new ModulatableColor(Color.FromArgb(200, 100, 0), 256, 3);
			Assert.Equal(100 / 255.0, mc.RGBFromIntensityIndex(255)[1], 6);
			Assert.Equal(new[] { 0f, 0, 0 }, mc.RGBFromIntensityIndex(0));
			ViewSettingsData vsd = new ViewSettingsData();
			int[] classes = new int[256];
			classes[2] = 5;
			classes[200] = 1;
			vsd.classColorMap = vsd.CreateDefaultColorMap(classes, 256);
			vsd.OverrideClassColorMapWithTerraScanDefaults();
			Assert.Equal(2, vsd.classColorMap.Count);
			ModulatableColor ground = (ModulatableColor)vsd.classColorMap[2];
			Assert.Equal(new object[] { "Ground", Color.FromArgb(200, 130, 0).ToArgb() }, new object[] { ground.descr, ground.baseColor.ToArgb() });
			Assert.Empty(vsd.CreateDefaultColorMap(new int[8], 0));
		}

		[Fact]
		public void ScaledWorldtoWorldXform_TakesRawLasIntegersToCentredFloatsAndBack()
		{
			LASHdr hdr = new LASHdr();
			hdr.dXScale = hdr.dYScale = 0.01;
			hdr.dZScale = 0.001;
			hdr.dXOffset = hdr.dMinX = 500000;
			hdr.dYOffset = hdr.dMinY = 4000000;
			hdr.dMaxX = 500100;
			hdr.dMaxY = 4000050;
			ScaledWorldtoWorldXform x = new ScaledWorldtoWorldXform(0);
			x.ComputeXformFromLASHeader(hdr);
			// raw point (1000, 500, 123456) is world (500010, 4000005, 123.456); X and Y from the centre of the extent
			Assert.Equal(-40, 1000 * x.xCompositeScale + x.xCompositeOffset, 6);
			Assert.Equal(-20, 500 * x.yCompositeScale + x.yCompositeOffset, 6);
			Assert.Equal(123.456, 123456 * x.zCompositeScale + x.zCompositeOffset, 6);
			FPoint3d p = x.TransformWorldToScaledWorld(500010, 4000005, 123.456);
			Assert.Equal(new[] { -40f, -20f, 123.456f }, new[] { p.x, p.y, p.z });
			Assert.Equal(new[] { 500010f, 4000005f, 123.456f }, x.TransformScaledWorldToWorld(p.x, p.y, p.z));
		}
	}
}
