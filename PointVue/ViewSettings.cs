/*
 * A modal settings dialog for a 3D point view: it copies the active view's ViewSettingsData,
 * pushes it into six keyed tabs (General, Depth, Intensity, Classification, Return, SourceID)
 * through LoadSettings, and writes the edited values back through SaveSettings. Colour maps are
 * edited in three grids, each bound to a DataTable built from a Hashtable keyed by integer value;
 * SaveColorMapUIToColorMap pushes the rows back into the maps. OK and Apply write into the live
 * settings object of the active MDI child, while Save, Load and Defaults work on separate objects
 * and only change what the form shows. The dialog must have a PointVue owner whose active MDI
 * child is a View3d, because most handlers cast Owner and Owner.ActiveMdiChild to those types.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using CALTEVO.iDEMSLib;
using Infragistics.Win.UltraWinEditors;
using System.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Runtime.Serialization.Formatters.Binary;
using QuaneRex.Colors;
using Infragistics.Win.UltraWinTabControl;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Summary description for ViewSettings.
	/// </summary>
	public class ViewSettings : System.Windows.Forms.Form
	{
		#region Variables
		/// <summary>
		/// Tabs are looked up by key ("General", "Depth", ...) in the constructor and in the
		/// SelectedTabChanged handler, so renaming a key breaks both.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControlViewSettings;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		/// <summary>
		/// Each item's DataValue is an eColorBy value; SaveSettings casts the selected item's
		/// DataValue straight to eColorBy.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraComboEditor uceColorBy;
		private System.Windows.Forms.Label lColorBy;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl uTabPageGeneral;
		private System.Windows.Forms.Label lPointSize;
		/// <summary>
		/// Nine fixed items; the selected index plus one is stored as the point size.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ucePointSize;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage utSharedCtlsPage;
		private System.Windows.Forms.Label liUpperPercentClip;
		private System.Windows.Forms.Label liLowerPercentClip;
		/// <summary>
		/// Percent clip for intensity, limited to 0 to 100 and read back as a double.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneIUpperClip;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneILowerClip;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bOK;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		/// <summary>
		/// Class colour grid bound to a table with Value, Priority, Color and Name columns; edited
		/// priorities are capped at 255 by ugClass_BeforeCellUpdate.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ugClass;
		/// <summary>
		/// Return colour grid bound to a table with only Value and Color columns.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ugReturn;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpAxesColor;
		private System.Windows.Forms.Label lAxesColor;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpBackgroundColor;
		private System.Windows.Forms.Label lBGColor;
		/// <summary>
		/// Designer default 5,000,000 with a minimum of 1; saved as maxPointsPerUpdate.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneMaxDisplayPoints;
		private System.Windows.Forms.Label lMaxPointsPerDisplay;
		/// <summary>
		/// Designer default 100,000 with a minimum of 1; saved as maxPointsPerDynamicUpdate.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneMaxDynamicPoints;
		private System.Windows.Forms.Label lMaxDynamicPoints;
		private System.Windows.Forms.Button bSave;
		private System.Windows.Forms.Button bLoad;
		private System.Windows.Forms.Button butDefault;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Z exaggeration typed as double in the editor and narrowed to float when saved.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneZExag;
		private Infragistics.Win.Misc.UltraButton ubLoadClassmap;
		private Infragistics.Win.Misc.UltraButton ubSaveClassmap;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
		private Infragistics.Win.Misc.UltraButton ubLoadSourceIDMap;
		private Infragistics.Win.Misc.UltraButton ubSaveSourceIDColorMap;
		private Infragistics.Win.Misc.UltraButton ubEditRows;
		/// <summary>
		/// Source ID colour grid bound to a table with Value, Priority and Color columns, but no
		/// Name.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ugSourceID;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceZBuffering;
        /// <summary>
        /// Holds every Depth-tab setting: clip percents, Z range, saturation, interval and
        /// gradation method.
        /// </summary>
        private iDEMSControls.ElevationColorControl elevationColorControl1;
        private Button buttApply;
        private Infragistics.Win.Misc.UltraButton ubEditClassRows;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion //Variables
		/// <summary>
		/// Opens on the General tab by default.
		/// </summary>
		public ViewSettings() : this("General")
		{
		}
		/// <summary>
		/// initialTab is a tab key such as "Depth" or "SourceID".
		/// </summary>
		public ViewSettings(string initialTab)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The repository buttons for class and source ID maps start disabled;
			// ViewSettings_Load repeats the disabling for the source ID buttons when the project
			// ID is zero.
			ubLoadClassmap.Enabled = false;
			ubSaveClassmap.Enabled = false;
			ubLoadSourceIDMap.Enabled = false;
			ubSaveSourceIDColorMap.Enabled = false;
			// If the lookup or assignment throws for an unknown key, the exception is swallowed
			// and the dialog opens on whatever tab the control already had selected.
			try
			{
				//Select the appropriate tab based on the passed string.
				ultraTabControlViewSettings.SelectedTab = ultraTabControlViewSettings.Tabs[initialTab];
			}
			catch{} //Who cares
		}//End of constructor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class always
			// runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (ViewSettings));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.uTabPageGeneral = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uceZBuffering = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uneZExag = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.lMaxDynamicPoints = new System.Windows.Forms.Label();
            this.lMaxPointsPerDisplay = new System.Windows.Forms.Label();
            this.uneMaxDisplayPoints = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lBGColor = new System.Windows.Forms.Label();
            this.lAxesColor = new System.Windows.Forms.Label();
            this.ucpAxesColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ucePointSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lPointSize = new System.Windows.Forms.Label();
            this.lColorBy = new System.Windows.Forms.Label();
            this.uceColorBy = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ucpBackgroundColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.uneMaxDynamicPoints = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.elevationColorControl1 = new CALTEVO.iDEMSControls.ElevationColorControl();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uneIUpperClip = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.liUpperPercentClip = new System.Windows.Forms.Label();
            this.liLowerPercentClip = new System.Windows.Forms.Label();
            this.uneILowerClip = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ubEditClassRows = new Infragistics.Win.Misc.UltraButton();
            this.ubSaveClassmap = new Infragistics.Win.Misc.UltraButton();
            this.ubLoadClassmap = new Infragistics.Win.Misc.UltraButton();
            this.ugClass = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.buttApply = new System.Windows.Forms.Button();
            this.butDefault = new System.Windows.Forms.Button();
            this.bLoad = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ugReturn = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ugSourceID = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ubEditRows = new Infragistics.Win.Misc.UltraButton();
            this.ubLoadSourceIDMap = new Infragistics.Win.Misc.UltraButton();
            this.ubSaveSourceIDColorMap = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControlViewSettings = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.utSharedCtlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.uTabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.uneZExag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneMaxDisplayPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucpAxesColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucePointSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.uceColorBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucpBackgroundColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneMaxDynamicPoints)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.uneIUpperClip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneILowerClip)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.ugClass)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.ugReturn)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.ugSourceID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.ultraTabControlViewSettings)).BeginInit();
            this.ultraTabControlViewSettings.SuspendLayout();
            this.utSharedCtlsPage.SuspendLayout();
            this.SuspendLayout();
            //
            // uTabPageGeneral
            //
            this.uTabPageGeneral.Controls.Add(this.uceZBuffering);
            this.uTabPageGeneral.Controls.Add(this.uneZExag);
            this.uTabPageGeneral.Controls.Add(this.label1);
            this.uTabPageGeneral.Controls.Add(this.lMaxDynamicPoints);
            this.uTabPageGeneral.Controls.Add(this.lMaxPointsPerDisplay);
            this.uTabPageGeneral.Controls.Add(this.uneMaxDisplayPoints);
            this.uTabPageGeneral.Controls.Add(this.lBGColor);
            this.uTabPageGeneral.Controls.Add(this.lAxesColor);
            this.uTabPageGeneral.Controls.Add(this.ucpAxesColor);
            this.uTabPageGeneral.Controls.Add(this.ucePointSize);
            this.uTabPageGeneral.Controls.Add(this.lPointSize);
            this.uTabPageGeneral.Controls.Add(this.lColorBy);
            this.uTabPageGeneral.Controls.Add(this.uceColorBy);
            this.uTabPageGeneral.Controls.Add(this.ucpBackgroundColor);
            this.uTabPageGeneral.Controls.Add(this.uneMaxDynamicPoints);
            resources.ApplyResources(this.uTabPageGeneral, "uTabPageGeneral");
            this.uTabPageGeneral.Name = "uTabPageGeneral";
            //
            // uceZBuffering
            //
            resources.ApplyResources(this.uceZBuffering, "uceZBuffering");
            this.uceZBuffering.BackColor = System.Drawing.Color.Transparent;
            this.uceZBuffering.Checked = true;
            this.uceZBuffering.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uceZBuffering.Name = "uceZBuffering";
            //
            // uneZExag
            //
            this.uneZExag.FormatString = "F2";
            resources.ApplyResources(this.uneZExag, "uneZExag");
            this.uneZExag.Name = "uneZExag";
            this.uneZExag.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            //
            // label1
            //
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // lMaxDynamicPoints
            //
            this.lMaxDynamicPoints.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lMaxDynamicPoints, "lMaxDynamicPoints");
            this.lMaxDynamicPoints.Name = "lMaxDynamicPoints";
            //
            // lMaxPointsPerDisplay
            //
            this.lMaxPointsPerDisplay.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lMaxPointsPerDisplay, "lMaxPointsPerDisplay");
            this.lMaxPointsPerDisplay.Name = "lMaxPointsPerDisplay";
            //
            // uneMaxDisplayPoints
            //
            this.uneMaxDisplayPoints.FormatString = "N0";
            resources.ApplyResources(this.uneMaxDisplayPoints, "uneMaxDisplayPoints");
            this.uneMaxDisplayPoints.MinValue = 1;
            this.uneMaxDisplayPoints.Name = "uneMaxDisplayPoints";
            this.uneMaxDisplayPoints.PromptChar = ' ';
            this.uneMaxDisplayPoints.Value = 5000000;
            //
            // lBGColor
            //
            this.lBGColor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lBGColor, "lBGColor");
            this.lBGColor.Name = "lBGColor";
            //
            // lAxesColor
            //
            this.lAxesColor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lAxesColor, "lAxesColor");
            this.lAxesColor.Name = "lAxesColor";
            //
            // ucpAxesColor
            //
            resources.ApplyResources(this.ucpAxesColor, "ucpAxesColor");
            this.ucpAxesColor.Name = "ucpAxesColor";
            //
            // ucePointSize
            //
            valueListItem1.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem4.DataValue = "ValueListItem3";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem5.DataValue = "ValueListItem4";
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem6.DataValue = "ValueListItem5";
            resources.ApplyResources(valueListItem6, "valueListItem6");
            valueListItem7.DataValue = "ValueListItem6";
            resources.ApplyResources(valueListItem7, "valueListItem7");
            valueListItem8.DataValue = "ValueListItem7";
            resources.ApplyResources(valueListItem8, "valueListItem8");
            valueListItem9.DataValue = "ValueListItem8";
            resources.ApplyResources(valueListItem9, "valueListItem9");
            this.ucePointSize.Items.Add(valueListItem1);
            this.ucePointSize.Items.Add(valueListItem2);
            this.ucePointSize.Items.Add(valueListItem3);
            this.ucePointSize.Items.Add(valueListItem4);
            this.ucePointSize.Items.Add(valueListItem5);
            this.ucePointSize.Items.Add(valueListItem6);
            this.ucePointSize.Items.Add(valueListItem7);
            this.ucePointSize.Items.Add(valueListItem8);
            this.ucePointSize.Items.Add(valueListItem9);
            resources.ApplyResources(this.ucePointSize, "ucePointSize");
            this.ucePointSize.MaxDropDownItems = 10;
            this.ucePointSize.Name = "ucePointSize";
            this.ucePointSize.Nullable = false;
            //
            // lPointSize
            //
            this.lPointSize.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lPointSize, "lPointSize");
            this.lPointSize.Name = "lPointSize";
            //
            // lColorBy
            //
            this.lColorBy.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lColorBy, "lColorBy");
            this.lColorBy.Name = "lColorBy";
            //
            // uceColorBy
            //
            this.uceColorBy.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.uceColorBy, "uceColorBy");
            this.uceColorBy.MaxDropDownItems = 10;
            this.uceColorBy.Name = "uceColorBy";
            //
            // ucpBackgroundColor
            //
            this.ucpBackgroundColor.Color = System.Drawing.Color.Empty;
            resources.ApplyResources(this.ucpBackgroundColor, "ucpBackgroundColor");
            this.ucpBackgroundColor.Name = "ucpBackgroundColor";
            //
            // uneMaxDynamicPoints
            //
            this.uneMaxDynamicPoints.FormatString = "N0";
            resources.ApplyResources(this.uneMaxDynamicPoints, "uneMaxDynamicPoints");
            this.uneMaxDynamicPoints.MinValue = 1;
            this.uneMaxDynamicPoints.Name = "uneMaxDynamicPoints";
            this.uneMaxDynamicPoints.PromptChar = ' ';
            this.uneMaxDynamicPoints.Value = 100000;
            //
            // ultraTabPageControl2
            //
            this.ultraTabPageControl2.Controls.Add(this.elevationColorControl1);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            //
            // elevationColorControl1
            //
            this.elevationColorControl1.AutoClip = true;
            this.elevationColorControl1.BackColor = System.Drawing.Color.Transparent;
            this.elevationColorControl1.ColorBarWidth = 32;
            this.elevationColorControl1.ColorSaturation = 0.6D;
            this.elevationColorControl1.GradationMethod = CALTEVO.iDEMSLib.eGradationMethod.Rainbow;
            this.elevationColorControl1.HighLowZsValid = false;
            this.elevationColorControl1.HighPercentClip = 0.5D;
            this.elevationColorControl1.HighZ = 0D;
            this.elevationColorControl1.Histogram = null;
            this.elevationColorControl1.HueDegreesPerInterval = 30D;
            resources.ApplyResources(this.elevationColorControl1, "elevationColorControl1");
            this.elevationColorControl1.LowPercentClip = 0.5D;
            this.elevationColorControl1.LowZ = 0D;
            this.elevationColorControl1.MaxIntervalDegreesPerPixel = 5D;
            this.elevationColorControl1.MaxScrollableColorBarHeight = 10000;
            this.elevationColorControl1.Name = "elevationColorControl1";
            this.elevationColorControl1.TickSpacingHint = 32;
            this.elevationColorControl1.Units = "N/A";
            this.elevationColorControl1.UseColorTransitionInterval = false;
            this.elevationColorControl1.ZInterval = 10D;
            //
            // ultraTabPageControl3
            //
            this.ultraTabPageControl3.Controls.Add(this.uneIUpperClip);
            this.ultraTabPageControl3.Controls.Add(this.liUpperPercentClip);
            this.ultraTabPageControl3.Controls.Add(this.liLowerPercentClip);
            this.ultraTabPageControl3.Controls.Add(this.uneILowerClip);
            resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            //
            // uneIUpperClip
            //
            this.uneIUpperClip.FormatString = "F2";
            resources.ApplyResources(this.uneIUpperClip, "uneIUpperClip");
            this.uneIUpperClip.MaxValue = 100;
            this.uneIUpperClip.MinValue = 0;
            this.uneIUpperClip.Name = "uneIUpperClip";
            this.uneIUpperClip.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            //
            // liUpperPercentClip
            //
            this.liUpperPercentClip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.liUpperPercentClip, "liUpperPercentClip");
            this.liUpperPercentClip.Name = "liUpperPercentClip";
            //
            // liLowerPercentClip
            //
            this.liLowerPercentClip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.liLowerPercentClip, "liLowerPercentClip");
            this.liLowerPercentClip.Name = "liLowerPercentClip";
            //
            // uneILowerClip
            //
            this.uneILowerClip.FormatString = "F2";
            resources.ApplyResources(this.uneILowerClip, "uneILowerClip");
            this.uneILowerClip.MaxValue = 100;
            this.uneILowerClip.MinValue = 0;
            this.uneILowerClip.Name = "uneILowerClip";
            this.uneILowerClip.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            //
            // ultraTabPageControl4
            //
            this.ultraTabPageControl4.Controls.Add(this.ubEditClassRows);
            this.ultraTabPageControl4.Controls.Add(this.ubSaveClassmap);
            this.ultraTabPageControl4.Controls.Add(this.ubLoadClassmap);
            this.ultraTabPageControl4.Controls.Add(this.ugClass);
            resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            //
            // ubEditClassRows
            //
            resources.ApplyResources(this.ubEditClassRows, "ubEditClassRows");
            this.ubEditClassRows.Name = "ubEditClassRows";
            this.ubEditClassRows.Click += new System.EventHandler(this.ubEditClassRows_Click);
            //
            // ubSaveClassmap
            //
            resources.ApplyResources(this.ubSaveClassmap, "ubSaveClassmap");
            this.ubSaveClassmap.Name = "ubSaveClassmap";
            this.ubSaveClassmap.Click += new System.EventHandler(this.ubSaveClassmap_Click);
            //
            // ubLoadClassmap
            //
            resources.ApplyResources(this.ubLoadClassmap, "ubLoadClassmap");
            this.ubLoadClassmap.Name = "ubLoadClassmap";
            this.ubLoadClassmap.Click += new System.EventHandler(this.ubLoadClassmap_Click);
            //
            // ugClass
            //
            resources.ApplyResources(this.ugClass, "ugClass");
            this.ugClass.Cursor = System.Windows.Forms.Cursors.Default;
            this.ugClass.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugClass.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugClass.DisplayLayout.Override.HeaderClickAction =
                Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugClass.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ugClass.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugClass.Name = "ugClass";
            this.ugClass.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            this.ugClass.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugClass_InitializeRow);
            this.ugClass.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.ugClass_BeforeCellUpdate);
            this.ugClass.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugClass_AfterSelectChange);
            this.ugClass.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugClass_InitializeLayout);
            //
            // buttApply
            //
            resources.ApplyResources(this.buttApply, "buttApply");
            this.buttApply.Name = "buttApply";
            this.buttApply.Click += new System.EventHandler(this.buttApply_Click);
            //
            // butDefault
            //
            resources.ApplyResources(this.butDefault, "butDefault");
            this.butDefault.Name = "butDefault";
            this.butDefault.Click += new System.EventHandler(this.butDefault_Click);
            //
            // bLoad
            //
            resources.ApplyResources(this.bLoad, "bLoad");
            this.bLoad.Name = "bLoad";
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            //
            // bSave
            //
            resources.ApplyResources(this.bSave, "bSave");
            this.bSave.Name = "bSave";
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            //
            // bOK
            //
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.Name = "bOK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            //
            // bCancel
            //
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.Name = "bCancel";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            //
            // ultraTabPageControl1
            //
            this.ultraTabPageControl1.Controls.Add(this.ugReturn);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            //
            // ugReturn
            //
            resources.ApplyResources(this.ugReturn, "ugReturn");
            this.ugReturn.Cursor = System.Windows.Forms.Cursors.Default;
            this.ugReturn.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugReturn.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugReturn.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugReturn.Name = "ugReturn";
            this.ugReturn.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugReturn_InitializeRow);
            this.ugReturn.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugReturn_InitializeLayout);
            //
            // ultraTabPageControl5
            //
            this.ultraTabPageControl5.Controls.Add(this.ugSourceID);
            this.ultraTabPageControl5.Controls.Add(this.ubEditRows);
            this.ultraTabPageControl5.Controls.Add(this.ubLoadSourceIDMap);
            this.ultraTabPageControl5.Controls.Add(this.ubSaveSourceIDColorMap);
            this.ultraTabPageControl5.Controls.Add(this.buttApply);
            this.ultraTabPageControl5.Controls.Add(this.butDefault);
            this.ultraTabPageControl5.Controls.Add(this.bLoad);
            this.ultraTabPageControl5.Controls.Add(this.bSave);
            this.ultraTabPageControl5.Controls.Add(this.bOK);
            this.ultraTabPageControl5.Controls.Add(this.bCancel);
            resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            //
            // ugSourceID
            //
            resources.ApplyResources(this.ugSourceID, "ugSourceID");
            this.ugSourceID.Cursor = System.Windows.Forms.Cursors.Default;
            this.ugSourceID.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugSourceID.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugSourceID.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugSourceID.Name = "ugSourceID";
            this.ugSourceID.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugSourceID_InitializeRow);
            this.ugSourceID.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugSourceID_AfterSelectChange);
            this.ugSourceID.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugSourceID_InitializeLayout);
            //
            // ubEditRows
            //
            resources.ApplyResources(this.ubEditRows, "ubEditRows");
            this.ubEditRows.Name = "ubEditRows";
            this.ubEditRows.Click += new System.EventHandler(this.ubEditRows_Click);
            //
            // ubLoadSourceIDMap
            //
            resources.ApplyResources(this.ubLoadSourceIDMap, "ubLoadSourceIDMap");
            this.ubLoadSourceIDMap.Name = "ubLoadSourceIDMap";
            this.ubLoadSourceIDMap.Click += new System.EventHandler(this.ubLoadSourceIDMap_Click);
            //
            // ubSaveSourceIDColorMap
            //
            resources.ApplyResources(this.ubSaveSourceIDColorMap, "ubSaveSourceIDColorMap");
            this.ubSaveSourceIDColorMap.Name = "ubSaveSourceIDColorMap";
            this.ubSaveSourceIDColorMap.Click += new System.EventHandler(this.ubSaveSourceIDColorMap_Click);
            //
            // ultraTabControlViewSettings
            //
            this.ultraTabControlViewSettings.Controls.Add(this.utSharedCtlsPage);
            this.ultraTabControlViewSettings.Controls.Add(this.uTabPageGeneral);
            this.ultraTabControlViewSettings.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControlViewSettings.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControlViewSettings.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControlViewSettings.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControlViewSettings.Controls.Add(this.ultraTabPageControl5);
            resources.ApplyResources(this.ultraTabControlViewSettings, "ultraTabControlViewSettings");
            this.ultraTabControlViewSettings.Name = "ultraTabControlViewSettings";
            this.ultraTabControlViewSettings.SharedControls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                            this.buttApply,
                                                                                                            this.butDefault,
                                                                                                            this.bLoad,
                                                                                                            this.bSave,
                                                                                                            this.bOK,
                                                                                                            this.bCancel});
            this.ultraTabControlViewSettings.SharedControlsPage = this.utSharedCtlsPage;
            ultraTab1.Key = "General";
            ultraTab1.TabPage = this.uTabPageGeneral;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab2.Key = "Depth";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab3.Key = "Intensity";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab4.Key = "Classification";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab5.Key = "Return";
            ultraTab5.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab5, "ultraTab5");
            ultraTab6.Key = "SourceID";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            resources.ApplyResources(ultraTab6, "ultraTab6");
            this.ultraTabControlViewSettings.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                                                                                                                  ultraTab1,
                                                                                                                  ultraTab2,
                                                                                                                  ultraTab3,
                                                                                                                  ultraTab4,
                                                                                                                  ultraTab5,
                                                                                                                  ultraTab6});
            this.ultraTabControlViewSettings.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControlViewSettings_SelectedTabChanged);
            //
            // utSharedCtlsPage
            //
            this.utSharedCtlsPage.Controls.Add(this.buttApply);
            this.utSharedCtlsPage.Controls.Add(this.butDefault);
            this.utSharedCtlsPage.Controls.Add(this.bLoad);
            this.utSharedCtlsPage.Controls.Add(this.bSave);
            this.utSharedCtlsPage.Controls.Add(this.bOK);
            this.utSharedCtlsPage.Controls.Add(this.bCancel);
            resources.ApplyResources(this.utSharedCtlsPage, "utSharedCtlsPage");
            this.utSharedCtlsPage.Name = "utSharedCtlsPage";
            //
            // ViewSettings
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ultraTabControlViewSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ViewSettings";
            this.Load += new System.EventHandler(this.ViewSettings_Load);
            this.uTabPageGeneral.ResumeLayout(false);
            this.uTabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.uneZExag)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneMaxDisplayPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucpAxesColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucePointSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.uceColorBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.ucpBackgroundColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneMaxDynamicPoints)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.uneIUpperClip)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.uneILowerClip)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.ugClass)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.ugReturn)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.ugSourceID)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.ultraTabControlViewSettings)).EndInit();
            this.ultraTabControlViewSettings.ResumeLayout(false);
            this.utSharedCtlsPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        #region View3d Methods
        /// <summary>
        /// Returns the live settings object of the active view, not a copy, so writing to it
        /// changes that view. Owner must be set and its active MDI child must be a View3d, or the
        /// cast throws; with no active child it returns null.
        /// </summary>
        private ViewSettingsData GetActiveViewSettings()
        {
            if(Owner.ActiveMdiChild != null)
            {
                return ((View3d)Owner.ActiveMdiChild).vsd;
            }
            return null;
        }
        /// <summary>
        /// Used only to add the view's title to the dialog caption; empty when no child is active.
        /// </summary>
        private string GetActiveViewName()
        {
            if (Owner.ActiveMdiChild != null)
            {
                return Owner.ActiveMdiChild.Text;
            }
            return "";
        }

        /// <summary>
        /// The owner's elevation histogram is handed to the elevation colour control in
        /// LoadSettings.
        /// </summary>
        private QuaneRex.Histogram GetElevationHistogram()
        {
            return ((PointVue)Owner).elevHisto;
        }
        #endregion //View3d methods
        #region ViewSettings methods
        //Set each item in the colorMap with the value obtained from the 
        //grid, and then copy its ModulatableColor UI object back into the 
        //colorMap
        private bool SaveColorMapUIToColorMap(UltraGrid ug, Hashtable colorMap,
            bool bName, bool bPriority)
        {
            // Set when any row's priority differs from the map, so the caller can mark the owner's
            // priority ordering as stale.
            bool bPriorityChanged = false;
            // The grid's DataSource is the DataTable made by InitializeColorMap, so bName and
            // bPriority must match the flags used there or the column lookups below fail.
            DataTable data = (DataTable)ug.DataSource;
            foreach(DataRow dr in data.Rows)
            {
                int val = (int)dr["Value"];
                // Rows are matched to map entries by their Value key; a row with no entry gets a
                // new transparent ModulatableColor added to the map.
                ModulatableColor mc = (ModulatableColor)colorMap[val];
                if(mc == null)
                {
                    mc = new ModulatableColor(Color.Transparent, 256, 0);
                    colorMap[val] = mc;
                }
                //Set the name and priority if appropriate
                if(bName)  mc.descr = (string)dr["Name"];
                if(bPriority)
                {
                    // Example: a row with Value 2 and Priority 5 against an entry whose priority
                    // is 3 sets it to 5 and makes the method return true.
                    int priority = (int)dr["Priority"];
                    if(mc.priority != priority)
                    {
                        mc.priority = priority;
                        bPriorityChanged = true;
                    }
                }
                // The grid colour is applied last, after name and priority, for every row whether
                // or not it changed.
                mc.Recompute((Color)dr["Color"]);
            }
            return bPriorityChanged;
        }

        //Set the values in the passed settings
        private void SaveSettings(ViewSettingsData vsd)
        {
            // Inverse of LoadSettings: index 0 is stored as point size 1, index 8 as 9.
            vsd.pointSize					= ucePointSize.SelectedIndex + 1;
            // Needs a selected item; InitializeColorByCombo selects one only when the stored
            // colorBy is in the list.
            vsd.colorBy						= (eColorBy)uceColorBy.SelectedItem.DataValue;
            vsd.lowerElevPercentClip		= elevationColorControl1.LowPercentClip;
            vsd.upperElevPercentClip		= elevationColorControl1.HighPercentClip;
            vsd.lowerIntensityPercentClip	= (double)uneILowerClip.Value;
            vsd.upperIntensityPercentClip	= (double)uneIUpperClip.Value;

            vsd.bgcolor						 = ucpBackgroundColor.Color;
            vsd.saturation					 = elevationColorControl1.ColorSaturation;
            // The flags match those LoadSettings used to build each grid: class uses name and
            // priority, return uses neither, source ID uses priority only.
            if(SaveColorMapUIToColorMap(ugClass, vsd.classColorMap, true, true))
                ((PointVue)Owner).ClassPrioritySorted = false;
            SaveColorMapUIToColorMap(ugReturn, vsd.returnColorMap, false, false);
            if(SaveColorMapUIToColorMap(ugSourceID, vsd.sourceIDColorMap, false, true))
                ((PointVue)Owner).SourceIDPrioritySorted = false;
            vsd.axesColor					 = ucpAxesColor.Color;
            vsd.maxPointsPerUpdate			 = (int)uneMaxDisplayPoints.Value;
            vsd.maxPointsPerDynamicUpdate	 = (int)uneMaxDynamicPoints.Value;
            // Read as double first because the editor is typed double, then narrowed to float for
            // storage.
            double z						 = (double)uneZExag.Value;
            vsd.zExaggeration				 = (float)z;
            vsd.bZbuffering					 = uceZBuffering.Checked;
            vsd.bElevAutoClip				 = elevationColorControl1.AutoClip;
            vsd.highZ						 = elevationColorControl1.HighZ;
            vsd.lowZ						 = elevationColorControl1.LowZ;
            vsd.bUseColorElevationIntervals  = elevationColorControl1.UseColorTransitionInterval;
            vsd.zColorInterval				 = elevationColorControl1.ZInterval;
            vsd.hueDegressPerInterval		 = elevationColorControl1.HueDegreesPerInterval;
            vsd.elevColorGradationMethod	 = elevationColorControl1.GradationMethod;
        }//End of SaveSettings()
        /// <summary>
        /// Rebuilds the list each time, so a load or reset never duplicates items.
        /// </summary>
        private void InitializeColorByCombo(ViewSettingsData vsd)
        {
            uceColorBy.Items.Clear();
            uceColorBy.Items.Add(eColorBy.Depth, Strings.GetString("Depth"));
            uceColorBy.Items.Add(eColorBy.Return, Strings.GetString("Return"));
            uceColorBy.Items.Add(eColorBy.Classification, Strings.GetString("Classification"));
            uceColorBy.Items.Add(eColorBy.Intensity, Strings.GetString("Intensity"));
            uceColorBy.Items.Add(eColorBy.SourceID, Strings.GetString("TXT_SourceStripID"));
            uceColorBy.Items.Add(eColorBy.ClassAndIntensity, 
                Strings.GetString("Classification & Intensity"));
            uceColorBy.Items.Add(eColorBy.DepthAndIntensity, 
                Strings.GetString("TXT_DepthAndIntensity"));
            uceColorBy.Items.Add(eColorBy.SourceIDandIntensity, 
                Strings.GetString("TXT_SourceStripIDandIntensity"));
            uceColorBy.Items.Add(eColorBy.ReturnAndIntensity, 
                Strings.GetString("TXT_ReturnAndIntensity"));
            // RGB is offered only when the owner reports RGB data.
            if(((PointVue)Owner).bRGBData)
                uceColorBy.Items.Add(eColorBy.RGB, Strings.GetString("TXT_RGB"));
            // Selects the item matching the saved mode; if none matches, for example RGB saved but
            // the owner has no RGB data, nothing is selected.
            foreach(ValueListItem vli in uceColorBy.Items)
            {
                if((eColorBy)vli.DataValue == vsd.colorBy)
                {
                    uceColorBy.SelectedItem = vli;
                    break;
                }
            }//End of foreach
        }//End of InitColorByCombo()
        /// <summary>
        /// Builds a sorted DataTable from a colour map and binds it to the grid, which raises the
        /// grid's InitializeLayout and InitializeRow handlers.
        /// </summary>
        private void InitializeColorMap(UltraGrid ug, Hashtable ct, 
            bool bName, bool bPriority)
        {
            // Column order is Value, optional Priority, Color, optional Name; the row arrays below
            // must follow the same order, which is why there are four branches.
            DataTable mapData = new DataTable();
            //create the value column first
            mapData.Columns.Add("Value", typeof(int));
            if(bPriority)
                mapData.Columns.Add("Priority", typeof(int));
            // Typed Object so the cell can hold a Color value for the colour picker editor.
            mapData.Columns.Add("Color", typeof(Object));
            if(bName) //Only class colormaps have a name
                mapData.Columns.Add("Name", typeof(string));
            //insert rows into table
            //use an arraylist and sort to put the keys in ascending order.
            ArrayList keys = new ArrayList();
            // Keys must be boxed ints or this cast throws.
            foreach(int i in ct.Keys) keys.Add(i);
            // Example: keys {5, 1, 3} give grid rows in the order 1, 3, 5.
            keys.Sort();
            //Iterate through the sorted list and add to the table.
            foreach(int i in keys)
            {
                ModulatableColor mc =(ModulatableColor)ct[i];
                if(bName) //only class colormaps have names
                {
                    if(bPriority)
                    {
                        mapData.Rows.Add(new object[]{i,mc.priority, mc.baseColor, mc.descr});
                    }
                    else mapData.Rows.Add(new object[]{i, mc.baseColor, mc.descr});
                }
                else
                {
                    if(bPriority)
                    {
                        mapData.Rows.Add(new object[]{i, mc.priority, mc.baseColor});
                    }
                    else mapData.Rows.Add(new object[]{i, mc.baseColor});
                }
            }
            // Replacing the DataSource discards any unsaved grid edits.
            ug.DataSource = mapData;
        }//End of InitColorMap()
        //Set controls back to the values stored in the passed ViewSettings
        //object.
        private void LoadSettings(ViewSettingsData vsd)
        {
            // The combo is rebuilt first so the stored colorBy can be matched against the fresh
            // items.
            InitializeColorByCombo(vsd);
            // Point size 1 selects index 0; SaveSettings adds the one back.
            ucePointSize.SelectedIndex          = vsd.pointSize - 1;
            uneILowerClip.Value					= vsd.lowerIntensityPercentClip;
            uneIUpperClip.Value					= vsd.upperIntensityPercentClip;
            ucpBackgroundColor.Color			= vsd.bgcolor;
            // Same name and priority flags as SaveSettings uses, so the columns line up when the
            // grids are read back.
            InitializeColorMap(ugClass, vsd.classColorMap, true, true);
            InitializeColorMap(ugReturn, vsd.returnColorMap, false, false);
            InitializeColorMap(ugSourceID, vsd.sourceIDColorMap, false, true);
            ucpAxesColor.Color					= vsd.axesColor;
            uneMaxDisplayPoints.Value			= vsd.maxPointsPerUpdate;
            uneMaxDynamicPoints.Value			= vsd.maxPointsPerDynamicUpdate;
            uneZExag.Value						= (double)vsd.zExaggeration;
            uceZBuffering.Checked				= vsd.bZbuffering;
            elevationColorControl1.LowZ			= vsd.lowZ;
            elevationColorControl1.HighZ		= vsd.highZ;
            elevationColorControl1.ColorSaturation = vsd.saturation;
            elevationColorControl1.LowPercentClip = vsd.lowerElevPercentClip;
            elevationColorControl1.HighPercentClip = vsd.upperElevPercentClip;
            elevationColorControl1.AutoClip		= vsd.bElevAutoClip;
            elevationColorControl1.UseColorTransitionInterval = vsd.bUseColorElevationIntervals;
            elevationColorControl1.ZInterval	= vsd.zColorInterval;
            elevationColorControl1.HueDegreesPerInterval = vsd.hueDegressPerInterval;
            elevationColorControl1.GradationMethod = vsd.elevColorGradationMethod;
            // The histogram and every elevation property are set before SyncControls, so the
            // control refreshes from the complete set of values.
            elevationColorControl1.Histogram	= GetElevationHistogram();
            elevationColorControl1.SyncControls();
        }//LoadSettings()
        #endregion //ViewSettings methods

        #region ViewSettings event handlers
        private void ViewSettings_Load(object sender, System.EventArgs e)
        {
            // The dialog edits a copy, so Cancel leaves the view untouched; only OK and Apply
            // write into the live object.
            ViewSettingsData vsd = GetActiveViewSettings();
            ViewSettingsData newVsd = new ViewSettingsData(vsd);
            // Source ID map loading and saving stay disabled when the owner's project ID is zero.
            if(((PointVue)Owner).projectID == 0)
            {
                ubLoadSourceIDMap.Enabled = false;
                ubSaveSourceIDColorMap.Enabled = false;
            }
            Text += " - " + GetActiveViewName();
            LoadSettings(newVsd);
        }

        private void bCancel_Click(object sender, System.EventArgs e)
        {
            // Nothing is written back; the copy loaded in ViewSettings_Load is simply dropped.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bOK_Click(object sender, System.EventArgs e)
        {
            // Writes the form into the live settings of the active view, if there is one; unlike
            // Apply, this handler does not call the owner's apply method itself.
            ViewSettingsData vsd = GetActiveViewSettings();
            if(vsd != null) SaveSettings(vsd);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Caps Value at MaxValue read as an int: with MaxValue 100 and Value 123.4, Value becomes
        /// 100, and values at or below the cap are left unchanged.
        /// </summary>
        private void FixUltraMaxValueDoubleProblem(Infragistics.Win.UltraWinEditors.UltraNumericEditor une)
        {
            int maxVal = (int)une.MaxValue;
            if((double)une.Value > maxVal) une.Value = maxVal;
        }
        //Set the layout on what ever grid called this event     
        private void InitializeColorMapLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e,
            bool bName)
        {
            // The Value column is the key that SaveColorMapUIToColorMap and EditRowsInGrid use to
            // find map entries, so its cells are disabled to keep them from being edited.
            UltraGridColumn col = e.Layout.Bands[0].Columns[Strings.GetString("Value")];
            col.Width = 32;
            col.CellActivation = Activation.Disabled;
            col = e.Layout.Bands[0].Columns[Strings.GetString("Color")];
            col.Width = 100;
            // Keeps the colour picker's drop-down button visible in every Color cell, not only the
            // active one.
            col.ButtonDisplayStyle = ButtonDisplayStyle.Always;
            col.MaskDisplayMode = MaskMode.IncludeBoth;
            col.MaskDataMode = MaskMode.IncludeLiterals;
            // Only the class grid has a Name column to make editable; the Priority column keeps
            // the grid's default settings.
            if(bName) //name only stored in class colormaps
            {
                col = e.Layout.Bands[0].Columns[Strings.GetString("Name")];
                col.Width = 150;
                col.CellActivation = Activation.AllowEdit;
            } //End of if(bName)
        }//End of InitColormapLayout()
        
        //Handler for the layout of the ugClass grid
        private void ugClass_InitializeLayout(object sender, 
            Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Class grid is the only caller that passes true, since only its table has a Name
            // column.
            InitializeColorMapLayout(sender, e, true /*Load Name Column*/);
        }
        
        //Set the row editor to a color picker whenever a row is initialized
        private void InitializeColorMapRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            // Each row's Color cell gets its own ColorPickerEditor typed for System.Drawing.Color,
            // so the cell edits and returns Color values.
            Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings settings = null;

            // Initialize a DefaultEditorOwnerSettings instance.
            settings = new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings();
            settings.DataType = typeof(System.Drawing.Color);
            Infragistics.Win.ColorPickerEditor vEditor;
            vEditor = new Infragistics.Win.ColorPickerEditor(
                new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(settings));
            e.Row.Cells[Strings.GetString("Color")].Editor = vEditor;
        }
        //Set the row editor to a color picker whenever a row is initialized
        private void ugClass_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            InitializeColorMapRow(sender, e);
        }

        private void ugReturn_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            InitializeColorMapLayout(sender, e, false /*No name column*/);
        }

        private void ugReturn_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            InitializeColorMapRow(sender, e);
        }

        //********** Colormap loading and saving ***************
        //Clone a datatable converting colors to strings
        //assumes that color cols have "Color" in name
        private DataTable CloneDataTableConvertingColorsToStrings(DataTable dtSrc)
        {
            // The copy keeps every column name and type except columns whose name contains
            // "Color", which become strings.
            DataTable ret = new DataTable();
            DataColumnCollection cols = ret.Columns;
            int count = dtSrc.Columns.Count;
            int colorCol = -1;
            //Make the columns in the new table.
            foreach(DataColumn dtc in dtSrc.Columns)
            {
                if(dtc.ColumnName.Contains("Color"))
                {
                    // If several column names contain "Color", only the last one's ordinal is
                    // kept, so only that column is converted.
                    colorCol = dtc.Ordinal;
                    cols.Add(dtc.ColumnName, typeof(string));
                }
                else cols.Add(dtc.ColumnName, dtc.DataType);
            }

            foreach(DataRow dr in dtSrc.Rows)
            {
                object[] rowA = new object[count];
                for(int i = 0; i < count; i++)
                {
                    if(i == colorCol)
                        rowA[i] = ((Color)dr[i]).ToString();
                    else rowA[i] = dr[i];
                }
                ret.Rows.Add(rowA);
            }
            return ret;
        }
        private void SaveClassMapTableToRepository(string strClassMap)
        {
        }
        #endregion //ViewSettings event handlers

        private void bSave_Click(object sender, System.EventArgs e)
        {
            // Saves the current form values to a .pvs file without touching the active view.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = Strings.GetString("pvs files (*.pvs)|*.pvs");
            sfd.FilterIndex = 1 ;
            sfd.RestoreDirectory = true ;
            if(sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileStream fs = File.Create(sfd.FileName);
                    BinaryFormatter bf = new BinaryFormatter();
                    // A copy of the active settings is overwritten with the form values, so
                    // anything the form doesn't show keeps the view's current value.
                    ViewSettingsData vsd = new ViewSettingsData(GetActiveViewSettings());
                    SaveSettings(vsd);
                    bf.Serialize(fs, vsd);
                    fs.Close();
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void bLoad_Click(object sender, System.EventArgs e)
        {
            // A loaded file fills only the form; the view changes only on OK or Apply.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Strings.GetString("pvs files (*.pvs)|*.pvs");
            if(DialogResult.OK == ofd.ShowDialog(this))
            {
                try
                {
                    FileStream fs = File.OpenRead(ofd.FileName);
                    BinaryFormatter bf = new BinaryFormatter();
                    // The custom binder is set before Deserialize so it controls how the stored
                    // types are resolved.
                    bf.Binder = new PointVueSettingsDeserializationBinder();
                    ViewSettingsData vsd = (ViewSettingsData)bf.Deserialize(fs);
                    fs.Close();
                    LoadSettings(vsd);
                }
                catch(Exception ex)
                {
                    // Any failure, whether opening, deserializing, casting or loading, is shown
                    // with the file name and the dialog stays open.
                    MessageBox.Show(Strings.GetString("Unable to load ") + ofd.FileName +
                        Strings.GetString(" due to exception: ") + ex.Message);
                }
            }
        }

        private void butDefault_Click(object sender, System.EventArgs e)
        {
            //create a new settings object and the use the LoadSettings Method
            //to push the values to the form
            ViewSettingsData vsd = new ViewSettingsData();
            vsd.classColorMap = vsd.CreateDefaultColorMap(((PointVue)Owner).classHisto, 256);
            vsd.OverrideClassColorMapWithTerraScanDefaults();
            vsd.returnColorMap = vsd.CreateDefaultColorMap(((PointVue)Owner).returnHisto, 0);
            vsd.sourceIDColorMap = vsd.CreateDefaultSourceIDColorMap(((PointVue)Owner).sourceIDHisto, 65536);
            vsd.center = ((PointVue)Owner).mbr.center;
            // The center is copied from the owner's bounding data before loading, though no
            // control on the form shows it.
            LoadSettings(vsd);
        }

        private void ubLoadClassmap_Click(object sender, System.EventArgs e)
        {
            // Works on a copy, so a successful repository load changes only the class grid until
            // OK or Apply.
            ViewSettingsData vsd = new ViewSettingsData(GetActiveViewSettings());
            // On success only the class grid is rebuilt; the other tabs keep their current values.
            if(vsd.CreateClassColorMapFromRepository("ClassMap"))
                InitializeColorMap(ugClass, vsd.classColorMap, true, true);
            else MessageBox.Show(this,
                         string.Format(Strings.GetString("ERR_LoadClassmapRep"), "ClassMap"));
        }

        private void ubSaveClassmap_Click(object sender, System.EventArgs e)
        {
            SaveClassMapTableToRepository("ClassMap");
        }

        private void ugSourceID_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            InitializeColorMapLayout(sender, e, false);
        }

        private void ugSourceID_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            InitializeColorMapRow(sender, e);
        }

        private void ubSaveSourceIDColorMap_Click(object sender, System.EventArgs e)
        {
        }

        private void ubLoadSourceIDMap_Click(object sender, System.EventArgs e)
        {
        }

        private void EditRowsInGrid(UltraGrid ug, EditRows editRowsDlg)
        {
            // Edits go into the grid's DataTable only; they reach the colour maps when
            // SaveSettings reads the grids on OK, Apply or Save.
            DataTable dt = (DataTable)ug.DataSource;
            foreach(UltraGridRow ugr in ug.Selected.Rows)
            {
                try
                {
                    // Finds the backing row by its Value key, which is unique because the rows
                    // came from Hashtable keys.
                    DataRow dr = dt.Select("Value = " + ugr.Cells["Value"].Value)[0];
                    if(editRowsDlg.bChangeColor == true)
                    {
                        if(editRowsDlg.ChangeColorMethod == EditRows.eChangeColorMethod.Solid)
                            dr["Color"] = editRowsDlg.NewColor;
                        else
                        {
                            // The non-solid method keeps hue and value and replaces only
                            // saturation; RGB bytes are scaled to 0 to 1 before conversion.
                            float h,s,v;
                            Color c = (Color)dr["Color"];
                            ColorUtil.RGBtoHSV(c.R/255.0f, c.G/255.0f, c.B/255.0f,
                               out h, out s, out v);
                            dr["Color"] = ColorUtil.HSVtoRGB(h, (float)editRowsDlg.NewSaturation, v);
                        }
                    }
                    if(editRowsDlg.bChangePriority == true)
                    {
                        // The other method sets priority equal to the row's Value, so the row with
                        // Value 7 gets priority 7.
                        if(editRowsDlg.ChangePriorityMethod == EditRows.eChangePriorityMethod.Fixed)
                            dr["Priority"] = editRowsDlg.NewPriority;
                        else
                            dr["Priority"] = (int)dr["Value"];
                    }
                }
                catch(Exception ex)
                {
                    // A failure on one row is reported and the loop goes on with the next selected
                    // row.
                    MessageBox.Show(this, ex.Message);
                }
            }//End of foreach()
        }

        /// <summary>
        /// Source ID rows are edited with int.MaxValue as the dialog's second argument; the class
        /// editor passes 255.
        /// </summary>
        private void ubEditRows_Click(object sender, System.EventArgs e)
        {
            EditRows erd = new EditRows(Strings.GetString("TXT_EditSourceIDRowsRBValueLabel"), int.MaxValue);
            erd.ShowDialog(this);
            // The grid is changed only when the edit dialog was closed with OK.
            if(DialogResult.OK == erd.DialogResult)
            {
                EditRowsInGrid(ugSourceID, erd);
            }
        }

        private void ugSourceID_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            // Edit Rows is enabled only while at least one source ID row is selected.
            ubEditRows.Enabled = ugSourceID.Selected.Rows.Count > 0;
        }

        /// <summary>
        /// The elevation control is resynced each time the Depth tab is shown.
        /// </summary>
        private void ultraTabControlViewSettings_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if("Depth" == e.Tab.Key)
                elevationColorControl1.SyncControls();
        }

        /// <summary>
        /// Like OK, but the dialog stays open and the owner is told to apply the new settings at
        /// once.
        /// </summary>
        private void buttApply_Click(object sender, EventArgs e)
        {
            ViewSettingsData vsd = GetActiveViewSettings();
            if (vsd != null) SaveSettings(vsd);
            ((PointVue)Owner).ApplyViewSettingsDialogResults();
        }

        private void ugClass_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Edit Class Rows is enabled only while at least one class row is selected.
            ubEditClassRows.Enabled = ugClass.Selected.Rows.Count > 0;
        }

        private void ubEditClassRows_Click(object sender, EventArgs e)
        {
            // 255 is the same limit that ugClass_BeforeCellUpdate enforces on typed priorities.
            EditRows erd = new EditRows(Strings.GetString("TXT_EditClassRowsRBValueLabel"),255);
            erd.ShowDialog(this);
            if(DialogResult.OK == erd.DialogResult)
            {
                EditRowsInGrid(ugClass, erd);
            }
        }

        private void ugClass_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Typed class priorities above 255 are rejected and the cell keeps its previous value.
            if("Priority" == e.Cell.Column.Key && (int)e.NewValue > 255)
            {
                MessageBox.Show(this, Strings.GetString("TXT_MaxPriority255"));
                e.Cancel = true;
            }
        }
    }//End of class
}//End of namespace
