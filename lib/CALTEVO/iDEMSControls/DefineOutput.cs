/*
 * A WinForms user control where the user picks lidar classes, a return type with extra return
 * numbers, source IDs and point-type include/exclude flags, and gets them back as an
 * iDEMSLib.LASPointFilter. Class and source choices live in m_classes and m_sources, which are
 * mirrored into the udsClasses and udsSources rows. UpdateClasses and UpdateSources copy between
 * the two, and the Selected* and PointFilter getters pull from the grids first so unsaved edits
 * count. Settings go to repository parameters through IGCCredentials under a caller prefix plus
 * the SN_ suffixes. SyncControls re-derives which controls are enabled whenever a driving control
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuaneRex;
using CALTEVO.Repository.API;
using Infragistics.Win.Misc;

namespace CALTEVO.iDEMSControls {
	/// <summary>
	/// Summary description for DefineOutput.
	/// </summary>
	public class DefineOutput : System.Windows.Forms.UserControl {
		#region Private fields
		/// <summary>
		/// Parameter-name suffixes, each appended to the caller's parNamePrefix, so that several
		/// instances of this control can keep separate settings under one appName.
		/// </summary>
		const string SN_UseAllClasses = "UseAllClasses";
		const string SN_ClassInfo = "ClassInfo";
		const string SN_ReturnNumbers = "ReturnNumbers";
		const string SN_ReturnType = "ReturnType";
		const string SN_UseAllSources = "UseAllSources";
		const string SN_Sources = "Sources";

		public System.Windows.Forms.GroupBox gbClasses;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceAllClasses;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugClasses;
		public System.Windows.Forms.GroupBox gbReturns;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor uceReturns;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturn1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturn2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturn3;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturn4;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturn5;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbReturnL;
		public System.Windows.Forms.GroupBox gbSources;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucbAllSources;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugSources;
		/// <summary>
		/// Cached copies of UI state; their getters rebuild these from the controls on each read,
		/// so the fields are only current right after a get or set.
		/// </summary>
		private iDEMSLib.ReturnType	m_returnType;
		private iDEMSLib.ReturnNums		m_returnNums;
		private iDEMSLib.PointTypes		m_pointTypes;
		private bool							m_bAllSources				= true;
		private bool							m_bAllClasses				= true;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsClasses;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsSources;
		/// <summary>
		/// Entries correspond by index to the rows of udsSources (m_classes likewise to
		/// udsClasses), and UpdateSources/UpdateClasses depend on that order matching.
		/// </summary>
		private DefineOutputSourceCollection m_sources						= new DefineOutputSourceCollection();
		private DefineOutputClassCollection m_classes						= new DefineOutputClassCollection();
		/// <summary>
		/// Row and cell under the mouse at the last press or release on each grid, read by the
		/// BeforeSelectChange handlers to decide whether to cancel a selection change.
		/// </summary>
		private Clicked m_classClicked										= new Clicked();
		private Clicked m_sourceClicked										= new Clicked();
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Public interface
		public System.Windows.Forms.GroupBox gbPointTypes;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceSynthetic;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceKeypoint;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceWithheld;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet uosSynthetic;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet uosKeypoint;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet uosWithheld;

		public DefineOutput() {
			InitializeComponent();
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>
		/// Returns ANY when the combo has no selection, otherwise the selected item's DataValue
		/// (0..6 as set in InitializeComponent). The setter selects the first item whose value
		/// matches; if none matches, the combo keeps its current item.
		/// </summary>
		public iDEMSLib.ReturnType ReturnType {
			get {
				if (uceReturns.SelectedItem == null) {
					return iDEMSLib.ReturnType.ANY;
				}
				m_returnType = (iDEMSLib.ReturnType)uceReturns.SelectedItem.DataValue;
				return m_returnType;
			}
			set { 
				m_returnType = value;
				foreach (Infragistics.Win.ValueListItem itm in uceReturns.Items) {
					if (m_returnType == (iDEMSLib.ReturnType)itm.DataValue) {
						uceReturns.SelectedItem = itm;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Each point type uses two bits: the plain flag drives its checkbox and the CHECKBIT
		/// drives its option set (index 0 Include, 1 Exclude). Example: SYNTHETIC set with
		/// SYNTHETIC_CHECKBIT clear checks the Synthetic box and selects Exclude.
		/// </summary>
		public iDEMSLib.PointTypes PointTypeFilter {
			get {
				UpdatePointTypesFromUI();
				return m_pointTypes;
			}
			set {
				m_pointTypes = value;
				uceSynthetic.Checked = (iDEMSLib.PointTypes.SYNTHETIC == (m_pointTypes & iDEMSLib.PointTypes.SYNTHETIC));
				uceKeypoint.Checked = (iDEMSLib.PointTypes.KEYPOINT == (m_pointTypes & iDEMSLib.PointTypes.KEYPOINT));
				uceWithheld.Checked = (iDEMSLib.PointTypes.WITHHELD == (m_pointTypes & iDEMSLib.PointTypes.WITHHELD));
				uosSynthetic.CheckedIndex = (iDEMSLib.PointTypes.SYNTHETIC_CHECKBIT == (m_pointTypes & iDEMSLib.PointTypes.SYNTHETIC_CHECKBIT)) ? 0 : 1;
				uosKeypoint.CheckedIndex = (iDEMSLib.PointTypes.KEYPOINT_CHECKBIT == (m_pointTypes & iDEMSLib.PointTypes.KEYPOINT_CHECKBIT)) ? 0 : 1;
				uosWithheld.CheckedIndex = (iDEMSLib.PointTypes.WITHHELD_CHECKBIT == (m_pointTypes & iDEMSLib.PointTypes.WITHHELD_CHECKBIT)) ? 0 : 1;
			}
		}

		/// <summary>
		/// Each of the six return checkboxes maps to one ReturnNums flag; the getter rebuilds the
		/// flags from the boxes, including boxes that SyncControls has disabled.
		/// </summary>
		public iDEMSLib.ReturnNums ReturnNumbers {
			get {
				UpdateReturnNumsFromUI();
				return m_returnNums;
			}
			set {
				m_returnNums = value;
				ucbReturn1.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.ONE));
				ucbReturn2.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.TWO));
				ucbReturn3.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.THREE));
				ucbReturn4.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.FOUR));
				ucbReturn5.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.FIVE));
				ucbReturnL.Checked = (0 != (m_returnNums & iDEMSLib.ReturnNums.LAST));
			}
		}
		/// <summary>
		/// The getter reads the checkbox, so the field only caches the last value read or written.
		/// </summary>
		public bool IncludeAllClasses {
			get {
				m_bAllClasses = uceAllClasses.Checked;
				return m_bAllClasses;
			}
			set { 
				m_bAllClasses = value;
				uceAllClasses.Checked = m_bAllClasses;
			}
		}
		public bool IncludeAllSources {
			get {
				m_bAllSources = ucbAllSources.Checked;
				return m_bAllSources;
			}
			set {
				m_bAllSources = value;
				ucbAllSources.Checked = m_bAllSources;
			}
		}

		public DefineOutputSourceCollection Sources {
			get { return m_sources; }
		}

		/// <summary>
		/// UpdateSources(true) first copies the grid's Include values into m_sources; the returned
		/// collection is new but holds the same DefineOutputSource objects.
		/// </summary>
		public DefineOutputSourceCollection SelectedSources {
			get {
				UpdateSources(true);
				DefineOutputSourceCollection dosCol = new DefineOutputSourceCollection();
				foreach (DefineOutputSource dos in m_sources) {
					if (dos.Selected) {
						dosCol.Add(dos);
					}
				}
				return dosCol;
			}
		}

		public DefineOutputClassCollection Classes {
			get { return m_classes; }
		}

		public DefineOutputClassCollection SelectedClasses {
			get {
				UpdateClasses(true);
				DefineOutputClassCollection docCol = new DefineOutputClassCollection();
				foreach (DefineOutputClass doc in m_classes) {
					if (doc.Selected) {
						docCol.Add(doc);
					}
				}
				return docCol;
			}
		}
		/// <summary>
		/// The class mask is 0xffffffff for all classes, otherwise one bit per selected class
		/// number; for example, classes 2 and 6 give 0x44. For sources, "all" becomes a single -1
		/// element, otherwise the selected ids, which may be an empty array.
		/// </summary>
		public iDEMSLib.LASPointFilter PointFilter {
			get {
				uint	UIntClasses = 0;
				if (IncludeAllClasses) {
					UIntClasses = 0xffffffff;
				}
				else {
					DefineOutputClassCollection dosClasses = SelectedClasses;
					foreach (DefineOutputClass doc in dosClasses) {
						UIntClasses |= (uint)(1 << doc.ClassNum);
					}
				}
				int[] sourceIds;
				if (IncludeAllSources) {
					sourceIds = new int[1];
					sourceIds[0] = -1;
				}
				else {
					DefineOutputSourceCollection dosSources = SelectedSources;
					sourceIds = new int[dosSources.Count];
					int i = 0;
					foreach (DefineOutputSource dos in dosSources) {
						sourceIds[i++] = dos.SourceNum; 
					}
				}
				iDEMSLib.LASPointFilter pointFilter = new iDEMSLib.LASPointFilter(new iDEMSLib.ClassFilter(UIntClasses, this.PointTypeFilter),
																new iDEMSLib.ReturnFilter(this.ReturnType, this.ReturnNumbers),
																new iDEMSLib.SourceFilter(sourceIds));
				return pointFilter;
			}
		}

		/// <summary>
		/// Class, return and "all" settings are stored with a null project, while the selected
		/// source IDs are stored against iProject. ClassInfo comes from PointFilter, so it carries
		/// both the class mask and the point-type flags read from the UI.
		/// </summary>
		public void SaveSettingsToRepository(string appName, string parNamePrefix, IGCProject iProject, IGCCredentials iCred) {
			iCred.SetParameterValue(appName, null, parNamePrefix + SN_UseAllClasses, this.IncludeAllClasses);
			iCred.SetParameterValue(appName, null, parNamePrefix + SN_ClassInfo, this.PointFilter.classFilter.ClassInfo.ToByteArray());
			iCred.SetParameterValue(appName, null, parNamePrefix + SN_UseAllSources, this.IncludeAllSources);
			// Create an int[] of selected sources
			DefineOutputSourceCollection sc = this.SelectedSources;
			int[] sFunID = new int[sc.Count];
			int i = 0;
			foreach(DefineOutputSource so in sc) {
				sFunID[i++] = (so as DefineOutputSource).SourceNum;
			}
			// The selected sources are saved even when IncludeAllSources is true, so turning the
			// flag off later restores the last explicit choice.
			iCred.SetParameterValue(appName, iProject, parNamePrefix + SN_Sources, sFunID);
			iCred.SetParameterValue(appName, null, parNamePrefix + SN_ReturnNumbers, (int)this.ReturnNumbers);
			iCred.SetParameterValue(appName, null, parNamePrefix + SN_ReturnType, (int)this.ReturnType);
			iCred.WriteParameters();
		}


		/// <summary>
		/// Order matters: IncludeAllSources must be set before PopulateSources, which reads
		/// m_bAllSources as updated by that setter. Defaults when nothing is stored are all
		/// classes, all sources, a ClassInfo with NONE point types and all 32 class bits, sources
		/// {-1}, and 0 for return numbers and type.
		/// </summary>
		public void LoadSettingsFromRepository(string appName, string parNamePrefix, IGCProject iProject, IGCCredentials iCred, IGCUtility iUtil) {
			IncludeAllClasses = (bool)iCred.GetParameterValue(appName, null, parNamePrefix + SN_UseAllClasses, true);
			IncludeAllSources = (bool)iCred.GetParameterValue(appName, null, parNamePrefix + SN_UseAllSources, true);
			iDEMSLib.ClassInfo classInfo = iDEMSLib.ClassInfo.FromByteArray((byte[])iCred.GetParameterValue(appName, null, parNamePrefix + SN_ClassInfo, 
				new iDEMSLib.ClassInfo(iDEMSLib.PointTypes.NONE, 0xffffffff).ToByteArray()));
			this.PopulateClasses(classInfo, iUtil); 
			int[] sourceIDs = (int[])iCred.GetParameterValue(appName, iProject, parNamePrefix + SN_Sources, new int[] {-1});
			this.PopulateSources(iProject.ID, this.m_bAllSources, sourceIDs);
			this.ReturnNumbers = (iDEMSLib.ReturnNums)iCred.GetParameterValue(appName, null, parNamePrefix + SN_ReturnNumbers, 0);
			this.ReturnType = (iDEMSLib.ReturnType)iCred.GetParameterValue(appName, null, parNamePrefix + SN_ReturnType, 0);
			// Point types are applied after the grids are filled; SyncControls then reapplies the
			// enable rules and may reset option sets of unchecked types to Include.
			this.PointTypeFilter = classInfo.PointTypeFilter;
			SyncControls();
		}


		/// <summary>
		/// With bFromUI true, the Include column (column 0) is copied into m_classes by row
		/// position, which assumes the rows were built by the else branch from the same collection.
		/// With false, the rows are rebuilt as Include, Class number and Name.
		/// </summary>
		public void UpdateClasses(bool bFromUI) {
			if (bFromUI) {
				int i = 0;
				foreach (Infragistics.Win.UltraWinDataSource.UltraDataRow udr in udsClasses.Rows) {
					m_classes[i++].Selected = (bool)udr[0];
				}
			}
			else {
				udsClasses.Rows.Clear();
				foreach (DefineOutputClass doc in m_classes) {
					Infragistics.Win.UltraWinDataSource.UltraDataRow udr = udsClasses.Rows.Add();
					udr[0] = doc.Selected;
					udr[1] = doc.ClassNum;
					udr[2] = doc.ClassName;
				}
			}
		}
		
		/// <summary>
		/// The class map comes from two repository blobs, an XML document and its schema. If either
		/// is empty, the method returns before clearing, so the existing list and grid stay as they
		/// were.
		/// </summary>
		public void PopulateClasses(iDEMSLib.ClassInfo classInfo, IGCUtility iGCUtil) {
			// Retrieve class map from repository
			byte[] byteArray1 = (byte[])iGCUtil.GetParameterValue("ClassMap", "ClassMap.xml", new byte[] {});
			byte[] schemaBytes = (byte[])iGCUtil.GetParameterValue("ClassMap", "ClassMap.xsd", new byte[] {});

			if (byteArray1.Length == 0 || schemaBytes.Length == 0)
				return;

			// Convert to text document representation
			m_classes.Clear();
			System.IO.MemoryStream classStream = new System.IO.MemoryStream(byteArray1);
			System.IO.MemoryStream schemaStream = new System.IO.MemoryStream(schemaBytes);

			// Create data set
			System.Data.DataSet newDataSet = new System.Data.DataSet();
			// The schema is read first so that ReadXml types the "Value" column as int, which the
			// cast below needs.
			newDataSet.ReadXmlSchema(schemaStream);
			newDataSet.ReadXml(classStream);

			System.Data.DataTable	dt = newDataSet.Tables[0];
			bool					bChecked;
			int						lidarClass;
			// Read the class reference names
			foreach (System.Data.DataRow dr in dt.Rows) {
				lidarClass = (int)dr["Value"];
				// Classes 32 and above are skipped because the class mask is a 32-bit value. Each
				// kept class is checked when its bit is set in ClassBits; for example, ClassBits
				// 0x44 checks classes 2 and 6.
				if (lidarClass < 32) {
					bChecked = (0 != (classInfo.ClassBits & (1 << lidarClass)));
					m_classes.Add(new DefineOutputClass(lidarClass, (string)dr["Name"], bChecked));
				}
			}
			UpdateClasses(false);
			return;
		}

		/// <summary>
		/// Lists every source key in the project's SourceIDMap in ascending order. When
		/// bUseAllSources is true or sourceIDs is null, every source is checked; otherwise only
		/// keys found in sourceIDs are checked.
		/// </summary>
		public void PopulateSources(int projectID, bool bUseAllSources, int[] sourceIDs) {
			iDEMSLib.SourceIDMap sidMap = new iDEMSLib.SourceIDMap(projectID);
			sidMap.UpdateFromSources(false);
			System.Collections.ArrayList sortedKeys = new System.Collections.ArrayList(sidMap.htMap.Keys);
			sortedKeys.Sort();
			
			System.Collections.Hashtable idTable = null;
			// Put selected ids into a hashtable
			if (sourceIDs != null && !bUseAllSources) {
				idTable = new System.Collections.Hashtable();
				// Hashtable.Add throws on a repeated key, so sourceIDs must not contain duplicates
				// when it is used.
				foreach (int id in sourceIDs) {
					idTable.Add(id, null);
				}
			}
			bool bChecked;
			m_sources.Clear();
			foreach (int funID in sortedKeys) {
				if (idTable != null) {
					bChecked = idTable.ContainsKey(funID);
				}
				else {
					bChecked = true;
				}
				m_sources.Add(new DefineOutputSource(funID, bChecked));
			}
			// The map is disposed only after its keys were copied into sortedKeys and are no
			// longer needed from it.
			sidMap.Dispose();
			UpdateSources(false);
			return;
		}

		/// <summary>
		/// Same two-way copy as UpdateClasses: column 0 is Include and column 1 is Source ID,
		/// matched to m_sources by row position.
		/// </summary>
		public void UpdateSources(bool bFromUI) {
			if (bFromUI) {
				int i = 0;
				foreach (Infragistics.Win.UltraWinDataSource.UltraDataRow udr in udsSources.Rows) {
					m_sources[i++].Selected = (bool)udr[0];
				}
			}
			else {
				udsSources.Rows.Clear();
				foreach (DefineOutputSource dos in m_sources) {
					Infragistics.Win.UltraWinDataSource.UltraDataRow udr = udsSources.Rows.Add();
					udr[0] = dos.Selected;
					udr[1] = dos.SourceNum;
				}
			}
		}

		public void UpdateReturnInfo(bool bFromUI) {
		}
		#endregion


		#region Private methods

		/// <summary>
		/// Starting from NONE ensures that an unchecked box clears its bit rather than leaving an
		/// earlier value behind.
		/// </summary>
		private void UpdateReturnNumsFromUI() {
			m_returnNums = iDEMSLib.ReturnNums.NONE;
			if (ucbReturn1.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.ONE;
			}
			if (ucbReturn2.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.TWO;
			}
			if (ucbReturn3.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.THREE;
			}
			if (ucbReturn4.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.FOUR;
			}
			if (ucbReturn5.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.FIVE;
			}
			if (ucbReturnL.Checked) {
				m_returnNums |= iDEMSLib.ReturnNums.LAST;
			}
		}

		/// <summary>
		/// Option-set index 0 is Include, so it sets the CHECKBIT; index 1 (Exclude) leaves that
		/// bit clear.
		/// </summary>
		private void UpdatePointTypesFromUI() {
			m_pointTypes = iDEMSLib.PointTypes.NONE;
			if (uceSynthetic.Checked) {
				m_pointTypes |= iDEMSLib.PointTypes.SYNTHETIC;
			}
			if (uceKeypoint.Checked) {
				m_pointTypes |= iDEMSLib.PointTypes.KEYPOINT;
			}
			if (uceWithheld.Checked) {
				m_pointTypes |= iDEMSLib.PointTypes.WITHHELD;
			}
			if (0 == uosSynthetic.CheckedIndex) {
				m_pointTypes |= iDEMSLib.PointTypes.SYNTHETIC_CHECKBIT;
			}
			if (0 == uosKeypoint.CheckedIndex) {
				m_pointTypes |= iDEMSLib.PointTypes.KEYPOINT_CHECKBIT;
			}
			if (0 == uosWithheld.CheckedIndex) {
				m_pointTypes |= iDEMSLib.PointTypes.WITHHELD_CHECKBIT;
			}
			return;
		}

		private void DefineOutput_Load(object sender, System.EventArgs e) {
			// Selecting item 0 ("All", DataValue 0) gives ReturnType a concrete value before the
			// enable rules run.
			uceReturns.SelectedIndex = 0;
			SyncControls();
		}

		/// <summary>
		/// Records what the press landed on, so that ugClasses_BeforeSelectChange can tell whether
		/// an Include cell of a selected row was pressed. A press over the scrollbar leaves the
		/// previous values.
		/// </summary>
		private void ugClasses_MouseDown(object sender, MouseEventArgs e) {
			if (Ultra.CursorIsOverGridScrollbar(ugClasses, e.X, e.Y)) {
				return;
			}

			m_classClicked.Row = Ultra.GetGridRowFromPosition(ugClasses, e.X, e.Y);
			m_classClicked.Cell = Ultra.GetGridCellFromPosition(ugClasses, e.X, e.Y);
		}

		/// <summary>
		/// Clears the selection recursively through child bands; a null collection is ignored.
		/// </summary>
		private void UnselectAllRows(Infragistics.Win.UltraWinGrid.RowsCollection uRows) {
			if (uRows == null) {
				return;
			}
			foreach (Infragistics.Win.UltraWinGrid.UltraGridRow uRow in uRows) {
				uRow.Selected = false;
				if (uRow.ChildBands != null) {
					foreach (Infragistics.Win.UltraWinGrid.UltraGridChildBand ugc in uRow.ChildBands) {
						if (ugc.Rows.Count > 0) {
							UnselectAllRows(ugc.Rows);
						}
					}
				}
			}
		}

		/// <summary>
		/// The grids are disabled while their "include all" box is checked. The return-number boxes
		/// follow the return type: ANY disables all of them, FIRST disables 1, LAST and
		/// LAST_OF_MANY disable L, and the remaining types enable all six.
		/// </summary>
		private void SyncControls() {
			ugClasses.Enabled = !uceAllClasses.Checked;
			ugSources.Enabled = !ucbAllSources.Checked;
			if (ugClasses.Enabled) {
				ugClasses.Refresh();
			}
			if (ugSources.Enabled) {
				ugSources.Refresh();
			}
			iDEMSLib.ReturnType retType = (uceReturns.SelectedItem != null ? (iDEMSLib.ReturnType)uceReturns.SelectedItem.DataValue : iDEMSLib.ReturnType.ANY);
			switch (retType) {
				case iDEMSLib.ReturnType.ANY:
					ucbReturn1.Enabled = ucbReturn2.Enabled = ucbReturn3.Enabled = ucbReturn4.Enabled = ucbReturn5.Enabled = ucbReturnL.Enabled = false;
					break;
				case iDEMSLib.ReturnType.FIRST:
					ucbReturn2.Enabled = ucbReturn3.Enabled = ucbReturn4.Enabled = ucbReturn5.Enabled = ucbReturnL.Enabled = true;
					ucbReturn1.Enabled = false;
					break;
				case iDEMSLib.ReturnType.LAST:
				case iDEMSLib.ReturnType.LAST_OF_MANY:
					ucbReturn1.Enabled = ucbReturn2.Enabled = ucbReturn3.Enabled = ucbReturn4.Enabled = ucbReturn5.Enabled = true;
					ucbReturnL.Enabled = false;
					break;
				case iDEMSLib.ReturnType.SINGLE:
				case iDEMSLib.ReturnType.FIRST_OF_MANY:
				case iDEMSLib.ReturnType.CHECKED_ONLY:
					ucbReturn1.Enabled = ucbReturn2.Enabled = ucbReturn3.Enabled = ucbReturn4.Enabled = ucbReturn5.Enabled = ucbReturnL.Enabled = true;
					break;
			}
			// Point types
			if (!this.uceSynthetic.Checked) {
				this.uosSynthetic.CheckedIndex = 0;
			}
			if (!this.uceKeypoint.Checked) {
				this.uosKeypoint.CheckedIndex = 0;
			}
			if (!this.uceWithheld.Checked) {
				this.uosWithheld.CheckedIndex = 0;
			}
			this.uosSynthetic.Enabled = this.uceSynthetic.Checked;
			this.uosKeypoint.Enabled = this.uceKeypoint.Checked;
			this.uosWithheld.Enabled = this.uceWithheld.Checked;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Root", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Include");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Class");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Include");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Class");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Root", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Include");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Source ID");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Include");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Source ID");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem21 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem22 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem23 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem24 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem25 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem26 = new Infragistics.Win.ValueListItem();
			this.gbClasses = new System.Windows.Forms.GroupBox();
			this.ugClasses = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.udsClasses = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this.uceAllClasses = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.gbReturns = new System.Windows.Forms.GroupBox();
			this.ucbReturn1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceReturns = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ucbReturn2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ucbReturn3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ucbReturn4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ucbReturn5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ucbReturnL = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.gbSources = new System.Windows.Forms.GroupBox();
			this.ugSources = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.udsSources = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this.ucbAllSources = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.gbPointTypes = new System.Windows.Forms.GroupBox();
			this.uosSynthetic = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.uceWithheld = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceKeypoint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceSynthetic = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uosKeypoint = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.uosWithheld = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.gbClasses.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugClasses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udsClasses)).BeginInit();
			this.gbReturns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uceReturns)).BeginInit();
			this.gbSources.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugSources)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udsSources)).BeginInit();
			this.gbPointTypes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uosSynthetic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uosKeypoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uosWithheld)).BeginInit();
			this.SuspendLayout();
			// 
			// gbClasses
			// 
			this.gbClasses.Controls.Add(this.ugClasses);
			this.gbClasses.Controls.Add(this.uceAllClasses);
			this.gbClasses.Location = new System.Drawing.Point(8, 8);
			this.gbClasses.Name = "gbClasses";
			this.gbClasses.Size = new System.Drawing.Size(312, 200);
			this.gbClasses.TabIndex = 0;
			this.gbClasses.TabStop = false;
			this.gbClasses.Text = "Select Lidar Classes to Include";
			// 
			// ugClasses
			// 
			this.ugClasses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ugClasses.DataSource = this.udsClasses;
			this.ugClasses.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn2.Width = 75;
			ultraGridColumn3.Header.VisiblePosition = 1;
			ultraGridColumn3.Width = 81;
			ultraGridColumn4.Header.VisiblePosition = 2;
			ultraGridColumn4.Width = 138;
			ultraGridBand1.Columns.AddRange(new object[] {
																											 ultraGridColumn2,
																											 ultraGridColumn3,
																											 ultraGridColumn4});
			ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ugClasses.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ugClasses.DisplayLayout.MaxRowScrollRegions = 1;
			this.ugClasses.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ugClasses.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.ugClasses.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ugClasses.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugClasses.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ugClasses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ugClasses.Location = new System.Drawing.Point(8, 40);
			this.ugClasses.Name = "ugClasses";
			this.ugClasses.Size = new System.Drawing.Size(296, 152);
			this.ugClasses.TabIndex = 1;
			this.ugClasses.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.ugClasses_BeforeSelectChange);
			this.ugClasses.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ugClasses_MouseDown);
			this.ugClasses.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ugClasses_MouseUp);
			// 
			// udsClasses
			// 
			ultraDataColumn1.DataType = typeof(bool);
			ultraDataColumn1.DefaultValue = true;
			ultraDataColumn2.DataType = typeof(int);
			ultraDataColumn2.DefaultValue = 0;
			ultraDataColumn3.DefaultValue = "";
			this.udsClasses.Band.Columns.AddRange(new object[] {
																													 ultraDataColumn1,
																													 ultraDataColumn2,
																													 ultraDataColumn3});
			this.udsClasses.Band.Key = "Root";
			// 
			// uceAllClasses
			// 
			this.uceAllClasses.Checked = true;
			this.uceAllClasses.CheckState = System.Windows.Forms.CheckState.Checked;
			this.uceAllClasses.Location = new System.Drawing.Point(8, 16);
			this.uceAllClasses.Name = "uceAllClasses";
			this.uceAllClasses.Size = new System.Drawing.Size(120, 20);
			this.uceAllClasses.TabIndex = 0;
			this.uceAllClasses.Text = "Include All Classes";
			this.uceAllClasses.CheckedChanged += new System.EventHandler(this.uceAllClasses_CheckedChanged);
			// 
			// gbReturns
			// 
			this.gbReturns.Controls.Add(this.ucbReturn1);
			this.gbReturns.Controls.Add(this.uceReturns);
			this.gbReturns.Controls.Add(this.ucbReturn2);
			this.gbReturns.Controls.Add(this.ucbReturn3);
			this.gbReturns.Controls.Add(this.ucbReturn4);
			this.gbReturns.Controls.Add(this.ucbReturn5);
			this.gbReturns.Controls.Add(this.ucbReturnL);
			this.gbReturns.Controls.Add(this.ultraLabel1);
			this.gbReturns.Location = new System.Drawing.Point(8, 216);
			this.gbReturns.Name = "gbReturns";
			this.gbReturns.Size = new System.Drawing.Size(312, 56);
			this.gbReturns.TabIndex = 1;
			this.gbReturns.TabStop = false;
			this.gbReturns.Text = "Select Lidar Returns to Include";
			// 
			// ucbReturn1
			// 
			this.ucbReturn1.Location = new System.Drawing.Point(184, 31);
			this.ucbReturn1.Name = "ucbReturn1";
			this.ucbReturn1.Size = new System.Drawing.Size(16, 20);
			this.ucbReturn1.TabIndex = 2;
			// 
			// uceReturns
			// 
			this.uceReturns.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			valueListItem1.DataValue = 0;
			valueListItem1.DisplayText = "All";
			valueListItem2.DataValue = 1;
			valueListItem2.DisplayText = "First";
			valueListItem3.DataValue = 2;
			valueListItem3.DisplayText = "Last";
			valueListItem4.DataValue = 3;
			valueListItem4.DisplayText = "Single";
			valueListItem5.DataValue = 4;
			valueListItem5.DisplayText = "First of Many";
			valueListItem6.DataValue = 5;
			valueListItem6.DisplayText = "Last of Many";
			valueListItem7.DataValue = 6;
			valueListItem7.DisplayText = "Checked Only";
			this.uceReturns.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																																						valueListItem1,
																																						valueListItem2,
																																						valueListItem3,
																																						valueListItem4,
																																						valueListItem5,
																																						valueListItem6,
																																						valueListItem7});
			this.uceReturns.Location = new System.Drawing.Point(8, 16);
			this.uceReturns.Name = "uceReturns";
			this.uceReturns.Size = new System.Drawing.Size(96, 21);
			this.uceReturns.TabIndex = 0;
			this.uceReturns.ValueChanged += new System.EventHandler(this.uceReturns_ValueChanged);
			// 
			// ucbReturn2
			// 
			this.ucbReturn2.Location = new System.Drawing.Point(200, 31);
			this.ucbReturn2.Name = "ucbReturn2";
			this.ucbReturn2.Size = new System.Drawing.Size(16, 20);
			this.ucbReturn2.TabIndex = 2;
			// 
			// ucbReturn3
			// 
			this.ucbReturn3.Location = new System.Drawing.Point(216, 31);
			this.ucbReturn3.Name = "ucbReturn3";
			this.ucbReturn3.Size = new System.Drawing.Size(16, 20);
			this.ucbReturn3.TabIndex = 2;
			// 
			// ucbReturn4
			// 
			this.ucbReturn4.Location = new System.Drawing.Point(232, 31);
			this.ucbReturn4.Name = "ucbReturn4";
			this.ucbReturn4.Size = new System.Drawing.Size(16, 20);
			this.ucbReturn4.TabIndex = 2;
			// 
			// ucbReturn5
			// 
			this.ucbReturn5.Location = new System.Drawing.Point(248, 31);
			this.ucbReturn5.Name = "ucbReturn5";
			this.ucbReturn5.Size = new System.Drawing.Size(16, 20);
			this.ucbReturn5.TabIndex = 2;
			// 
			// ucbReturnL
			// 
			this.ucbReturnL.Location = new System.Drawing.Point(264, 31);
			this.ucbReturnL.Name = "ucbReturnL";
			this.ucbReturnL.Size = new System.Drawing.Size(16, 20);
			this.ucbReturnL.TabIndex = 2;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(112, 19);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(168, 23);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Also Include:    1   2   3    4   5   L";
			// 
			// gbSources
			// 
			this.gbSources.Controls.Add(this.ugSources);
			this.gbSources.Controls.Add(this.ucbAllSources);
			this.gbSources.Location = new System.Drawing.Point(328, 8);
			this.gbSources.Name = "gbSources";
			this.gbSources.Size = new System.Drawing.Size(312, 176);
			this.gbSources.TabIndex = 2;
			this.gbSources.TabStop = false;
			this.gbSources.Text = "Select Sources to Include";
			// 
			// ugSources
			// 
			this.ugSources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ugSources.DataSource = this.udsSources;
			this.ugSources.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Width = 132;
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn1.Width = 162;
			ultraGridBand2.Columns.AddRange(new object[] {
																											 ultraGridColumn5,
																											 ultraGridColumn1});
			this.ugSources.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.ugSources.DisplayLayout.MaxRowScrollRegions = 1;
			this.ugSources.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ugSources.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.ugSources.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ugSources.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugSources.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ugSources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ugSources.Location = new System.Drawing.Point(8, 40);
			this.ugSources.Name = "ugSources";
			this.ugSources.Size = new System.Drawing.Size(296, 128);
			this.ugSources.TabIndex = 1;
			this.ugSources.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.ugSources_BeforeSelectChange);
			this.ugSources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ugSources_MouseDown);
			this.ugSources.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ugSources_MouseUp);
			// 
			// udsSources
			// 
			ultraDataColumn4.DataType = typeof(bool);
			ultraDataColumn4.DefaultValue = true;
			ultraDataColumn5.DataType = typeof(int);
			ultraDataColumn5.DefaultValue = 0;
			this.udsSources.Band.Columns.AddRange(new object[] {
																													 ultraDataColumn4,
																													 ultraDataColumn5});
			this.udsSources.Band.Key = "Root";
			// 
			// ucbAllSources
			// 
			this.ucbAllSources.Checked = true;
			this.ucbAllSources.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ucbAllSources.Location = new System.Drawing.Point(8, 16);
			this.ucbAllSources.Name = "ucbAllSources";
			this.ucbAllSources.Size = new System.Drawing.Size(120, 20);
			this.ucbAllSources.TabIndex = 0;
			this.ucbAllSources.Text = "Include All Sources";
			this.ucbAllSources.CheckedChanged += new System.EventHandler(this.ucbAllSources_CheckedChanged);
			// 
			// gbPointTypes
			// 
			this.gbPointTypes.Controls.Add(this.uosSynthetic);
			this.gbPointTypes.Controls.Add(this.uceWithheld);
			this.gbPointTypes.Controls.Add(this.uceKeypoint);
			this.gbPointTypes.Controls.Add(this.uceSynthetic);
			this.gbPointTypes.Controls.Add(this.uosKeypoint);
			this.gbPointTypes.Controls.Add(this.uosWithheld);
			this.gbPointTypes.Location = new System.Drawing.Point(328, 192);
			this.gbPointTypes.Name = "gbPointTypes";
			this.gbPointTypes.Size = new System.Drawing.Size(312, 80);
			this.gbPointTypes.TabIndex = 3;
			this.gbPointTypes.TabStop = false;
			this.gbPointTypes.Text = "Filter by Point Type";
			// 
			// uosSynthetic
			// 
			appearance7.BackColorDisabled = System.Drawing.Color.Transparent;
			this.uosSynthetic.Appearance = appearance7;
			this.uosSynthetic.BackColor = System.Drawing.Color.Transparent;
			this.uosSynthetic.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.uosSynthetic.CheckedIndex = 0;
			this.uosSynthetic.Enabled = false;
			valueListItem21.DataValue = true;
			valueListItem21.DisplayText = "Include";
			valueListItem22.DataValue = false;
			valueListItem22.DisplayText = "Exclude";
			this.uosSynthetic.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																																							valueListItem21,
																																							valueListItem22});
			this.uosSynthetic.ItemSpacingVertical = 1;
			this.uosSynthetic.Location = new System.Drawing.Point(16, 40);
			this.uosSynthetic.Name = "uosSynthetic";
			this.uosSynthetic.Size = new System.Drawing.Size(64, 32);
			this.uosSynthetic.TabIndex = 3;
			this.uosSynthetic.Text = "Include";
			// 
			// uceWithheld
			// 
			this.uceWithheld.Location = new System.Drawing.Point(168, 16);
			this.uceWithheld.Name = "uceWithheld";
			this.uceWithheld.Size = new System.Drawing.Size(120, 20);
			this.uceWithheld.TabIndex = 2;
			this.uceWithheld.Text = "Withheld";
			this.uceWithheld.CheckedChanged += new System.EventHandler(this.uceWithheld_CheckedChanged);
			// 
			// uceKeypoint
			// 
			this.uceKeypoint.Location = new System.Drawing.Point(88, 16);
			this.uceKeypoint.Name = "uceKeypoint";
			this.uceKeypoint.Size = new System.Drawing.Size(72, 20);
			this.uceKeypoint.TabIndex = 1;
			this.uceKeypoint.Text = "Key-point";
			this.uceKeypoint.CheckedChanged += new System.EventHandler(this.uceKeypoint_CheckedChanged);
			// 
			// uceSynthetic
			// 
			this.uceSynthetic.Location = new System.Drawing.Point(8, 16);
			this.uceSynthetic.Name = "uceSynthetic";
			this.uceSynthetic.Size = new System.Drawing.Size(72, 20);
			this.uceSynthetic.TabIndex = 0;
			this.uceSynthetic.Text = "Synthetic";
			this.uceSynthetic.CheckedChanged += new System.EventHandler(this.uceSynthetic_CheckedChanged);
			// 
			// uosKeypoint
			// 
			appearance8.BackColorDisabled = System.Drawing.Color.Transparent;
			this.uosKeypoint.Appearance = appearance8;
			this.uosKeypoint.BackColor = System.Drawing.Color.Transparent;
			this.uosKeypoint.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.uosKeypoint.CheckedIndex = 0;
			this.uosKeypoint.Enabled = false;
			valueListItem23.DataValue = true;
			valueListItem23.DisplayText = "Include";
			valueListItem24.DataValue = false;
			valueListItem24.DisplayText = "Exclude";
			this.uosKeypoint.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																																						 valueListItem23,
																																						 valueListItem24});
			this.uosKeypoint.ItemSpacingVertical = 1;
			this.uosKeypoint.Location = new System.Drawing.Point(96, 40);
			this.uosKeypoint.Name = "uosKeypoint";
			this.uosKeypoint.Size = new System.Drawing.Size(64, 32);
			this.uosKeypoint.TabIndex = 3;
			this.uosKeypoint.Text = "Include";
			// 
			// uosWithheld
			// 
			appearance9.BackColorDisabled = System.Drawing.Color.Transparent;
			this.uosWithheld.Appearance = appearance9;
			this.uosWithheld.BackColor = System.Drawing.Color.Transparent;
			this.uosWithheld.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.uosWithheld.CheckedIndex = 0;
			this.uosWithheld.Enabled = false;
			valueListItem25.DataValue = true;
			valueListItem25.DisplayText = "Include";
			valueListItem26.DataValue = false;
			valueListItem26.DisplayText = "Exclude";
			this.uosWithheld.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																																						 valueListItem25,
																																						 valueListItem26});
			this.uosWithheld.ItemSpacingVertical = 1;
			this.uosWithheld.Location = new System.Drawing.Point(176, 40);
			this.uosWithheld.Name = "uosWithheld";
			this.uosWithheld.Size = new System.Drawing.Size(64, 32);
			this.uosWithheld.TabIndex = 3;
			this.uosWithheld.Text = "Include";
			// 
			// DefineOutput
			// 
			this.Controls.Add(this.gbPointTypes);
			this.Controls.Add(this.gbSources);
			this.Controls.Add(this.gbReturns);
			this.Controls.Add(this.gbClasses);
			this.Name = "DefineOutput";
			this.Size = new System.Drawing.Size(648, 280);
			this.Load += new System.EventHandler(this.DefineOutput_Load);
			this.gbClasses.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugClasses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udsClasses)).EndInit();
			this.gbReturns.ResumeLayout(false);
			this.gbReturns.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uceReturns)).EndInit();
			this.gbSources.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugSources)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udsSources)).EndInit();
			this.gbPointTypes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uosSynthetic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uosKeypoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uosWithheld)).EndInit();
			this.ResumeLayout(false);

	}
	#endregion
	#endregion

		/// <summary>
		/// A left release on an Include cell flips that cell's value and writes the same value to
		/// every selected row, so a multi-row selection toggles together. For example, clicking a
		/// True cell sets all selected rows to False. A release outside any row clears the
		/// selection.
		/// </summary>
		private void ugClasses_MouseUp(object sender, MouseEventArgs e) {
			if (Ultra.CursorIsOverGridScrollbar(ugClasses, e.X, e.Y)) {
				return;
			}

			m_classClicked.Row = Ultra.GetGridRowFromPosition(ugClasses, e.X, e.Y);
			m_classClicked.Cell = Ultra.GetGridCellFromPosition(ugClasses, e.X, e.Y);


			if (e.Button == MouseButtons.Left) {
				// If we clicked on a checkbox cell, toggle them all
				if (m_classClicked.Row != null && m_classClicked.Cell != null && m_classClicked.Cell.Column.Key == "Include") {
					// Toggle all rows
					bool bValue = !Convert.ToBoolean(m_classClicked.Cell.Text);
					m_classClicked.Cell.Value = bValue;
					foreach (Infragistics.Win.UltraWinGrid.UltraGridRow ugr in ugClasses.Selected.Rows) {
						ugr.Cells["Include"].Value = bValue;
					}

					ugClasses.ActiveRow = m_classClicked.Row;
					ugClasses.ActiveCell = null;
					// Commits the edited cell values to udsClasses, where UpdateClasses(true)
					// reads them.
					ugClasses.UpdateData();
					ugClasses.Refresh();
				} // End if clicked right cell
				if (m_classClicked.Row == null) {
					UnselectAllRows(ugClasses.Rows);
				}
			}
		}

		/// <summary>
		/// Cancels the selection change when the press was on the Include cell of an already
		/// selected row, so toggling a checkbox keeps the current multi-row selection.
		/// </summary>
		private void ugClasses_BeforeSelectChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventArgs e) {
			if (m_classClicked.Cell == null) {
				return;
			}
			if (m_classClicked.Cell.Column.Key == "Include" && m_classClicked.Cell.Row.Selected) {
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Each of these handlers reruns SyncControls so the enable states follow the new choice.
		/// </summary>
		private void uceAllClasses_CheckedChanged(object sender, System.EventArgs e) {
			SyncControls();
		}

		private void uceReturns_ValueChanged(object sender, System.EventArgs e) {
			SyncControls();
		}

		private void ucbAllSources_CheckedChanged(object sender, System.EventArgs e) {
			SyncControls();
		}

		/// <summary>
		/// Same toggle behaviour as ugClasses_MouseUp, applied to the sources grid and committed to
		/// udsSources.
		/// </summary>
		private void ugSources_MouseUp(object sender, MouseEventArgs e) {
			if (Ultra.CursorIsOverGridScrollbar(ugSources, e.X, e.Y)) {
				return;
			}

			m_sourceClicked.Row = Ultra.GetGridRowFromPosition(ugSources, e.X, e.Y);
			m_sourceClicked.Cell = Ultra.GetGridCellFromPosition(ugSources, e.X, e.Y);


			if (e.Button == MouseButtons.Left) {
				// If we clicked on a checkbox cell, toggle them all
				if (m_sourceClicked.Row != null && m_sourceClicked.Cell != null && m_sourceClicked.Cell.Column.Key == "Include") {
					// Toggle all rows
					bool bValue = !Convert.ToBoolean(m_sourceClicked.Cell.Text);
					m_sourceClicked.Cell.Value = bValue;
					foreach (Infragistics.Win.UltraWinGrid.UltraGridRow ugr in ugSources.Selected.Rows) {
						ugr.Cells["Include"].Value = bValue;
					}

					ugSources.ActiveRow = m_sourceClicked.Row;
					ugSources.ActiveCell = null;
					ugSources.UpdateData();
					ugSources.Refresh();
				} // End if clicked right cell
				if (m_sourceClicked.Row == null) {
					UnselectAllRows(ugSources.Rows);
				}
			}
		}

		/// <summary>
		/// Records the pressed row and cell for ugSources_BeforeSelectChange; a press over the
		/// scrollbar leaves the previous values.
		/// </summary>
		private void ugSources_MouseDown(object sender, MouseEventArgs e) {
			if (Ultra.CursorIsOverGridScrollbar(ugSources, e.X, e.Y)) {
				return;
			}

			m_sourceClicked.Row = Ultra.GetGridRowFromPosition(ugSources, e.X, e.Y);
			m_sourceClicked.Cell = Ultra.GetGridCellFromPosition(ugSources, e.X, e.Y);
		}

		/// <summary>
		/// Keeps the sources grid selection intact when an Include cell of a selected row is
		/// pressed.
		/// </summary>
		private void ugSources_BeforeSelectChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventArgs e) {
			if (m_sourceClicked.Cell == null) {
				return;
			}
			if (m_sourceClicked.Cell.Column.Key == "Include" && m_sourceClicked.Cell.Row.Selected) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Unchecking a point type makes SyncControls reset its option set to Include and disable
		/// it.
		/// </summary>
		private void uceSynthetic_CheckedChanged(object sender, System.EventArgs e) {
			SyncControls();
		}

		private void uceKeypoint_CheckedChanged(object sender, System.EventArgs e) {
			SyncControls();
		}

		private void uceWithheld_CheckedChanged(object sender, System.EventArgs e) {
			SyncControls();
		}
	}
}
