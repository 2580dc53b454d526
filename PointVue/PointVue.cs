/*
 * Hosts a viewer for LAS lidar point files as an MDI main window: it loads a file's points into
 * memory, gathers statistics, and opens 3D view windows that draw those shared points. A file
 * enters through OpenLidarFile, which always clears the previous state, reads and thins points
 * block by block in ReadLIDARFile, builds histograms and data-component flags, and only then lets
 * PostLidarFileRead open a view. Toolbar clicks all go through ultraTBMgr_ToolClick, which changes
 * the active view's settings or the interaction mode of every view. SyncTools shows or hides tools
 * by their Tag values as files and views come and go. Window geometry, options and the recent-file
 * list are stored in the registry on close and restored on load.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using CALTEVO.LASLib;
using QuaneRex;
using Infragistics.Win.UltraWinToolbars;

namespace CALTEVO.PointVue
{
	
	public class PointVue : System.Windows.Forms.Form
	{
		/// <summary>
		/// Upper limit on samples fed to the histograms; BuildHistograms strides through
		/// lidarPoints so that about this many or fewer values are binned.
		/// </summary>
		const int MAX_HISTOGRAM_POINTS = 1000000;

		/// <summary>
		/// Registry value names under which window geometry and options are saved in
		/// PointVue_Closing and read back in PointVue_Load.
		/// </summary>
		const string STARTUP_X = "STARTUP_X";
		const string STARTUP_Y = "STARTUP_Y";
		const string STARTUP_HEIGHT = "STARTUP_HEIGHT";
		const string STARTUP_WIDTH = "STARTUP_WIDTH";
		const string MAX_POINTS_TO_READ = "MAX_POINTS_TO_READ";
		const string WHEEL_POLARITY = "WHEEL_POLARITY";
		const string AUTOLOAD_REPOSITORY_COLORMAPS = "AUTOLOAD_REPOSITORY_COLORMAPS";

		/// <summary>
		/// Fallback window position and size used when the registry has no saved values.
		/// </summary>
		const int DEFAULT_STARTUP_X = 20;
		const int DEFAULT_STARTUP_Y = 20;
		const int DEFAULT_STARTUP_HEIGHT = 600;
		const int DEFAULT_STARTUP_WIDTH = 700;

		/// <summary>
		/// Records which priority order lidarPoints was last sorted into by SortBy.
		/// </summary>
		public enum eSortedBy { NotSorted = 0, ClassificationPriority = 1, SourceIDPriority = 2 };

		/// <summary>
		/// Bit flags combined into lidarDataComponents; depth is always present and the others are
		/// ORed in by BuildHistograms when the data actually varies.
		/// </summary>
		public enum eLidarDataComponents { NoInfo = 0, DepthInfo = 0x01,	
										   ReturnInfo = 0x02, 
										   ClassificationInfo = 0x04,
										   IntensityInfo = 0x08,
										   SourceIDInfo = 0x10 };
		/// <summary>
		/// Values stored in toolbar tool Tag fields and read by SyncTools: 0 keeps a tool as
		/// designed, 1 shows it only while a view is open, 2 shows it only while a file is loaded.
		/// </summary>
		const int TAG_SHOW_ALWAYS = 0;
		const int TAG_SHOW_OPENVIEW = 1;
		const int TAG_SHOW_OPENFILE = 2;


		private System.Windows.Forms.ImageList TBImageList;		
		private UltraToolbarsDockArea _PointVue_Toolbars_Dock_Area_Top;
		public Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTBMgr;
		private UltraToolbarsDockArea _PointVue_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _PointVue_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _PointVue_Toolbars_Dock_Area_Right;


		/// <summary>
		/// Per-user registry store shared by window geometry, options, the MRU list and the
		/// DebugInfo switches.
		/// </summary>
		private AppUserRegistrySetting aurs = new AppUserRegistrySetting("PointVue");

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set on the first Activated event so command-line arguments are processed once only.
		/// </summary>
		private bool bCmdLineProcessed = false;
		/// <summary>
		/// True only between a successful file read and CloseLidarFile; NewWindow refuses to create
		/// views while it is false.
		/// </summary>
		private bool bCanCreateView = false;
		
		/// <summary>
		/// Running ranges seeded with opposite extremes so the first point always replaces them;
		/// reset at the start of every read.
		/// </summary>
		private float minIntensity = float.MaxValue;
		private float maxIntensity = float.MinValue;
		private float minRGB = float.MaxValue;
		private float maxRGB = float.MinValue;
		
		/// <summary>
		/// Set by the Cancel button and polled after each block in ReadLIDARFile to stop reading
		/// early.
		/// </summary>
		private bool bHaltReading = false;

		public Options optionsDlg = new Options();
		
		public StatusBar statusBar1;

		public Histogram elevHisto;
		
		public Histogram intensityHisto;

		/// <summary>
		/// Point counts per return number, 8 slots, filled while reading.
		/// </summary>
		public int[] returnHisto;

		/// <summary>
		/// Point counts per classification value, 256 slots, filled while reading.
		/// </summary>
		public int[] classHisto;

		public Histogram rgbHisto;

		/// <summary>
		/// Point counts per source ID, keyed by the boxed int ID; its Count is the number of
		/// distinct IDs seen.
		/// </summary>
		public Hashtable sourceIDHisto;

		/// <summary>
		/// Open LAS reader for the current file, or null when no file is loaded; CloseLidarFile
		/// closes it and nulls it.
		/// </summary>
		public LAS m_las = null;
		public System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private StatusBarProgressPanel progressPanel;
		private Button butCancel;
		private StatusBarPanel statusBarStaticPanel;
		
		/// <summary>
		/// All loaded points as LidarPoint objects, shared by every view and re-ordered in place by
		/// SortBy.
		/// </summary>
		public ArrayList lidarPoints = new ArrayList();
		
		/// <summary>
		/// Bounding box of the file in scaled world coordinates, built from the header extents;
		/// "Fit" recentres views on its centre.
		/// </summary>
		public MBR mbr = new MBR();

		/// <summary>
		/// Current interaction mode; applied to new views' cursors and changed by the Zoom, Pan,
		/// Rotate and Select tools.
		/// </summary>
		public InteractiveViewMode iViewMode = InteractiveViewMode.Rotate;

		/// <summary>
		/// Transform between file world coordinates and the scaled coordinates the points are
		/// stored in; recomputed from each file's header.
		/// </summary>
		public ScaledWorldtoWorldXform swtow = new ScaledWorldtoWorldXform((uint)0);
		
		/// <summary>
		/// Path and file name of current LIDAR file 
		/// </summary>
		private string currentLidarFile = "";
		
		/// <summary>
		/// unique number for indentifying new view windows
		/// </summary>
		private int nNextViewNumber = 1;

		/// <summary>
		/// Localised product name used for the title bar, message boxes and Help menu captions.
		/// </summary>
		public string productName = Strings.GetString("PointVue LE"); 

		public eSortedBy sortedBy = eSortedBy.NotSorted;
		
		/// <summary>
		/// Set to true by SortBy when a classification or source-ID sort is done; this class never
		/// clears them.
		/// </summary>
		public bool SourceIDPrioritySorted = false;
		
		public bool ClassPrioritySorted = false;
		
		public int projectID = 0;
		
		/// <summary>
		/// Name of the view whose settings drove the last sort.
		/// </summary>
		public string sortedForView = "";
		
		/// <summary>
		/// Legend window created once in the constructor and shown or hidden by the "View
		/// ElevationColors" tool.
		/// </summary>
		private ColorElevationLegend colorElevationLegend;

		/// <summary>
		/// Non-null while a modal view-settings dialog is open; RefreshControlBox does nothing in
		/// that state.
		/// </summary>
		public Form modalForm = null;
		
		public bool bRGBData = false;  // Flag which indicates if the loaded points contain RGB values assigned in the AGAA format
		
		/// <summary>
		/// Reset to depth only before each build of histograms, so flags from a previous file never
		/// carry over.
		/// </summary>
		public int lidarDataComponents = (int)eLidarDataComponents.DepthInfo;  // 1 = Depth Info (always there)
																						  // 2 = Return Number Info
																						  // 4 = Classification Info
																				          // 8 = Intensity Info

		public PointVue()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Created after InitializeComponent so the legend can refer to a fully built main
			// form.
			colorElevationLegend = new ColorElevationLegend(this);

			progressPanel.ShowText = false;
			progressPanel.AnimationStyle = ProgressDisplayStyle.LeftToRight;

			this.Text = productName;

			// Caption setup and MRU loading are wrapped so a missing tool key or registry problem
			// does not stop the form from opening; any exception is discarded.
			try
			{
				ToolBase tbase = ultraTBMgr.Tools["Help PointVueHelp"];
				tbase.SharedProps.Caption = productName + Strings.GetString(" Help");
				tbase = ultraTBMgr.Tools["Help About"];
				tbase.SharedProps.Caption = Strings.GetString("About ") + productName + "...";
				// Load up MRU menu items folder and the MRU context menu folder.
				LoadMRUList();
			}
			catch ( System.Exception )
			{

			}
		}

        #region Class Overrides


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Components are disposed only on explicit disposal, not from the finalizer path; the
			// base class is always called.
			if(disposing)
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion 
 
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PointVue));
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ViewingMode");
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("ColorbyMode");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbMenu");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Window");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbView");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Open");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom In", "ViewingMode");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Out", "ViewingMode");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pan", "ViewingMode");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rotate", "ViewingMode");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "ViewingMode");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Depth");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Intensity");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Classification");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Return");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby SourceID");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby RGB");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Apply Intensity", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View AxesToggle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View ElevationColors", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File CleanMRUList");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("MRUList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Settings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Top");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Bottom");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Front");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Back");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View ElevationColors", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools File Information");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools CompareHeader");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools Options");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Window");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Window New");
			Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool1 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool FileOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Open");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Settings");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools Options");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools Triangulate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Window New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Top");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Bottom");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Isometric");
			Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool2 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "ViewingMode");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom In", "ViewingMode");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Out", "ViewingMode");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pan", "ViewingMode");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rotate", "ViewingMode");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Front");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Back");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools File Information");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help PointVueHelp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help About");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help PointVueHelp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help About");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Depth");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Intensity");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Classification");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby Return");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby CandI");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("MRUList");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View AxesToggle", "");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby DandI");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File CleanMRUList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby SourceID");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Apply Intensity", "");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View ElevationColors", "");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Colorby RGB");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tools CompareHeader");
			this.TBImageList = new System.Windows.Forms.ImageList(this.components);
			this._PointVue_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraTBMgr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._PointVue_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._PointVue_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._PointVue_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.progressPanel = new CALTEVO.PointVue.StatusBarProgressPanel();
			this.statusBarStaticPanel = new System.Windows.Forms.StatusBarPanel();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ultraTBMgr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarStaticPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// TBImageList
			// 
			this.TBImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("TBImageList.ImageSize")));
			this.TBImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TBImageList.ImageStream")));
			this.TBImageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// _PointVue_Toolbars_Dock_Area_Top
			// 
			this._PointVue_Toolbars_Dock_Area_Top.AccessibleDescription = resources.GetString("_PointVue_Toolbars_Dock_Area_Top.AccessibleDescription");
			this._PointVue_Toolbars_Dock_Area_Top.AccessibleName = resources.GetString("_PointVue_Toolbars_Dock_Area_Top.AccessibleName");
			this._PointVue_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PointVue_Toolbars_Dock_Area_Top.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.Anchor")));
			this._PointVue_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._PointVue_Toolbars_Dock_Area_Top.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.BackgroundImage")));
			this._PointVue_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._PointVue_Toolbars_Dock_Area_Top.Enabled = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.Enabled")));
			this._PointVue_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PointVue_Toolbars_Dock_Area_Top.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.ImeMode")));
			this._PointVue_Toolbars_Dock_Area_Top.Location = ((System.Drawing.Point)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.Location")));
			this._PointVue_Toolbars_Dock_Area_Top.Name = "_PointVue_Toolbars_Dock_Area_Top";
			this._PointVue_Toolbars_Dock_Area_Top.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.RightToLeft")));
			this._PointVue_Toolbars_Dock_Area_Top.Size = ((System.Drawing.Size)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.Size")));
			this._PointVue_Toolbars_Dock_Area_Top.Text = resources.GetString("_PointVue_Toolbars_Dock_Area_Top.Text");
			this._PointVue_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTBMgr;
			this._PointVue_Toolbars_Dock_Area_Top.Visible = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Top.Visible")));
			// 
			// ultraTBMgr
			// 
			this.ultraTBMgr.DesignerFlags = 1;
			this.ultraTBMgr.DockWithinContainer = this;
			this.ultraTBMgr.ImageListLarge = this.TBImageList;
			this.ultraTBMgr.ImageListSmall = this.TBImageList;
			this.ultraTBMgr.MdiMergeable = false;
			optionSet1.AllowAllUp = false;
			optionSet2.AllowAllUp = false;
			this.ultraTBMgr.OptionSets.Add(optionSet1);
			this.ultraTBMgr.OptionSets.Add(optionSet2);
			this.ultraTBMgr.ShowFullMenusDelay = 500;
			this.ultraTBMgr.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			appearance1.BackColor = System.Drawing.Color.Transparent;
			ultraToolbar1.Settings.Appearance = appearance1;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Edge;
			ultraToolbar1.ShowInToolbarList = false;
			ultraToolbar1.Text = resources.GetString("ultraToolbar1.Text");
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   popupMenuTool1,
																							   popupMenuTool2,
																							   popupMenuTool3,
																							   popupMenuTool4,
																							   popupMenuTool5});
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			appearance2.BackColor = System.Drawing.Color.Transparent;
			ultraToolbar2.Settings.Appearance = appearance2;
			ultraToolbar2.Text = resources.GetString("ultraToolbar2.Text");
			stateButtonTool1.InstanceProps.Caption = resources.GetString("resource.Caption");
			stateButtonTool1.InstanceProps.IsFirstInGroup = true;
			stateButtonTool4.Checked = true;
			buttonTool2.InstanceProps.Caption = resources.GetString("resource.Caption1");
			buttonTool2.InstanceProps.IsFirstInGroup = true;
			buttonTool3.InstanceProps.Caption = resources.GetString("resource.Caption2");
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			stateButtonTool6.InstanceProps.Caption = resources.GetString("resource.Caption3");
			stateButtonTool6.InstanceProps.IsFirstInGroup = true;
			stateButtonTool7.Checked = true;
			stateButtonTool8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  buttonTool1,
																							  stateButtonTool1,
																							  stateButtonTool2,
																							  stateButtonTool3,
																							  stateButtonTool4,
																							  stateButtonTool5,
																							  buttonTool2,
																							  buttonTool3,
																							  buttonTool4,
																							  buttonTool5,
																							  buttonTool6,
																							  buttonTool7,
																							  buttonTool8,
																							  stateButtonTool6,
																							  stateButtonTool7,
																							  stateButtonTool8});
			this.ultraTBMgr.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																									   ultraToolbar1,
																									   ultraToolbar2});
			popupMenuTool6.SharedProps.Caption = resources.GetString("resource.Caption4");
			popupMenuTool6.SharedProps.Category = resources.GetString("resource.Category");
			popupMenuTool6.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption");
			popupMenuTool6.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription");
			popupMenuTool6.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText");
			buttonTool12.InstanceProps.Caption = resources.GetString("resource.Caption5");
			buttonTool12.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   buttonTool9,
																							   buttonTool10,
																							   buttonTool11,
																							   buttonTool12,
																							   listTool1});
			popupMenuTool7.SharedProps.Caption = resources.GetString("resource.Caption6");
			popupMenuTool7.SharedProps.Category = resources.GetString("resource.Category1");
			popupMenuTool7.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption1");
			popupMenuTool7.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription1");
			popupMenuTool7.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText1");
			stateButtonTool9.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   buttonTool13,
																							   buttonTool14,
																							   buttonTool15,
																							   buttonTool16,
																							   buttonTool17,
																							   buttonTool18,
																							   buttonTool19,
																							   stateButtonTool9});
			popupMenuTool8.SharedProps.Caption = resources.GetString("resource.Caption7");
			popupMenuTool8.SharedProps.Category = resources.GetString("resource.Category2");
			popupMenuTool8.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption2");
			popupMenuTool8.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription2");
			popupMenuTool8.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText2");
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   buttonTool20,
																							   buttonTool21,
																							   buttonTool22});
			popupMenuTool9.SharedProps.Caption = resources.GetString("resource.Caption8");
			popupMenuTool9.SharedProps.Category = resources.GetString("resource.Category3");
			popupMenuTool9.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption3");
			popupMenuTool9.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription3");
			popupMenuTool9.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText3");
			popupMenuTool9.Tag = (object)2;
			popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								buttonTool23,
																								mdiWindowListTool1});
			appearance3.Image = 1;
			FileOpen.SharedProps.AppearancesSmall.Appearance = appearance3;
			FileOpen.SharedProps.Caption = resources.GetString("resource.Caption9");
			FileOpen.SharedProps.Category = resources.GetString("resource.Category4");
			FileOpen.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption4");
			FileOpen.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription4");
			FileOpen.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText4");
			buttonTool24.SharedProps.Caption = resources.GetString("resource.Caption10");
			buttonTool24.SharedProps.Category = resources.GetString("resource.Category5");
			buttonTool24.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption5");
			buttonTool24.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription5");
			buttonTool24.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText5");
			buttonTool24.Tag = (object)2;
			buttonTool25.SharedProps.Caption = resources.GetString("resource.Caption11");
			buttonTool25.SharedProps.Category = resources.GetString("resource.Category6");
			buttonTool25.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption6");
			buttonTool25.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription6");
			buttonTool25.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText6");
			buttonTool26.SharedProps.Caption = resources.GetString("resource.Caption12");
			buttonTool26.SharedProps.Category = resources.GetString("resource.Category7");
			buttonTool26.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption7");
			buttonTool26.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription7");
			buttonTool26.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText7");
			buttonTool27.SharedProps.Caption = resources.GetString("resource.Caption13");
			buttonTool27.SharedProps.Category = resources.GetString("resource.Category8");
			buttonTool27.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption8");
			buttonTool27.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription8");
			buttonTool27.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText8");
			buttonTool28.SharedProps.Caption = resources.GetString("resource.Caption14");
			buttonTool28.SharedProps.Category = resources.GetString("resource.Category9");
			buttonTool28.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption9");
			buttonTool28.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription9");
			buttonTool28.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText9");
			buttonTool28.SharedProps.Visible = false;
			buttonTool29.SharedProps.Caption = resources.GetString("resource.Caption15");
			buttonTool29.SharedProps.Category = resources.GetString("resource.Category10");
			buttonTool29.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption10");
			buttonTool29.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription10");
			buttonTool29.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText10");
			buttonTool30.SharedProps.Caption = resources.GetString("resource.Caption16");
			buttonTool30.SharedProps.Category = resources.GetString("resource.Category11");
			buttonTool30.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption11");
			buttonTool30.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription11");
			buttonTool30.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText11");
			buttonTool30.Tag = (object)1;
			buttonTool31.SharedProps.Caption = resources.GetString("resource.Caption17");
			buttonTool31.SharedProps.Category = resources.GetString("resource.Category12");
			buttonTool31.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption12");
			buttonTool31.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription12");
			buttonTool31.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText12");
			buttonTool31.Tag = (object)1;
			buttonTool32.SharedProps.Caption = resources.GetString("resource.Caption18");
			buttonTool32.SharedProps.Category = resources.GetString("resource.Category13");
			buttonTool32.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption13");
			buttonTool32.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription13");
			buttonTool32.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText13");
			buttonTool32.Tag = (object)1;
			buttonTool33.SharedProps.Caption = resources.GetString("resource.Caption19");
			buttonTool33.SharedProps.Category = resources.GetString("resource.Category14");
			buttonTool33.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption14");
			buttonTool33.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription14");
			buttonTool33.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText14");
			buttonTool33.Tag = (object)1;
			buttonTool34.SharedProps.Caption = resources.GetString("resource.Caption20");
			buttonTool34.SharedProps.Category = resources.GetString("resource.Category15");
			buttonTool34.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption15");
			buttonTool34.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription15");
			buttonTool34.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText15");
			buttonTool34.Tag = (object)1;
			appearance4.Image = 2;
			buttonTool35.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance4;
			buttonTool35.SharedProps.Caption = resources.GetString("resource.Caption21");
			buttonTool35.SharedProps.Category = resources.GetString("resource.Category16");
			buttonTool35.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption16");
			buttonTool35.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription16");
			buttonTool35.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText16");
			buttonTool35.Tag = (object)1;
			stateButtonTool10.OptionSetKey = "ViewingMode";
			appearance5.Image = 3;
			stateButtonTool10.SharedProps.AppearancesSmall.Appearance = appearance5;
			stateButtonTool10.SharedProps.Caption = resources.GetString("resource.Caption22");
			stateButtonTool10.SharedProps.Category = resources.GetString("resource.Category17");
			stateButtonTool10.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption17");
			stateButtonTool10.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription17");
			stateButtonTool10.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText17");
			stateButtonTool10.Tag = (object)1;
			stateButtonTool11.OptionSetKey = "ViewingMode";
			appearance6.Image = 5;
			stateButtonTool11.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance6;
			stateButtonTool11.SharedProps.Caption = resources.GetString("resource.Caption23");
			stateButtonTool11.SharedProps.Category = resources.GetString("resource.Category18");
			stateButtonTool11.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption18");
			stateButtonTool11.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription18");
			stateButtonTool11.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText18");
			stateButtonTool11.Tag = (object)1;
			stateButtonTool12.OptionSetKey = "ViewingMode";
			appearance7.Image = 0;
			stateButtonTool12.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance7;
			stateButtonTool12.SharedProps.Caption = resources.GetString("resource.Caption24");
			stateButtonTool12.SharedProps.Category = resources.GetString("resource.Category19");
			stateButtonTool12.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption19");
			stateButtonTool12.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription19");
			stateButtonTool12.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText19");
			stateButtonTool12.Tag = (object)1;
			stateButtonTool13.OptionSetKey = "ViewingMode";
			appearance8.Image = 4;
			stateButtonTool13.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance8;
			stateButtonTool13.SharedProps.Caption = resources.GetString("resource.Caption25");
			stateButtonTool13.SharedProps.Category = resources.GetString("resource.Category20");
			stateButtonTool13.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption20");
			stateButtonTool13.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription20");
			stateButtonTool13.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText20");
			stateButtonTool13.Tag = (object)1;
			stateButtonTool14.Checked = true;
			stateButtonTool14.OptionSetKey = "ViewingMode";
			appearance9.Image = 6;
			stateButtonTool14.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance9;
			stateButtonTool14.SharedProps.Caption = resources.GetString("resource.Caption26");
			stateButtonTool14.SharedProps.Category = resources.GetString("resource.Category21");
			stateButtonTool14.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption21");
			stateButtonTool14.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription21");
			stateButtonTool14.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText21");
			stateButtonTool14.Tag = (object)1;
			buttonTool36.SharedProps.Caption = resources.GetString("resource.Caption27");
			buttonTool36.SharedProps.Category = resources.GetString("resource.Category22");
			buttonTool36.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption22");
			buttonTool36.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription22");
			buttonTool36.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText22");
			buttonTool36.Tag = (object)1;
			buttonTool37.SharedProps.Caption = resources.GetString("resource.Caption28");
			buttonTool37.SharedProps.Category = resources.GetString("resource.Category23");
			buttonTool37.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption23");
			buttonTool37.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription23");
			buttonTool37.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText23");
			buttonTool37.Tag = (object)1;
			buttonTool38.SharedProps.Caption = resources.GetString("resource.Caption29");
			buttonTool38.SharedProps.Category = resources.GetString("resource.Category24");
			buttonTool38.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption24");
			buttonTool38.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription24");
			buttonTool38.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText24");
			buttonTool38.Tag = (object)1;
			popupMenuTool10.SharedProps.Caption = resources.GetString("resource.Caption30");
			popupMenuTool10.SharedProps.Category = resources.GetString("resource.Category25");
			popupMenuTool10.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption25");
			popupMenuTool10.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription25");
			popupMenuTool10.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText25");
			popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								buttonTool39,
																								buttonTool40});
			appearance10.Image = 7;
			buttonTool43.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance10;
			buttonTool43.SharedProps.Caption = resources.GetString("resource.Caption31");
			buttonTool43.SharedProps.Category = resources.GetString("resource.Category26");
			buttonTool43.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption26");
			buttonTool43.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription26");
			buttonTool43.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText26");
			buttonTool43.Tag = (object)1;
			appearance11.Image = 9;
			buttonTool44.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance11;
			buttonTool44.SharedProps.Caption = resources.GetString("resource.Caption32");
			buttonTool44.SharedProps.Category = resources.GetString("resource.Category27");
			buttonTool44.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption27");
			buttonTool44.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription27");
			buttonTool44.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText27");
			buttonTool44.Tag = (object)1;
			appearance12.Image = 8;
			buttonTool45.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance12;
			buttonTool45.SharedProps.Caption = resources.GetString("resource.Caption33");
			buttonTool45.SharedProps.Category = resources.GetString("resource.Category28");
			buttonTool45.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption28");
			buttonTool45.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription28");
			buttonTool45.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText28");
			buttonTool45.Tag = (object)1;
			appearance13.Image = 10;
			buttonTool46.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance13;
			buttonTool46.SharedProps.Caption = resources.GetString("resource.Caption34");
			buttonTool46.SharedProps.Category = resources.GetString("resource.Category29");
			buttonTool46.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption29");
			buttonTool46.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription29");
			buttonTool46.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText29");
			buttonTool46.Tag = (object)1;
			appearance14.Image = 11;
			buttonTool47.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance14;
			buttonTool47.SharedProps.Caption = resources.GetString("resource.Caption35");
			buttonTool47.SharedProps.Category = resources.GetString("resource.Category30");
			buttonTool47.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption30");
			buttonTool47.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription30");
			buttonTool47.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText30");
			buttonTool47.Tag = (object)1;
			listTool2.DisplayCheckmark = false;
			listTool2.MaxItemsToDisplay = 5;
			stateButtonTool15.Checked = true;
			appearance15.Image = 12;
			stateButtonTool15.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance15;
			stateButtonTool15.SharedProps.Caption = resources.GetString("resource.Caption36");
			stateButtonTool15.SharedProps.Category = resources.GetString("resource.Category31");
			stateButtonTool15.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption31");
			stateButtonTool15.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription31");
			stateButtonTool15.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText31");
			stateButtonTool15.Tag = (object)1;
			appearance16.Image = 13;
			buttonTool48.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance16;
			buttonTool48.SharedProps.Caption = resources.GetString("resource.Caption37");
			buttonTool48.SharedProps.Category = resources.GetString("resource.Category32");
			buttonTool48.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption32");
			buttonTool48.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription32");
			buttonTool48.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText32");
			buttonTool48.Tag = (object)1;
			buttonTool49.SharedProps.Caption = resources.GetString("resource.Caption38");
			buttonTool49.SharedProps.Category = resources.GetString("resource.Category33");
			buttonTool49.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption33");
			buttonTool49.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription33");
			buttonTool49.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText33");
			appearance17.Image = 14;
			buttonTool50.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance17;
			buttonTool50.SharedProps.Caption = resources.GetString("resource.Caption39");
			buttonTool50.SharedProps.Category = resources.GetString("resource.Category34");
			buttonTool50.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption34");
			buttonTool50.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription34");
			buttonTool50.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText34");
			buttonTool50.Tag = (object)1;
			appearance18.Image = 15;
			stateButtonTool16.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance18;
			stateButtonTool16.SharedProps.Caption = resources.GetString("resource.Caption40");
			stateButtonTool16.SharedProps.Category = resources.GetString("resource.Category35");
			stateButtonTool16.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption35");
			stateButtonTool16.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription35");
			stateButtonTool16.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText35");
			stateButtonTool16.Tag = (object)1;
			stateButtonTool17.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			appearance19.Image = 16;
			stateButtonTool17.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance19;
			stateButtonTool17.SharedProps.Caption = resources.GetString("resource.Caption41");
			stateButtonTool17.SharedProps.Category = resources.GetString("resource.Category36");
			stateButtonTool17.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption36");
			stateButtonTool17.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription36");
			stateButtonTool17.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText36");
			stateButtonTool17.Tag = (object)1;
			appearance20.Image = 17;
			buttonTool51.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance20;
			buttonTool51.SharedProps.Caption = resources.GetString("resource.Caption42");
			buttonTool51.SharedProps.Category = resources.GetString("resource.Category37");
			buttonTool51.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption37");
			buttonTool51.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription37");
			buttonTool51.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText37");
			buttonTool51.Tag = (object)1;
			buttonTool52.SharedProps.Caption = resources.GetString("resource.Caption43");
			buttonTool52.SharedProps.Category = resources.GetString("resource.Category38");
			buttonTool52.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption38");
			buttonTool52.SharedProps.CustomizerDescription = resources.GetString("resource.CustomizerDescription38");
			buttonTool52.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText38");
			buttonTool52.Tag = (object)1;
			this.ultraTBMgr.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   popupMenuTool6,
																							   popupMenuTool7,
																							   popupMenuTool8,
																							   popupMenuTool9,
																							   FileOpen,
																							   buttonTool24,
																							   buttonTool25,
																							   buttonTool26,
																							   buttonTool27,
																							   buttonTool28,
																							   buttonTool29,
																							   buttonTool30,
																							   buttonTool31,
																							   buttonTool32,
																							   buttonTool33,
																							   buttonTool34,
																							   mdiWindowListTool2,
																							   buttonTool35,
																							   stateButtonTool10,
																							   stateButtonTool11,
																							   stateButtonTool12,
																							   stateButtonTool13,
																							   stateButtonTool14,
																							   buttonTool36,
																							   buttonTool37,
																							   buttonTool38,
																							   popupMenuTool10,
																							   buttonTool41,
																							   buttonTool42,
																							   buttonTool43,
																							   buttonTool44,
																							   buttonTool45,
																							   buttonTool46,
																							   buttonTool47,
																							   listTool2,
																							   stateButtonTool15,
																							   buttonTool48,
																							   buttonTool49,
																							   buttonTool50,
																							   stateButtonTool16,
																							   stateButtonTool17,
																							   buttonTool51,
																							   buttonTool52});
			this.ultraTBMgr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTBMgr_ToolClick);
			// 
			// _PointVue_Toolbars_Dock_Area_Bottom
			// 
			this._PointVue_Toolbars_Dock_Area_Bottom.AccessibleDescription = resources.GetString("_PointVue_Toolbars_Dock_Area_Bottom.AccessibleDescription");
			this._PointVue_Toolbars_Dock_Area_Bottom.AccessibleName = resources.GetString("_PointVue_Toolbars_Dock_Area_Bottom.AccessibleName");
			this._PointVue_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PointVue_Toolbars_Dock_Area_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.Anchor")));
			this._PointVue_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._PointVue_Toolbars_Dock_Area_Bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.BackgroundImage")));
			this._PointVue_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._PointVue_Toolbars_Dock_Area_Bottom.Enabled = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.Enabled")));
			this._PointVue_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PointVue_Toolbars_Dock_Area_Bottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.ImeMode")));
			this._PointVue_Toolbars_Dock_Area_Bottom.Location = ((System.Drawing.Point)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.Location")));
			this._PointVue_Toolbars_Dock_Area_Bottom.Name = "_PointVue_Toolbars_Dock_Area_Bottom";
			this._PointVue_Toolbars_Dock_Area_Bottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.RightToLeft")));
			this._PointVue_Toolbars_Dock_Area_Bottom.Size = ((System.Drawing.Size)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.Size")));
			this._PointVue_Toolbars_Dock_Area_Bottom.Text = resources.GetString("_PointVue_Toolbars_Dock_Area_Bottom.Text");
			this._PointVue_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTBMgr;
			this._PointVue_Toolbars_Dock_Area_Bottom.Visible = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Bottom.Visible")));
			// 
			// _PointVue_Toolbars_Dock_Area_Left
			// 
			this._PointVue_Toolbars_Dock_Area_Left.AccessibleDescription = resources.GetString("_PointVue_Toolbars_Dock_Area_Left.AccessibleDescription");
			this._PointVue_Toolbars_Dock_Area_Left.AccessibleName = resources.GetString("_PointVue_Toolbars_Dock_Area_Left.AccessibleName");
			this._PointVue_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PointVue_Toolbars_Dock_Area_Left.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.Anchor")));
			this._PointVue_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._PointVue_Toolbars_Dock_Area_Left.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.BackgroundImage")));
			this._PointVue_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._PointVue_Toolbars_Dock_Area_Left.Enabled = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.Enabled")));
			this._PointVue_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PointVue_Toolbars_Dock_Area_Left.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.ImeMode")));
			this._PointVue_Toolbars_Dock_Area_Left.Location = ((System.Drawing.Point)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.Location")));
			this._PointVue_Toolbars_Dock_Area_Left.Name = "_PointVue_Toolbars_Dock_Area_Left";
			this._PointVue_Toolbars_Dock_Area_Left.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.RightToLeft")));
			this._PointVue_Toolbars_Dock_Area_Left.Size = ((System.Drawing.Size)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.Size")));
			this._PointVue_Toolbars_Dock_Area_Left.Text = resources.GetString("_PointVue_Toolbars_Dock_Area_Left.Text");
			this._PointVue_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTBMgr;
			this._PointVue_Toolbars_Dock_Area_Left.Visible = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Left.Visible")));
			// 
			// _PointVue_Toolbars_Dock_Area_Right
			// 
			this._PointVue_Toolbars_Dock_Area_Right.AccessibleDescription = resources.GetString("_PointVue_Toolbars_Dock_Area_Right.AccessibleDescription");
			this._PointVue_Toolbars_Dock_Area_Right.AccessibleName = resources.GetString("_PointVue_Toolbars_Dock_Area_Right.AccessibleName");
			this._PointVue_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PointVue_Toolbars_Dock_Area_Right.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.Anchor")));
			this._PointVue_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._PointVue_Toolbars_Dock_Area_Right.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.BackgroundImage")));
			this._PointVue_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._PointVue_Toolbars_Dock_Area_Right.Enabled = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.Enabled")));
			this._PointVue_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PointVue_Toolbars_Dock_Area_Right.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.ImeMode")));
			this._PointVue_Toolbars_Dock_Area_Right.Location = ((System.Drawing.Point)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.Location")));
			this._PointVue_Toolbars_Dock_Area_Right.Name = "_PointVue_Toolbars_Dock_Area_Right";
			this._PointVue_Toolbars_Dock_Area_Right.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.RightToLeft")));
			this._PointVue_Toolbars_Dock_Area_Right.Size = ((System.Drawing.Size)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.Size")));
			this._PointVue_Toolbars_Dock_Area_Right.Text = resources.GetString("_PointVue_Toolbars_Dock_Area_Right.Text");
			this._PointVue_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTBMgr;
			this._PointVue_Toolbars_Dock_Area_Right.Visible = ((bool)(resources.GetObject("_PointVue_Toolbars_Dock_Area_Right.Visible")));
			// 
			// statusBar1
			// 
			this.statusBar1.AccessibleDescription = resources.GetString("statusBar1.AccessibleDescription");
			this.statusBar1.AccessibleName = resources.GetString("statusBar1.AccessibleName");
			this.statusBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("statusBar1.Anchor")));
			this.statusBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusBar1.BackgroundImage")));
			this.statusBar1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("statusBar1.Dock")));
			this.statusBar1.Enabled = ((bool)(resources.GetObject("statusBar1.Enabled")));
			this.statusBar1.Font = ((System.Drawing.Font)(resources.GetObject("statusBar1.Font")));
			this.statusBar1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("statusBar1.ImeMode")));
			this.statusBar1.Location = ((System.Drawing.Point)(resources.GetObject("statusBar1.Location")));
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.progressPanel,
																						  this.statusBarStaticPanel});
			this.statusBar1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("statusBar1.RightToLeft")));
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = ((System.Drawing.Size)(resources.GetObject("statusBar1.Size")));
			this.statusBar1.TabIndex = ((int)(resources.GetObject("statusBar1.TabIndex")));
			this.statusBar1.Text = resources.GetString("statusBar1.Text");
			this.statusBar1.Visible = ((bool)(resources.GetObject("statusBar1.Visible")));
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("statusBarPanel1.Alignment")));
			this.statusBarPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel1.Icon")));
			this.statusBarPanel1.MinWidth = ((int)(resources.GetObject("statusBarPanel1.MinWidth")));
			this.statusBarPanel1.Text = resources.GetString("statusBarPanel1.Text");
			this.statusBarPanel1.ToolTipText = resources.GetString("statusBarPanel1.ToolTipText");
			this.statusBarPanel1.Width = ((int)(resources.GetObject("statusBarPanel1.Width")));
			// 
			// progressPanel
			// 
			this.progressPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("progressPanel.Alignment")));
			this.progressPanel.AnimationStyle = CALTEVO.PointVue.ProgressDisplayStyle.Infinite;
			this.progressPanel.AnimationTick = System.TimeSpan.Parse("00:00:00.5000000");
			this.progressPanel.EndPoint = ((long)(100));
			this.progressPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("progressPanel.Icon")));
			this.progressPanel.MinWidth = ((int)(resources.GetObject("progressPanel.MinWidth")));
			this.progressPanel.ProgressPosition = ((long)(0));
			this.progressPanel.ShowText = true;
			this.progressPanel.StartPoint = ((long)(0));
			this.progressPanel.StepSize = ((long)(10));
            this.progressPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.progressPanel.Text = resources.GetString("progressPanel.Text");
			this.progressPanel.TextFont = new System.Drawing.Font("Arial", 8F);
			this.progressPanel.ToolTipText = resources.GetString("progressPanel.ToolTipText");
			this.progressPanel.Width = ((int)(resources.GetObject("progressPanel.Width")));
			// 
			// statusBarStaticPanel
			// 
			this.statusBarStaticPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("statusBarStaticPanel.Alignment")));
			this.statusBarStaticPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarStaticPanel.Icon")));
			this.statusBarStaticPanel.MinWidth = ((int)(resources.GetObject("statusBarStaticPanel.MinWidth")));
			this.statusBarStaticPanel.Text = resources.GetString("statusBarStaticPanel.Text");
			this.statusBarStaticPanel.ToolTipText = resources.GetString("statusBarStaticPanel.ToolTipText");
			this.statusBarStaticPanel.Width = ((int)(resources.GetObject("statusBarStaticPanel.Width")));
			// 
			// butCancel
			// 
			this.butCancel.AccessibleDescription = resources.GetString("butCancel.AccessibleDescription");
			this.butCancel.AccessibleName = resources.GetString("butCancel.AccessibleName");
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("butCancel.Anchor")));
			this.butCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butCancel.BackgroundImage")));
			this.butCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("butCancel.Dock")));
			this.butCancel.Enabled = ((bool)(resources.GetObject("butCancel.Enabled")));
			this.butCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("butCancel.FlatStyle")));
			this.butCancel.Font = ((System.Drawing.Font)(resources.GetObject("butCancel.Font")));
			this.butCancel.Image = ((System.Drawing.Image)(resources.GetObject("butCancel.Image")));
			this.butCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butCancel.ImageAlign")));
			this.butCancel.ImageIndex = ((int)(resources.GetObject("butCancel.ImageIndex")));
			this.butCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("butCancel.ImeMode")));
			this.butCancel.Location = ((System.Drawing.Point)(resources.GetObject("butCancel.Location")));
			this.butCancel.Name = "butCancel";
			this.butCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("butCancel.RightToLeft")));
			this.butCancel.Size = ((System.Drawing.Size)(resources.GetObject("butCancel.Size")));
			this.butCancel.TabIndex = ((int)(resources.GetObject("butCancel.TabIndex")));
			this.butCancel.Text = resources.GetString("butCancel.Text");
			this.butCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butCancel.TextAlign")));
			this.butCancel.Visible = ((bool)(resources.GetObject("butCancel.Visible")));
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// PointVue
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AllowDrop = true;
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this._PointVue_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._PointVue_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._PointVue_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._PointVue_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.statusBar1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.IsMdiContainer = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PointVue";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PointVue_Closing);
			this.Load += new System.EventHandler(this.PointVue_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PointVue_DragDrop);
			this.Activated += new System.EventHandler(this.PointVue_Activated);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PointVue_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.ultraTBMgr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarStaticPanel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            // Visual styles must be enabled before the first window is created for them to take
            // effect.
            Application.EnableVisualStyles();
            Application.Run(new PointVue());
		}
		
		/// <summary>
		/// Called as a view closes; both syncs are told a view is going away so the closing view is
		/// not treated as still present.
		/// </summary>
		public void OnMdiChildClose(Form mdiChild)
		{
			// Passing true lets the legend drop its view settings when this was the last view.
			SyncColorElevationLegendWithActiveView( true );
			SyncTools(true);
		}
		
		/// <summary>
		/// Reads a LAS file and places points in the collection
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		private bool ReadLIDARFile(string filename)
		{
			// Any exception while reading aborts the load and returns false, so OpenLidarFile
			// skips opening a view.
			try
			{ 
				currentLidarFile = filename;
				float intensity;
				int i=0;
				int nPointsRead;
				
				string txtpointsRead = Strings.GetString(" points read");
				string txtReadingPoints = Strings.GetString("Reading points... ");

				// A fresh reader per file; the caller's CloseLidarFile has already closed any
				// previous one.
				m_las = new LAS();
				m_las.OpenRead( filename );
		
				// An empty file is reported and fully closed again so no half-loaded state
				// remains.
				if( 0 == m_las.Header.uiNumPointRecords )
				{
					MessageBox.Show(this, Strings.GetString("ERR_NoPoints"),productName);
					CloseLidarFile();
					return false;
				}

				butCancel.Visible = true;
				
				this.Cursor = Cursors.WaitCursor;
				statusBarPanel1.Text = txtReadingPoints;
				// Pumps messages so the wait cursor and status text appear before the long read
				// begins.
				Application.DoEvents();

				swtow.ComputeXformFromLASHeader( m_las.Header );

				bHaltReading = false;
				// Appends " - filename" to the title; CloseLidarFile later strips everything from
				// the first dash.
				this.Text += (" - " + filename);

                Application.DoEvents();
				
				const int MAX_PTS_TO_READ_AT_ONCE = 1048576;
				
				// Per-file statistics are recreated here because the read loop only adds to them.
				returnHisto = new int[8];
				classHisto = new int[256];
				sourceIDHisto = new Hashtable();
				minRGB = minIntensity = float.MaxValue;
				maxRGB = maxIntensity = float.MinValue;

				// Stride that keeps the number of kept points near the user's limit, rounded up;
				// for example 25,000,000 records with a limit of 10,000,000 gives ceil(2.5) = 3,
				// so every third point is kept, while any file at or under the limit gives 1 and
				// keeps all points.
				int pointsThinnedBy = (int)Math.Ceiling( m_las.Header.uiNumPointRecords / (double)optionsDlg.maxPointsToRead );

				int pointsPerGroup = m_las.Header.usPointDataRecordLen;

				// One progress step is taken before reading and one per block; for 3,000,000
				// records this is 1 + 3,000,000/1,048,576 = 1 + 2 = 3 steps.
				progressPanel.EndPoint = 1 + (long)m_las.Header.uiNumPointRecords/MAX_PTS_TO_READ_AT_ONCE ;
				progressPanel.StepSize = 1;
				progressPanel.Step();

				// Thinning is reported in the static panel, for example "Data Thinned 1:3".
				if( pointsThinnedBy > 1 )
				{
					statusBarStaticPanel.Text = Strings.GetString("Data Thinned 1:") + pointsThinnedBy.ToString("N0");
				}
				else
				{
					statusBarStaticPanel.Text = Strings.GetString("Data is full resolution");
				}
				
				// One reusable point buffer that GetPoint fills by reference for every point, so
				// each LidarPoint must be built from it before the next call.
				AbstractLidarPointfTSXYZCIRU lidarPoint = new AbstractLidarPointfTSXYZCIRU();
				
				AbstractLasPointReader lw = new AbstractLasPointReader( m_las, MAX_PTS_TO_READ_AT_ONCE );

				// The reader applies the composite offsets and scales, so points arrive in the
				// same scaled coordinates that swtow maps back to world in
				// CompareLoadedPointsToHeaderRange.
				lw.XOffset = swtow.xCompositeOffset;
				lw.YOffset = swtow.yCompositeOffset;
				lw.ZOffset = swtow.zCompositeOffset;
				lw.XScale  = swtow.xCompositeScale;
				lw.YScale  = swtow.yCompositeScale;
				lw.ZScale  = swtow.zCompositeScale;

				// Only point format 1 is checked for RGB data; every other format leaves bRGBData
				// at its earlier value.
				bool bGatherStats = m_las.Header.byPointDataFormatID == 1;
				do
				{  // loop reading the file in blocks

				    // Reads the next block of up to MAX_PTS_TO_READ_AT_ONCE points; zero means the
				    // file is exhausted, which happens when the record count is an exact multiple
				    // of the block size.
				    nPointsRead = lw.ReadPoints();
				    if( 0 == nPointsRead )
				    {
					    break;
				    }
					LASPointFormat1 lasPoint1 = new LASPointFormat1();

					if( bGatherStats )
					{// once get the GPSTime set we can stop checking it
					    // Inspects at most the first 10 points of the first block; bRGBData stays
					    // true only if every one of them has the same fixed upper 16 bits in the
					    // raw bit pattern of its GPSTime field.
					    int nIterate = (nPointsRead > 10) ? 10 : nPointsRead;
					    bRGBData = true;
					    for( int instance=0; instance<nIterate; instance++ )
						{
							lw.GetPoint( instance, ref lasPoint1 );
							// DoubleToInt64Bits reinterprets the double's bits without numeric
							// conversion, so the mask tests the stored bit pattern itself.
							ulong tTrip = (ulong)BitConverter.DoubleToInt64Bits( lasPoint1.GPSTime );
							if( (tTrip & 0xFFFF000000000000) != 0xCAFF000000000000 )
							{
								// not RBG data. GPSTime value from file not set.
								bRGBData = false;
								break;
							}
						}
						// Cleared so later blocks reuse the first block's decision.
						bGatherStats = false;
					}

					// The stride restarts at index 0 in every block, so thinning is applied within
					// blocks rather than across the file's overall point numbering.
					for(int  instance=0; instance<nPointsRead; instance+=pointsThinnedBy)
					{// loop to convert points and add to points vector
						lw.GetPoint( instance, ref lidarPoint );
						intensity = lidarPoint.I;
						if( intensity > maxIntensity )
							maxIntensity = intensity;
						if( intensity < minIntensity )
							minIntensity = intensity;

						LidarPoint lp;
						if( bRGBData )
						{
							lw.GetPoint( instance, ref lasPoint1 );
							lp = new LidarPoint(lidarPoint.X,lidarPoint.Y,lidarPoint.Z,lidarPoint.I,
												lidarPoint.ReturnNumber, lidarPoint.Classification,
												lidarPoint.UserBitField, lasPoint1.GPSTime);
							// A single shared min and max is kept across all three colour
							// channels, giving one range for the RGB histogram.
							if( lp.rgb[0] > maxRGB )
								maxRGB = lp.rgb[0];
							if( lp.rgb[1] > maxRGB )
								maxRGB = lp.rgb[1];
							if( lp.rgb[2] > maxRGB )
								maxRGB = lp.rgb[2];

							if( lp.rgb[0] < minRGB )
								minRGB = lp.rgb[0];
							if( lp.rgb[1] < minRGB )
								minRGB = lp.rgb[1];
							if( lp.rgb[2] < minRGB )
								minRGB = lp.rgb[2];
						}
						else
						{
							lp = new LidarPoint(lidarPoint.X,lidarPoint.Y,lidarPoint.Z,lidarPoint.I,
								lidarPoint.ReturnNumber, lidarPoint.Classification,
								lidarPoint.UserBitField);
						}
						returnHisto[lp.bReturn]++;
						classHisto[lp.bClass]++;
							
						// Hashtable returns null for an unseen key, so the first point of an ID
						// stores 1 and later ones unbox and increment.
						object ob = sourceIDHisto[(int)lp.sourceID];
						if (ob!=null)
							sourceIDHisto[(int)lp.sourceID] = (int)ob+1 ;
						else
							sourceIDHisto[(int)lp.sourceID] = 1;

						lidarPoints.Add(lp);
						i++;
					}
					
					statusBarPanel1.Text = txtReadingPoints + i.ToString() + txtpointsRead;
					progressPanel.Step();
			        // Lets the Cancel button click be processed between blocks so bHaltReading can
			        // be set.
			        Application.DoEvents();

				} while( MAX_PTS_TO_READ_AT_ONCE == nPointsRead && !bHaltReading );  // end of loop reading the file in blocks

				statusBarPanel1.Text = Strings.GetString("Total of ") + i.ToString() + txtpointsRead;
			
				// When cancelled, the static panel shows how many of the header's records were
				// actually loaded.
				if( bHaltReading )
				{
					statusBarStaticPanel.Text = Strings.GetString("Data truncated to ") + i.ToString() + 
						Strings.GetString(" out of ") + m_las.Header.uiNumPointRecords.ToString() + Strings.GetString(" points.");
				}

				this.Cursor = Cursors.Default;
				
				lidarDataComponents = (int)eLidarDataComponents.DepthInfo;

				// The bounding box comes from the header's min and max corners, not from the
				// loaded points; "Tools CompareHeader" shows how the two differ.
				mbr.Update( swtow.TransformWorldToScaledWorld( m_las.Header.dMinX, m_las.Header.dMinY, m_las.Header.dMinZ ) );
				mbr.Update( swtow.TransformWorldToScaledWorld( m_las.Header.dMaxX, m_las.Header.dMaxY, m_las.Header.dMaxZ ) );
			}  // end of try block
			catch( System.Exception )
			{
				// On failure the Cancel button and cursor are restored; the progress panel and MRU
				// list are left as they are.
				butCancel.Visible = false;
				this.Cursor = Cursors.Default;
				return false;
			}

			butCancel.Visible = false;
			
			// Centre and radius need both corners, so this follows the two Update calls.
			mbr.ComputeCenterAndRadius();
			BuildHistograms();
			
			progressPanel.Reset();

			// A successful load moves or inserts the file at the top of the recent list.
			AddToMRUList(filename,true);

			return true;
		}

		/// <summary>
		/// Keeps the MRU list keyed by full path and shown by file name; a new path is inserted at
		/// the front or the end, an existing one is moved to the front only when bBeginning is true
		/// and otherwise left where it is, so no path appears twice.
		/// </summary>
		private void AddToMRUList(string filename, bool bBeginning)
		{

			string shortFilename = Path.GetFileName(filename);
			ListTool mruList = (ListTool)ultraTBMgr.Tools["MRUList"];
			
			if( !mruList.ListToolItems.Exists( filename ) )
			{// file does not exist, we need to add it to the MRU lists

				if( bBeginning )
				{
					mruList.ListToolItems.Insert(0,filename,shortFilename);
				}
				else
				{
					mruList.ListToolItems.Insert(mruList.ListToolItems.Count,filename,shortFilename);
				}
			}
			else
			{
				if( bBeginning )
				{// place at the beginning
					ListToolItem lti = mruList.ListToolItems[filename];
					// Compared by reference; the item is removed and re-inserted only if it is not
					// already first.
					if( (object)mruList.ListToolItems[0] != (object)lti )
					{
						mruList.ListToolItems.Remove( lti );
						mruList.ListToolItems.Insert(0,filename,shortFilename);
					}
				}
			}
		}

		/// <summary>
		/// Reads MRU0001, MRU0002 and so on, appending each in order until the first missing name,
		/// so a gap in the numbering ends the list there.
		/// </summary>
		private void LoadMRUList()
		{
			const string kNotFound = "MRUkNotFound";
			string filename;

			int mruEntry = 1;
			while( true )
			{
				// D4 pads the entry number to four digits, for example 7 becomes "MRU0007".
				filename = aurs.GetRegistryValue( "MRU" + mruEntry.ToString("D4"), kNotFound );
				if( kNotFound == filename )
				{
					break;
				}
				AddToMRUList(filename, false );
				mruEntry++;
			}
		}

		private void SaveMRUList()
		{

			// Stored entries are cleared before writing so a list that has shrunk leaves no stale
			// higher-numbered values; the list is then written in display order, which LoadMRUList
			// restores.
			aurs.DeleteRegistryValuesBeginningWith("MRU");
			ListTool mruList = (ListTool)ultraTBMgr.Tools["MRUList"];
			int mruEntry = 1;

			foreach( ListToolItem lti in mruList.ListToolItems )
			{
				aurs.SetRegistryValue("MRU" + mruEntry.ToString("D4"), lti.Key );
				mruEntry++;
			}

		}

		/// <summary>
		/// Counts strictly positive entries; for example {0, 5, 0, 2} gives 2.
		/// </summary>
		public static int  NumberNonZeroElementsInIntegerArray( int[] intArray )
		{
			int nNonZero = 0;
			foreach( int arrayValue in intArray )
			{
			    
			    if( arrayValue > 0 )
					nNonZero++;
			}
			return nNonZero;
		}

		/// <summary>
		/// post reading of lidar file, build histograms
		/// </summary>
		private void BuildHistograms()
		{

			statusBarPanel1.Text = Strings.GetString("Building Histograms...");

			// Elevation histogram uses 360 bins over the bounding box's z range.
			elevHisto = new Histogram(360, (double)mbr.zmin, (double)mbr.zmax);
			
			try
			{
				// One bin per intensity unit up to the maximum; if the bin count cannot be
				// computed or the histogram cannot be built, a 255-bin 0 to 255 histogram is used
				// instead.
				intensityHisto = new Histogram(Convert.ToInt32(maxIntensity), (double)minIntensity, (double)maxIntensity);
			} 
			catch(Exception)
			{
				intensityHisto = new Histogram( 255, 0.0, 255.0 );
			}

			try
			{
				rgbHisto = new Histogram(Convert.ToInt32(maxRGB), (double)minRGB, (double)maxRGB);
			} 
			catch(Exception)
			{
				rgbHisto = new Histogram( 255, 0.0, 255.0 );
			}

			// Integer division, so the stride exceeds 1 only from 2,000,000 points up; for
			// 2,500,000 points it is 2, sampling 1 + 1,250,000 slots of which 1,250,000 are
			// filled.
			int pointsThinnedBy = lidarPoints.Count / MAX_HISTOGRAM_POINTS;

			double[] intensityArray;
			double[] rgbArray = null;
			double[] zArray;
			int iArray = 0;
			int iRGBArray = 0;
			
			if( pointsThinnedBy > 1 )
			{
				// The extra slot covers the rounding in Count/stride; arrays may end with unused
				// zeros.
				int numPoints = (1+lidarPoints.Count/pointsThinnedBy);
				intensityArray = new double[numPoints];
				if( bRGBData )
					rgbArray = new double[3*numPoints];
				zArray = new double[numPoints];

				for( int iLProc = 0; iLProc < lidarPoints.Count; iLProc += pointsThinnedBy )
				{
					LidarPoint lp = (LidarPoint)lidarPoints[iLProc];
					zArray[iArray] = (double)lp.v[2];
					intensityArray[iArray++] = (double)lp.intensity;
					if( bRGBData )
					{
						rgbArray[iRGBArray++] = (double)lp.rgb[0];
						rgbArray[iRGBArray++] = (double)lp.rgb[1];
						rgbArray[iRGBArray++] = (double)lp.rgb[2];
					}
				}
			}
			else
			{
				intensityArray = new double[lidarPoints.Count];
				if( bRGBData )
					rgbArray = new double[3*lidarPoints.Count];
				zArray = new double[lidarPoints.Count];
			
				foreach( LidarPoint lp in lidarPoints )
				{
					zArray[iArray] = (double)lp.v[2];
					intensityArray[iArray++] = (double)lp.intensity;
					if( bRGBData )
					{
						rgbArray[iRGBArray++] = (double)lp.rgb[0];
						rgbArray[iRGBArray++] = (double)lp.rgb[1];
						rgbArray[iRGBArray++] = (double)lp.rgb[2];
					}
				}
			}
			// Points are binned only after the arrays are filled, so histograms reflect the
			// sampled set rather than every loaded point.
			elevHisto.AddData( zArray );
			intensityHisto.AddData( intensityArray );
			if( bRGBData )
				rgbHisto.AddData( rgbArray );

			int nNonZero = 0;
			foreach( int elevValue in intensityHisto.Counts )
			{
				if( elevValue > 0 )
					nNonZero++;
			}
			// Intensity counts as present only when more than two bins are non-empty, so
			// near-constant values do not enable intensity colouring.
			if( nNonZero > 2 )
			{
				lidarDataComponents |= (int)eLidarDataComponents.IntensityInfo;
			}
			
			// Return, classification and source ID flags need at least two distinct values.
			if( NumberNonZeroElementsInIntegerArray(returnHisto) > 1 )
			{
				lidarDataComponents |= (int)eLidarDataComponents.ReturnInfo;
			}

			if( NumberNonZeroElementsInIntegerArray(classHisto) > 1 )
			{
				lidarDataComponents |= (int)eLidarDataComponents.ClassificationInfo;
			}

			if( sourceIDHisto.Count > 1 )
			{
				lidarDataComponents |= (int)eLidarDataComponents.SourceIDInfo;
			}

			
			statusBarPanel1.Text = "";  // clear out the "building thistograms" message
		}


		/// <summary>
		/// Toggles the control box only for a maximized child while no modal dialog is open.
		/// </summary>
		private void RefreshControlBox( Form child )
		{ // this is a verry kludgy way to get the control box to anchor to its upper right corner.
		  // I thought I had it working without resorts to this kludgy apporach, but I must be mistaken.
			if( null == modalForm && FormWindowState.Maximized == child.WindowState )
			{
				ControlBox = false;
				ControlBox = true;
			}
		}


		private void NewWindow()
		{
			// Views can only be created after a successful read; otherwise the request is ignored.
			if( bCanCreateView )
			{
				View3d child = new View3d();

				// Each view gets the next number from a counter that is never reset while the
				// application runs.
				child.viewNumber = nNextViewNumber++;
				child.MdiParent = this;
				// The new view starts with the cursor of the current interaction mode so it
				// matches the checked tool.
				child.Cursor = CursorFromViewMode( iViewMode );
				child.Icon = new Icon( GetType(), "depth32.ico");

				child.Initialize(); // Do init that needs to happen after MdiParent set
			
				child.Show();
				// Called after Show so the new view is already counted when the view-dependent
				// tools are shown.
				SyncTools( false );

				RefreshControlBox( child );
			}
		}

		private void NewWindowIfNone()
		{
			if( MdiChildren.Length==0 )
			{
				NewWindow();
			}
		}

		/// <summary>
		/// Tools tagged 2 follow bCanCreateView; tools tagged 1 are shown only when at least
		/// zeroForView MDI children exist, where bViewGoingAway raises the threshold from 1 to 2 so
		/// a closing view that is still listed is not counted; untagged tools are left alone.
		/// </summary>
		private void SyncTools(bool bViewGoingAway)
		{
			int zeroForView = bViewGoingAway ? 2 : 1;
			foreach( ToolBase toolBase in ultraTBMgr.Tools )
			{
				if( null != toolBase.Tag )
				{
					switch( (int)toolBase.Tag )
					{
						case TAG_SHOW_OPENFILE:
							toolBase.SharedProps.Visible = bCanCreateView;
							break;
						case TAG_SHOW_OPENVIEW:
							toolBase.SharedProps.Visible = (MdiChildren.Length<zeroForView)?false:true;
							// RGB colouring is additionally hidden unless the loaded file was
							// detected as RGB data.
							if( "Colorby RGB" == toolBase.Key && toolBase.SharedProps.Visible )
							{// in this case we need to only make the RBG coloring visible if we have RGB data
								toolBase.SharedProps.Visible = bRGBData;
							}
							break;
					}
				}
			}
		}

		private void PostLidarFileRead()
		{
			// Set before NewWindowIfNone because NewWindow checks it.
			bCanCreateView = true;
			
			NewWindowIfNone();
		}

		private void menuFileOpen_Click(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();

			ofd.Filter = Strings.GetString("LIDAR files (*.las)|*.las");
			DialogResult dr = ofd.ShowDialog( this );
			if( dr != DialogResult.OK )
			{
				return;
			}
			OpenLidarFile( ofd.FileName );
		}

		private View3d ActiveView()
		{
			return (View3d)ActiveMdiChild;
		}

		/// <summary>
		/// Sets the active view's two rotation angles and redraws; with no active view nothing
		/// happens.
		/// </summary>
		private void SetActiveViewRotation( double thetaX, double thetaZ )
		{
			if( ActiveMdiChild != null )
			{// there is an active view
				View3d view = ActiveView();
				ViewSettingsData vsd = view.vsd;
				vsd.thetaX = thetaX;
				vsd.thetaZ = thetaZ;
				view.RenderScene();
			}
		}

		private void SetActiveViewAxesVisible( bool bVisible )
		{
			if( ActiveMdiChild != null )
			{// there is an active view
				View3d view = ActiveView();
				// Redraws only when the axes state actually changes.
				if( view.vsd.bAxesOn != bVisible )
				{
					view.vsd.bAxesOn = bVisible;
					view.RenderScene();
				}
			}
		}
		
		private void SetActiveViewColorBy( eColorBy colorBy )
		{
			if( ActiveMdiChild != null )
			{// there is an active view
				View3d view = ActiveView();
				
				// The view's icon reflects its colour mode; unknown values fall to the depth icon.
				switch( colorBy )
				{
						default:
						case eColorBy.Depth:
							view.Icon = new Icon( GetType(), "depth32.ico");
							break;
						case eColorBy.Intensity:
							view.Icon = new Icon( GetType(), "intens32.ico");
							break;
						case eColorBy.Classification:
							view.Icon = new Icon( GetType(), "class32.ico");
							break;
						case eColorBy.Return:
							view.Icon = new Icon( GetType(), "return32.ico");
							break;
						case eColorBy.SourceID:
							view.Icon = new Icon( GetType(), "sourceid32.ico");
							break;
						case eColorBy.ClassAndIntensity:
							view.Icon = new Icon( GetType(), "candi32.ico");
							break;
						case eColorBy.DepthAndIntensity:
							view.Icon = new Icon( GetType(), "dandi32.ico");
							break;
						case eColorBy.SourceIDandIntensity:
							view.Icon = new Icon( GetType(), "sourceidandi32.ico");
							break;
						case eColorBy.ReturnAndIntensity:
							view.Icon = new Icon( GetType(), "returnandi32.ico");
							break;
						case eColorBy.RGB:
							view.Icon = new Icon( GetType(), "rgb32.ico");
							break;
				}

				RefreshControlBox( view );

				// The scene is re-rendered only when the mode changes, but the icon and control
				// box are refreshed every time.
				if( colorBy != view.vsd.colorBy )
				{
					view.vsd.colorBy = colorBy;
					view.RenderScene();
				}
			}
			// Runs even with no active view, in which case the legend is given null settings.
			SyncColorElevationLegendWithActiveView( false );  // don't know if this is the right thing to do, since it might send us back
															  // a term that we've already set above...
		}

		public Cursor CursorFromViewMode( InteractiveViewMode iViewMode )
		{
			Cursor newCursor = null;

			// Select and any unlisted mode use the default arrow; other modes load cursors
			// embedded as resources next to this type.
			switch( iViewMode )
			{
				case InteractiveViewMode.Pan:
					newCursor = new Cursor(GetType(),"Pan.cur");
					break;
				case InteractiveViewMode.Rotate:
					newCursor = new Cursor(GetType(),"Rotate.cur");		
					break;
				case InteractiveViewMode.Select:
				default:
					newCursor = Cursors.Default;		
					break;
				case InteractiveViewMode.ZoomIn:
					newCursor = new Cursor(GetType(),"ZoomIn.cur");		
					break;
				case InteractiveViewMode.ZoomOut:
					newCursor = new Cursor(GetType(),"ZoomOut.cur");		
					break;
			}
			return	newCursor;
		}

		/// <summary>
		/// One cursor object is created and assigned to every open view.
		/// </summary>
		private void SetCursorInAllViews( InteractiveViewMode iViewMode )
		{
			Cursor newCursor = CursorFromViewMode( iViewMode );

			foreach( Form mdiChild in MdiChildren )
			{
					mdiChild.Cursor = newCursor;
			}
		}

		/// <summary>
		/// Resets everything a load built up: closes views, empties points, strips the title
		/// suffix, clears flags and bounding box, and closes the reader; OpenLidarFile relies on
		/// this because ReadLIDARFile only appends to lidarPoints and extends mbr.
		/// </summary>
		private void CloseLidarFile()
		{
			foreach( Form form in MdiChildren )
			{
				((Form)form).Close();
			}

			lidarPoints.Clear();

			// Removes the " - filename" suffix added on load, for example "PointVue LE - C:\a.las"
			// becomes "PointVue LE".
			int iDash = this.Text.IndexOf("-");
			if( iDash > -1 )
			{
				this.Text= this.Text.Remove(iDash,this.Text.Length-iDash).TrimEnd();
			}

			bCanCreateView = false;
			bRGBData = false;

			mbr.Clear();
			if( null != m_las )
			{
				m_las.Close();
				m_las = null;
			}

			currentLidarFile = "";

			// Hides file- and view-dependent tools now that no file is loaded.
			SyncTools( false );
		}

		public void SetColorElevationEnabledState( bool bEnabled )
		{
			StateButtonTool sbt = (StateButtonTool)ultraTBMgr.Tools["View ElevationColors"];
			sbt.Checked = bEnabled;
		}

		/// <summary>
		/// Called after the settings dialog returns OK; it re-applies the active view's colour mode
		/// and sets the Apply Intensity check to match it.
		/// </summary>
		public void ApplyViewSettingsDialogResults()
		{
			statusBarPanel1.Text = ""; // Clear the input domain valies message

			if( ActiveMdiChild != null)
			{
				eColorBy colorBy = ((View3d)ActiveMdiChild).vsd.colorBy;
				SetActiveViewColorBy( colorBy );

				((View3d)ActiveMdiChild).RenderScene();

				// The Tag is nulled while Checked is changed so the "Apply Intensity" click
				// handler ignores the programmatic change, then restored so SyncTools and later
				// user clicks work again.
				object restoreTag = IntensityTool().Tag;
				IntensityTool().Tag = null;
				switch( colorBy )
				{
					case eColorBy.Depth:
					case eColorBy.Return:
					case eColorBy.Classification:
					case eColorBy.SourceID:
					case eColorBy.RGB:
						IntensityTool().Checked = false;
						break;
					case eColorBy.ClassAndIntensity:
					case eColorBy.DepthAndIntensity:
					case eColorBy.SourceIDandIntensity:
					case eColorBy.ReturnAndIntensity:
						IntensityTool().Checked = true;
						break;
				}
				IntensityTool().Tag = restoreTag;
			}
		}
		
		
		private void DisplayViewSettings(string settingsKey)
		{
			ViewSettings viewSettingsDlg = new ViewSettings(settingsKey);
			// modalForm is set only for the dialog's lifetime so RefreshControlBox stays inactive
			// while it is open.
			modalForm = viewSettingsDlg;
			DialogResult dr = viewSettingsDlg.ShowDialog(this);
			modalForm = null;

			if (DialogResult.OK == dr)
			{
				ApplyViewSettingsDialogResults();
			}
		}

		private void ultraTBMgr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// All toolbar and menu actions are dispatched by tool key, so a key renamed in
			// InitializeComponent must be renamed here too.
			switch( e.Tool.Key )
			{
				case "File Open":
					menuFileOpen_Click(sender, e);
					break;
				case "File Exit":
					Close();
					Application.Exit();
					break;
				case "File Close":
					CloseLidarFile();
					break;
				case "Window New":
					NewWindow();
					break;
				case "Zoom In":
					// Each mode button records the mode and updates every open view's cursor at
					// once.
					iViewMode = InteractiveViewMode.ZoomIn;
					SetCursorInAllViews( iViewMode );
					break;
				case "Zoom Out":
					iViewMode = InteractiveViewMode.ZoomOut;
					SetCursorInAllViews( iViewMode );
					break;
				case "Pan":
					iViewMode = InteractiveViewMode.Pan;
					SetCursorInAllViews( iViewMode );
					break;
				case "Rotate":
					iViewMode = InteractiveViewMode.Rotate;
					SetCursorInAllViews( iViewMode );
					break;
				case "Select":
					iViewMode = InteractiveViewMode.Select;
					SetCursorInAllViews( iViewMode );
					break;
				case "Fit":
					if( ActiveMdiChild != null )
					{// there is an active view
						View3d view = ActiveView();
						ViewSettingsData vsd = view.vsd;
						// Fit recentres on the file's bounding box and resets zoom to 1.0.
						vsd.center = mbr.center;
						vsd.zoomFactor = 1.0;
						view.RenderScene();
					}
					break;
				case "View Top":
					// Preset orientations pass fixed angle pairs to the active view, for example
					// Top is (0, 0) and Front is (-90, 0).
					SetActiveViewRotation( 0.0, 0.0 );
					break;
				case "View Bottom":
					SetActiveViewRotation( 180.0, 0.0 );
					break;
				case "View Left":
					SetActiveViewRotation( -90.0, 90.0 );
					break;
				case "View Right":
					SetActiveViewRotation( -90.0, -90.0 );
					break;
				case "View Front":
					SetActiveViewRotation( -90.0, 0.0 );
					break;
				case "View Back":
					SetActiveViewRotation( -90.0, 180.0 );
					break;
				case "View Settings":
					DisplayViewSettings("General");
					break;
				case "View AxesToggle":
					StateButtonTool showAxesTool = (StateButtonTool)ultraTBMgr.Tools["View AxesToggle"];
					SetActiveViewAxesVisible( showAxesTool.Checked );
					showAxesTool.SharedProps.Enabled = false;
					showAxesTool.SharedProps.Enabled = true;
					break;
				case "View ElevationColors":
					StateButtonTool elvColorsTool = (StateButtonTool)ultraTBMgr.Tools["View ElevationColors"];
					// The legend is synced before being shown and restored if it was minimized.
					if( elvColorsTool.Checked )
					{
						SyncColorElevationLegendWithActiveView(false);
						colorElevationLegend.Show();
						if( FormWindowState.Minimized == colorElevationLegend.WindowState )
						{
							colorElevationLegend.WindowState = FormWindowState.Normal;
						}
					}
					else
					{
						colorElevationLegend.Hide();
					}
					break;
				case "Tools File Information":
					if( null != m_las )
					{
						LidarFileInfo lfi = new LidarFileInfo();
						lfi.m_las = this.m_las;
						lfi.ShowDialog();
					}
					break;
				case "Tools Options":
				{
					// Offers to reopen only when OK was pressed, a file is open, the limit
					// changed, and the new or old limit is below the record count; for a
					// 5,000,000-point file, 10M to 20M does not ask because thinning stays 1, but
					// 10M to 2M does.
					int prevMaxPoints = optionsDlg.maxPointsToRead;
					if( DialogResult.OK == optionsDlg.ShowDialog(this) &&
						null != m_las &&
						prevMaxPoints != optionsDlg.maxPointsToRead &&
						(optionsDlg.maxPointsToRead < m_las.Header.uiNumPointRecords || 
						prevMaxPoints < m_las.Header.uiNumPointRecords) &&
						DialogResult.Yes == MessageBox.Show(this, Strings.GetString("Maximum points to read from the file has changed.  Do you want to reopen the file to reflect this new setting ?"), 
						Strings.GetString("PointVue"), MessageBoxButtons.YesNo ) )
					{
						OpenLidarFile( currentLidarFile );
					}
				}
					break;
				case "Tools CompareHeader":
					// Requires a loaded file, since it reads m_las.Header.
					CompareLoadedPointsToHeaderRange();
					break;
				case "Help About":
					About aboutDlg = new About();
					aboutDlg.ShowDialog(this);
					break;
				case "Help PointVueHelp":
					// Help file path is built under the common program files folder.
					string helpFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + @"\NIIRS10\";
					Help.ShowHelp(this, helpFolder + "PointVue_LE.chm" );
					break;
				case "Colorby Depth":
					// When Apply Intensity is checked, depth, classification, return and source ID
					// switch to their combined intensity modes; intensity and RGB ignore the
					// check.
					if( IntensityTool().Checked )
					{
						SetActiveViewColorBy(eColorBy.DepthAndIntensity);
					}
					else
					{
						SetActiveViewColorBy(eColorBy.Depth);
					}
					break;
				case "Colorby Intensity":
					SetActiveViewColorBy(eColorBy.Intensity);
					break;
				case "Colorby Classification":
					if( IntensityTool().Checked )
					{
						SetActiveViewColorBy(eColorBy.ClassAndIntensity);
					}
					else
					{
						SetActiveViewColorBy(eColorBy.Classification);
					}
					break;
				case "Colorby Return":
					if( IntensityTool().Checked )
					{
						SetActiveViewColorBy(eColorBy.ReturnAndIntensity);
					}
					else
					{
						SetActiveViewColorBy(eColorBy.Return);
					}
					break;
				case "Colorby SourceID":
					if( IntensityTool().Checked )
					{
						SetActiveViewColorBy(eColorBy.SourceIDandIntensity);
					}
					else
					{
						SetActiveViewColorBy(eColorBy.SourceID);
					}
					break;
				case "Colorby RGB":
					SetActiveViewColorBy(eColorBy.RGB);
					break;
				case "MRUList":
				{
					ListTool mruList = (ListTool)e.Tool;
					ListToolItem lti = mruList.SelectedItem;
					// Selecting the file already loaded does nothing; a missing file is reported
					// and dropped from the list.
					if( lti.Key != currentLidarFile )
					{
						if( !File.Exists( lti.Key ) )
						{
							MessageBox.Show(this, lti.Key+ Strings.GetString("ERR_FileNoExist"), Strings.GetString("PointVue") );
							mruList.ListToolItems.Remove( lti );
						}
						else
						{
							OpenLidarFile( lti.Key );
						}
					}
				}
					break;
				case "File CleanMRUList":
					CleanupMRUList();
					break;
				case "Apply Intensity":
					// A null Tag marks a programmatic check change made by
					// ApplyViewSettingsDialogResults, which is skipped here.
					if( IntensityTool().Tag != null )
					{// tag will be null if we put the control into the checked state programmatically (ie. via "reset" button in the
						// ViewSettings dialog.
						SetActiveViewColorBy(ComputeNewColorByForActiveView(IntensityTool().Checked));
						IntensityTool().SharedProps.Enabled = false;
						IntensityTool().SharedProps.Enabled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Transforms every loaded point back to world coordinates and shows its extents beside the
		/// header's; with no points loaded the min and max stay at positive and negative infinity.
		/// </summary>
		private void CompareLoadedPointsToHeaderRange()
		{
			Cursor stCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			double minX = double.PositiveInfinity;
			double minY = double.PositiveInfinity;
			double minZ = double.PositiveInfinity;
			double maxX = double.NegativeInfinity;
			double maxY = double.NegativeInfinity;
			double maxZ = double.NegativeInfinity;
			foreach( LidarPoint lp in lidarPoints )
			{
				float[] v = lp.v;
				float[] ptWorldCoords = swtow.TransformScaledWorldToWorld( v[0], v[1], v[2] );
				double worldx = ptWorldCoords[0];
				double worldy = ptWorldCoords[1];
				double worldz = ptWorldCoords[2];
				if( worldx > maxX )
					maxX = worldx;
				if( worldx < minX )
					minX = worldx;
				
				if( worldy > maxY )
					maxY = worldy;
				if( worldy < minY )
					minY = worldy;
				
				if( worldz > maxZ )
					maxZ = worldz;
				if( worldz < minZ )
					minZ = worldz;				
			}
			frmText fText = new frmText();
			fText.Text = Strings.GetString("TXT_ComparePointsToHeaderRange");
			string txt = Strings.GetString("TXT_HeaderMinXYZ") + "\t\t" + m_las.Header.dMinX.ToString("N6").PadLeft(15) + "    " + 
				m_las.Header.dMinY.ToString("N6").PadLeft(15) + "    " + m_las.Header.dMinZ.ToString("N6").PadLeft(15)  + "\r\n";
			fText.TextBox.Text += txt;
			txt = Strings.GetString("TXT_PointsMinXYZ") + "\t\t" + minX.ToString("N6").PadLeft(15) + "    " + 
				minY.ToString("N6").PadLeft(15) + "    " + minZ.ToString("N6").PadLeft(15) + "\r\n";
			fText.TextBox.Text += txt;
			txt = Strings.GetString("TXT_HeaderMaxXYZ") + "\t\t" + m_las.Header.dMaxX.ToString("N6").PadLeft(15) + "    " + 
				m_las.Header.dMaxY.ToString("N6").PadLeft(15) + "    " + m_las.Header.dMaxZ.ToString("N6").PadLeft(15) + "\r\n";
			fText.TextBox.Text += txt;
			txt = Strings.GetString("TXT_PointsMaxXYZ") + "\t\t" + maxX.ToString("N6").PadLeft(15) + "    " + 
				maxY.ToString("N6").PadLeft(15) + "    " + maxZ.ToString("N6").PadLeft(15) + "\r\n";
			fText.TextBox.Text += txt;
			this.Cursor = stCursor;
			
			fText.ShowDialog(this);			
		}
		
		/// <summary>
		/// With a view going away and fewer than two children, the closing view is the last one, so
		/// the legend gets null settings; otherwise it follows the active view if any.
		/// </summary>
		private void SyncColorElevationLegendWithActiveView( bool bGoingAway )
		{
			View3d vw = ActiveView();
			if( bGoingAway && MdiChildren.Length < 2 )
			{
				colorElevationLegend.SyncWithViewSettings( null, elevHisto );
			}
			else
			{
				if( null != vw )
				{
					colorElevationLegend.SyncWithViewSettings( vw.vsd, elevHisto );
				}
				else
				{
					colorElevationLegend.SyncWithViewSettings( null, elevHisto );
				}
			}
		}

		public void SyncColorElevationLegendWithViewSettings( ViewSettingsData vsd )
		{
				colorElevationLegend.SyncWithViewSettings( vsd, elevHisto );
		}

		private StateButtonTool IntensityTool()
		{
			return (StateButtonTool)ultraTBMgr.Tools["Apply Intensity"];
		}


		/// <summary>
		/// Maps the active view's current mode to its plain or intensity-combined variant;
		/// intensity and RGB stay as they are, and with no active view the result is Depth.
		/// </summary>
		private eColorBy ComputeNewColorByForActiveView( bool bApplyIntensity )
		{
			eColorBy newColorBy = eColorBy.Depth;
			if( ActiveMdiChild != null )
			{// there is an active view
				View3d view = ActiveView();

				switch( view.vsd.colorBy )
				{
					case eColorBy.Depth:
					case eColorBy.DepthAndIntensity:
						newColorBy = (bApplyIntensity) ? eColorBy.DepthAndIntensity : eColorBy.Depth ;
						break;
					case eColorBy.Classification:
					case eColorBy.ClassAndIntensity:
						newColorBy = (bApplyIntensity) ? eColorBy.ClassAndIntensity : eColorBy.Classification;
						break;
					case eColorBy.Intensity:
						newColorBy = eColorBy.Intensity;
						break;
					case eColorBy.Return:
					case eColorBy.ReturnAndIntensity:
						newColorBy = (bApplyIntensity) ? eColorBy.ReturnAndIntensity : eColorBy.Return;
						break;
					case eColorBy.SourceID:
					case eColorBy.SourceIDandIntensity:
						newColorBy = (bApplyIntensity) ? eColorBy.SourceIDandIntensity : eColorBy.SourceID;
						break;
					case eColorBy.RGB:
						newColorBy = eColorBy.RGB;
						break;
				}
			}
			return newColorBy;
		}


		/// <summary>
		/// Missing files are collected first and removed afterwards, because removing items while
		/// enumerating the same collection would invalidate the enumerator.
		/// </summary>
		private void CleanupMRUList()
		{
			ListTool lTool = (ListTool)ultraTBMgr.Tools["MRUList"];
			ArrayList deadList = new ArrayList();

			foreach( ListToolItem lti in lTool.ListToolItems )
			{
				if( !File.Exists( lti.Key ) )
				{
					deadList.Add( lti );
				}
			}
			foreach( ListToolItem deadItem in deadList )
			{
				lTool.ListToolItems.Remove( deadItem );
			}
		}

		private void OpenLidarFile( string filename )
		{
			// Always closes first, so a failed read leaves no file loaded rather than the previous
			// one.
			CloseLidarFile();

			if( ReadLIDARFile( filename ) )
			{
				// Views are only enabled and opened when the read succeeded.
				PostLidarFileRead();
			}
		}

		private void PointVue_Activated(object sender, System.EventArgs e)
		{
			if( !bCmdLineProcessed )
			{
				string settingsKey = "";
				bool bSettingsKey = false;
				bCmdLineProcessed = true;
				string[] cmdLineArgs = Environment.GetCommandLineArgs();
		        // Bit 2 of the DebugInfo registry value shows a message on first activation.
		        if( (2 & aurs.GetRegistryValue("DebugInfo", 0 ) ) != 0 )
		        {
					MessageBox.Show( "PointVue activated first time", "DebugInfo");
		        }
		        if( 1 < cmdLineArgs.Length )
				{
					bool [] bArgProcessed = new bool[cmdLineArgs.Length];
					bArgProcessed[0] = true;
					for( int iArgs = 1; iArgs < bArgProcessed.Length; iArgs++ )
					{
						bArgProcessed[iArgs] = false;
					}
					for( int iArgs=1; iArgs < cmdLineArgs.Length; iArgs++ )
					{
						// An option is only paired with a following value when one exists, so the
						// final argument is never consumed as an option and remains a file-name
						// candidate.
						if( iArgs< cmdLineArgs.Length-1 )
						{// for the args other than the very last one, if the preceding arg has a '-' prepended,
						 // the following arg is an argument for that preceding arg.
						 // NOTE This algorythm breaks down when the file name itself begins with a "-". However, this is highly
						 // unlikely, in fact probably impossible (how do you name a file with the Explorer handling it ?)
							string argAfter = cmdLineArgs[iArgs+1];  

							// "-p" takes the next argument as the project ID, which must be
							// numeric because Convert.ToInt32 throws otherwise.
							if( cmdLineArgs[iArgs] == "-p" )
							{
								projectID = Convert.ToInt32(argAfter);
								bArgProcessed[iArgs]   = true;
								bArgProcessed[iArgs+1] = true;
							}
							else if( cmdLineArgs[iArgs] == "-s" )
							{
								settingsKey = argAfter;
								bSettingsKey = true;
								bArgProcessed[iArgs]   = true;
								bArgProcessed[iArgs+1] = true;
							}
							else if( cmdLineArgs[iArgs].StartsWith("-") )
							{
								bArgProcessed[iArgs]   = true;
								bArgProcessed[iArgs+1] = true;
							}
						}
					}
					// now go through the list of args, the first unprocessed arg will be the file name.
					string lidarfilename = "";
					// The first argument not consumed by an option is taken as the file; for [exe,
					// "-p", "7", "data.las"] arguments 1 and 2 are consumed and "data.las" is
					// used.
					for( int iArgs = 1; iArgs < bArgProcessed.Length; iArgs++ )
					{
						if( !bArgProcessed[iArgs] )
						{
							lidarfilename = cmdLineArgs[iArgs];
							break;
						}
					}
					if( lidarfilename.Length > 0 )
					{
						FileInfo fi = new FileInfo(lidarfilename);
						// The file is opened only if it exists and has a .las extension, compared
						// case-insensitively.
						if( fi.Exists && fi.Extension.ToLower()==".las" )
						{
							OpenLidarFile( lidarfilename );
						}
						else
						{
							MessageBox.Show(this, lidarfilename + Strings.GetString("ERR_FileNoExist"), Strings.GetString("PointVue") );
						}
					}
					// The settings dialog opens after the file load so it can apply to the new
					// view.
					if( bSettingsKey )
					{
						DisplayViewSettings(settingsKey);
					}
				}
			}
		}

		public void OnViewBackingStoreDraw( bool bBegin, View3d view )
		{
			// we need to hide the elevation color legend when the backing store is drawn.
			
			if( bBegin )
			{
				// While drawing begins, a visible legend is hidden and the view is stored in its
				// Tag as a marker.
				if( colorElevationLegend.Visible )
				{
					colorElevationLegend.Tag = view;
					colorElevationLegend.Visible = false;  // Works well for single instance app not so well for multi-instance
				}
			}
			else
			{
				// Only a legend hidden by the begin call is shown again, and focus returns to the
				// main form.
				if( null != colorElevationLegend.Tag )
				{
					colorElevationLegend.Tag = null;
					colorElevationLegend.Visible = true;
					this.Activate();
				}
			}
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			// The read loop checks this flag after finishing its current block.
			bHaltReading = true;
		}

		#region Application Events
		// This section handles processing of application events such as load, close, drop in, etc.

		/// <summary>
		/// PointVue_Load event is triggered after the constructor (PointVue) returns.
		/// It is at this point that we can create subordinate forms.
		/// </summary>
		private void PointVue_Load(object sender, System.EventArgs eInfo)
		{
			// Bit 1 of DebugInfo lists the command-line arguments.
			if( 1 == (1 & aurs.GetRegistryValue("DebugInfo", 0 ) ) )
			{
				int arg = 0;
				string txt = "PointVue Command Line arguments:";
				string [] cmdLineArgs = Environment.GetCommandLineArgs();
				foreach ( string str in cmdLineArgs )
				{
					txt += ("\n" + arg + " - " + str);
					arg++;
				}
				MessageBox.Show( txt, "DebugInfo");
			}
			// Hides file- and view-dependent tools before any file is loaded.
			SyncTools(false);

			// The splash screen appears only when no arguments were passed, held for at least half
			// a second.
			if( Environment.GetCommandLineArgs().Length < 2 )
			{
				SplashScreen.ShowSplashScreen( this );
				Application.DoEvents();
				Thread.Sleep(500);
			}

			// Restore the location, width and height of the main window.
			Location = new Point( aurs.GetRegistryValue( STARTUP_X, DEFAULT_STARTUP_X ),
				aurs.GetRegistryValue( STARTUP_Y, DEFAULT_STARTUP_Y ) );
			Size = new Size( aurs.GetRegistryValue( STARTUP_WIDTH, DEFAULT_STARTUP_WIDTH ),
				aurs.GetRegistryValue( STARTUP_HEIGHT, DEFAULT_STARTUP_HEIGHT ) );

			// Defaults are 10,000,000 points and a wheel polarity of 1 when nothing is stored.
			optionsDlg.maxPointsToRead = aurs.GetRegistryValue( MAX_POINTS_TO_READ, 10000000 );
			optionsDlg.wheelPolarity = aurs.GetRegistryValue( WHEEL_POLARITY, 1 );
			if( Environment.GetCommandLineArgs().Length < 2 )
			{
				SplashScreen.CloseForm();
			}
		}

		/// <summary>
		/// This function handles the Closing event for the PointVue application. Here we 
		/// save the window size and postion, the options and the MRU list.
		/// </summary>
		private void PointVue_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Remember location and size of main window to registry
			if( FormWindowState.Minimized != WindowState )
			{
				// Geometry is saved only when not minimized, so a minimized window's bounds are
				// not stored.
				aurs.SetRegistryValue( STARTUP_X, Location.X );
				aurs.SetRegistryValue( STARTUP_Y, Location.Y );
				aurs.SetRegistryValue( STARTUP_WIDTH, Size.Width );
				aurs.SetRegistryValue( STARTUP_HEIGHT, Size.Height );
			}
			aurs.SetRegistryValue(MAX_POINTS_TO_READ, optionsDlg.maxPointsToRead);
			aurs.SetRegistryValue(WHEEL_POLARITY, optionsDlg.wheelPolarity);

			// MRU entries are written on every close, replacing the stored list.
			SaveMRUList();
			e.Cancel = false;
		}

		private void PointVue_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Assign the files to an array of strings
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

			// Only the first dropped file is opened; DragEnter accepts a drop only when exactly
			// one .las file is dragged.
			OpenLidarFile( files[0] );
		}

		private void PointVue_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				// Assign the files to an array of strings
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Accepts a drag only for exactly one file with a .las extension, compared
				// case-insensitively.
				if( 1 == files.Length && Path.GetExtension(files[0]).ToLower()==".las" )
				{
					e.Effect = DragDropEffects.All;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		#endregion
		/// <summary>
		/// Sorts the shared lidarPoints in place with a comparer set up from the view's settings,
		/// then records which priority order results and for which view.
		/// </summary>
		public void SortBy(ViewSettingsData vsd, string viewName)
		{
			eSortedBy	toSortBy;
			// Only classification and source-ID modes count as a priority sort; every other mode
			// records NotSorted, though the sort still runs.
			switch (vsd.colorBy)
			{
				case eColorBy.Classification:
				case eColorBy.ClassAndIntensity:
					toSortBy = eSortedBy.ClassificationPriority;
					break;
				case eColorBy.SourceID:
				case eColorBy.SourceIDandIntensity:
					toSortBy = eSortedBy.SourceIDPriority; ;
					break;
				default:
					toSortBy = eSortedBy.NotSorted;
					break;
			}
			compareByPriority cBP = new compareByPriority();
			cBP.Initialize(vsd);
			statusBarPanel1.Text = Strings.GetString("TXT_SortingPoints");			
			lidarPoints.Sort( cBP );
			statusBarPanel1.Text = "";
			sortedBy = toSortBy;	
			sortedForView = viewName;
			switch (sortedBy)
			{
				case eSortedBy.ClassificationPriority:
					ClassPrioritySorted = true;
					break;
				case eSortedBy.SourceIDPriority:
					SourceIDPrioritySorted = true;
					break;
			}
		}
	}
}
