/*
 * Shows the machines from a supplied collection in two grids: those whose names are in the
 * Machines array appear as assigned, and the rest appear as available. The caller passes the
 * collection to the constructor, may set Machines, and shows the form; Load fills both data
 * sources. Add, Remove and Clear move rows between the two data sources by reading the machine
 * object held in each row's hidden IGCMachine column, then re-colour and autofit both grids. OK
 * rebuilds Machines from the assigned rows' upper-cased names, and EnableButtons keeps the three
 * move buttons in step with the grids' selection and contents.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

namespace CALTEVO.Repository.Shared
{
    public partial class frmMachineAssignment : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source of every row either grid shows; it is enumerated only in Populate, so changes to
        /// it after Load are not reflected until Populate runs again.
        /// </summary>
        private CALTEVO.Repository.API.IGCMachinesCollection m_solvedorMachinesColl;
        /// <summary>
        /// Names of the assigned machines. Because it starts empty, a caller that never sets
        /// Machines sees every machine as available; btnOK_Click replaces it with a new array.
        /// </summary>
        private string[] m_solvedorMachines = new string[0];

        #region Controls
        private Infragistics.Win.Misc.UltraButton btnRemove;
        private Infragistics.Win.Misc.UltraLabel lblAvailableMachines;
        private Infragistics.Win.Misc.UltraButton btnAdd;
        private Infragistics.Win.Misc.UltraButton btnHelp;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private System.Windows.Forms.ImageList ilImages;
        private Infragistics.Win.Misc.UltraButton btnClear;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsAvailableMachines;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsAssignedMachines;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdAvailableMachines;
        private Infragistics.Win.Misc.UltraLabel lblAssignedMachines;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdAssignedMachines;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Only stores the collection; the grids stay empty until the Load event calls Populate.
        /// </summary>
        public frmMachineAssignment(CALTEVO.Repository.API.IGCMachinesCollection gcMachinesCollection)
        {
            InitializeComponent();
            m_solvedorMachinesColl = gcMachinesCollection;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The getter returns the field itself and the setter stores the given reference, so a
        /// caller reading this after OK gets the array that btnOK_Click built.
        /// </summary>
        public string[] Machines
        {
            get
            {
                return m_solvedorMachines;
            }
            set
            {
                m_solvedorMachines = value;
            }
        }
        #endregion

        #region UI Methods
        /// <summary>
        /// Add needs at least one selected row in the available grid, Remove needs one in the
        /// assigned grid, and Clear needs the assigned grid to hold any row at all, selected or
        /// not.
        /// </summary>
        private void EnableButtons()
        {
            btnAdd.Enabled = (grdAvailableMachines.Selected.Rows != null && grdAvailableMachines.Selected.Rows.Count > 0);
            btnRemove.Enabled = (grdAssignedMachines.Selected.Rows != null && grdAssignedMachines.Selected.Rows.Count > 0);
            // Clear tests the grid's rows rather than its selection because btnClear_Click moves
            // every assigned row.
            btnClear.Enabled = (grdAssignedMachines.Rows != null && grdAssignedMachines.Rows.Count > 0);
        }
        #endregion

        #region Event Handlers
        private void frmMachineAssignment_Load(object sender, System.EventArgs e)
        {
            this.Populate();
            this.EnableButtons();
        }

        /// <summary>
        /// Matching ignores case because both sides are upper-cased, so "host1" in the array
        /// matches a machine named "Host1". If Machines is null, or an entry reached in the scan is
        /// null, the exception is caught and the machine counts as not assigned, which sends it to
        /// the available grid.
        /// </summary>
        private bool MachineIsInMachineArray(CALTEVO.Repository.API.IGCMachine solvedorMachine)
        {
            try
            {
                for (int i = 0; i < m_solvedorMachines.Length; i++)
                {
                    if (solvedorMachine.MachineName.ToUpper() == m_solvedorMachines[i].ToUpper())
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clearing both data sources first lets this run more than once without duplicating rows.
        /// Each machine goes to exactly one grid. After filling, only visible columns are
        /// autofitted, because the designer hides ID and IGCMachine. Errors are shown in a message
        /// box, and EnableButtons still runs after the catch.
        /// </summary>
        private void Populate()
        {
            try
            {
                udsAvailableMachines.Rows.Clear();
                udsAssignedMachines.Rows.Clear();
                // The collection is enumerated through the non-generic IEnumerable and each
                // element is cast to IGCMachine, so an element of another type throws and lands in
                // the catch below.
                foreach (CALTEVO.Repository.API.IGCMachine solvedorMachine in (IEnumerable)m_solvedorMachinesColl)
                {
                    if (this.MachineIsInMachineArray(solvedorMachine))
                        this.PopulateMachineRow(udsAssignedMachines, solvedorMachine);
                    else
                        this.PopulateMachineRow(udsAvailableMachines, solvedorMachine);
                }

                // Do Autofit
                UltraGridColumn gridColumn;
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAvailableMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAssignedMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
                // Row selector colours are set per grid row, so they can only be applied after the
                // rows exist.
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);
                // The second argument is false, so both grids sort ascending by Name.
                this.grdAvailableMachines.DisplayLayout.Bands[0].SortedColumns.Add("Name", false);
                this.grdAssignedMachines.DisplayLayout.Bands[0].SortedColumns.Add("Name", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Strings.GetString("User Manager Populate Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.EnableButtons();
        }

        /// <summary>
        /// Appends "; " after every element, the last one included, so {"a","b"} gives "a; b; " and
        /// an empty array gives "". A null array throws on Length, shows the error box and yields
        /// "".
        /// </summary>
        private string GetUserStringFromUserStringArray(string[] szUsersArray)
        {
            try
            {
                string userString = "";
                for (int i = 0; i < szUsersArray.Length; i++)
                {
                    userString = userString + ((string)(szUsersArray.GetValue(i))) + "; ";
                }
                return userString;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Strings.GetString("An error occurred parsing Users and Groups array."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// UpdateData commits pending grid edits to the data source before the cells are read. A
        /// row's selector turns green only when its Enabled cell text is exactly "Yes", the string
        /// PopulateMachineRow writes for an enabled machine; any other text turns it red.
        /// </summary>
        private void UpdateEnabledCellColorForMachines(UltraGrid grdMachines)
        {
            grdMachines.UpdateData();
            foreach (UltraGridRow gridRow in grdMachines.Rows)
            {
                if (gridRow.Cells["Enabled"].Text == "Yes")
                {
                    gridRow.RowSelectorAppearance.BackColor = System.Drawing.Color.Green;
                    gridRow.RowSelectorAppearance.BackColor2 = System.Drawing.Color.Green;
                }
                else
                {
                    gridRow.RowSelectorAppearance.BackColor = System.Drawing.Color.Red;
                    gridRow.RowSelectorAppearance.BackColor2 = System.Drawing.Color.Red;
                }
            }
        }

        /// <summary>
        /// Appends one row to the given data source. Name is upper-cased, which is why OK returns
        /// upper-case names. ID is the key RemoveMachineFromDataSource matches on. The machine
        /// object itself is stored so that Add, Remove and Clear can rebuild the row in the other
        /// grid.
        /// </summary>
        private void PopulateMachineRow(UltraDataSource udsMachines, CALTEVO.Repository.API.IGCMachine solvedorMachine)
        {
            UltraDataRow dataRow = udsMachines.Rows.Add();

            if (solvedorMachine.Enabled)
                dataRow["Enabled"] = "Yes";
            else
                dataRow["Enabled"] = "No";
            dataRow["Name"] = solvedorMachine.MachineName.ToUpper();
            dataRow["Description"] = solvedorMachine.Description;
            dataRow["Users And Groups"] = GetUserStringFromUserStringArray(solvedorMachine.UserOrGroupNames);
            dataRow["ID"] = solvedorMachine.ID;
            dataRow["IGCMachine"] = solvedorMachine;
        }

        /// <summary>
        /// Setting Handled stops the event from being processed further after the help file is
        /// opened.
        /// </summary>
        private void frmMachineAssignment_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            Help.ShowHelp(this, GetHelpFolder() + "GarnoNoServer.chm", HelpNavigator.Topic, "Assign_Users_and_Groups.htm");
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The available grid ends 8 pixels left of the Add button; with Add at X 324 and the grid
        /// at X 8 this gives 308, the designer width. The assigned grid extends to the form's right
        /// edge, less a 12 pixel margin and the window frame border width.
        /// </summary>
        private void frmMachineAssignment_Resize(object sender, System.EventArgs e)
        {
            this.grdAvailableMachines.Width = btnAdd.Location.X - grdAvailableMachines.Location.X - 8;
            this.grdAssignedMachines.Width = this.Width - this.grdAssignedMachines.Location.X - 12 - System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
        }

        /// <summary>
        /// Builds the names in data-source row order, not the grid's sorted display order. btnOK
        /// carries DialogResult.OK, so the form closes after this handler runs.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The field is replaced before the loop, so if a row throws, entries from that row
                // onward stay null and the error box is shown.
                m_solvedorMachines = new string[udsAssignedMachines.Rows.Count];
                for (int i = 0; i < udsAssignedMachines.Rows.Count; i++)
                {
                    m_solvedorMachines[i] = ((string)(udsAssignedMachines.Rows[i]["Name"])).ToUpper();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Strings.GetString("Error creating Assigned Machine list."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Do nothing because Dialog Control will close the dialog and return DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the common program files folder plus "\CALTEVO\", with a trailing separator so a
        /// help file name can be appended directly.
        /// </summary>
        private static string GetHelpFolder()
        {
            string szTempFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            szTempFolder += "\\CALTEVO\\";
            return szTempFolder;
        }

        /// <summary>
        /// Opens the same file and topic as the F1 handler above.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, GetHelpFolder() + "GarnoNoServer.chm", HelpNavigator.Topic, "Assign_Users_and_Groups.htm");
        }

        /// <summary>
        /// Scans from the last row to the first, so RemoveAt does not shift the indices still to be
        /// visited. Every row whose ID equals the machine's ID is removed, duplicates included. The
        /// catch resumes notifications before showing the error, so the data source is not left
        /// suspended.
        /// </summary>
        private void RemoveMachineFromDataSource(UltraDataSource udsMachines, CALTEVO.Repository.API.IGCMachine solvedorMachine)
        {
            try
            {
                udsMachines.SuspendBindingNotifications();
                for (int i = udsMachines.Rows.Count - 1; i >= 0; i--)
                {
                    if (Convert.ToInt32(udsMachines.Rows[i]["ID"]) == solvedorMachine.ID)
                        udsMachines.Rows.RemoveAt(i);
                }
                udsMachines.ResumeBindingNotifications();
            }
            catch (Exception ex)
            {
                udsMachines.ResumeBindingNotifications();
                MessageBox.Show(ex.ToString(), Strings.GetString("Machine List Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Notifications on both data sources are suspended while rows are moved and resumed before
        /// re-colouring, so UpdateEnabledCellColorForMachines walks grid rows that include the
        /// moved ones. The catch resumes and re-colours in the same way before reporting the error,
        /// leaving the grids usable after a partial move.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                udsAssignedMachines.SuspendBindingNotifications();
                udsAvailableMachines.SuspendBindingNotifications();

                CALTEVO.Repository.API.IGCMachine solvedorMachine;
                // Each selected row supplies its machine object from the hidden column; that
                // object is added to the assigned source and then removed from the available
                // source by ID.
                foreach (UltraGridRow gridRow in this.grdAvailableMachines.Selected.Rows)
                {
                    solvedorMachine = (CALTEVO.Repository.API.IGCMachine)gridRow.Cells["IGCMachine"].Value;
                    this.PopulateMachineRow(udsAssignedMachines, solvedorMachine);
                    this.RemoveMachineFromDataSource(udsAvailableMachines, solvedorMachine);
                }

                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);

                // Do Autofit
                UltraGridColumn gridColumn;
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAvailableMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAssignedMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
            }
            catch (Exception ex)
            {
                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);
                MessageBox.Show(ex.ToString(), Strings.GetString("Machine List Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mirrors btnAdd_Click in the other direction: selected assigned rows are appended to the
        /// available source and then removed from the assigned source by ID.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                udsAssignedMachines.SuspendBindingNotifications();
                udsAvailableMachines.SuspendBindingNotifications();

                CALTEVO.Repository.API.IGCMachine solvedorMachine;
                foreach (UltraGridRow gridRow in this.grdAssignedMachines.Selected.Rows)
                {
                    solvedorMachine = (CALTEVO.Repository.API.IGCMachine)gridRow.Cells["IGCMachine"].Value;
                    this.PopulateMachineRow(udsAvailableMachines, solvedorMachine);
                    this.RemoveMachineFromDataSource(udsAssignedMachines, solvedorMachine);
                }

                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);

                // Do Autofit
                UltraGridColumn gridColumn;
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAvailableMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAssignedMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
            }
            catch (Exception ex)
            {
                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);
                MessageBox.Show(ex.ToString(), Strings.GetString("Machine List Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the same steps as btnRemove_Click but takes every assigned row regardless of
        /// selection, so the assigned grid ends up empty.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                udsAssignedMachines.SuspendBindingNotifications();
                udsAvailableMachines.SuspendBindingNotifications();

                CALTEVO.Repository.API.IGCMachine solvedorMachine;
                // The machine objects are read from the grid's rows, as the Add and Remove
                // handlers do, rather than from the data source.
                foreach (UltraGridRow gridRow in this.grdAssignedMachines.Rows)
                {
                    solvedorMachine = (CALTEVO.Repository.API.IGCMachine)gridRow.Cells["IGCMachine"].Value;
                    this.PopulateMachineRow(udsAvailableMachines, solvedorMachine);
                    this.RemoveMachineFromDataSource(udsAssignedMachines, solvedorMachine);
                }

                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);

                // Do Autofit
                UltraGridColumn gridColumn;
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAvailableMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
                foreach (UltraGridColumn tempLoopVar_gridColumn in grdAssignedMachines.DisplayLayout.Bands[0].Columns)
                {
                    gridColumn = tempLoopVar_gridColumn;
                    if (!gridColumn.Hidden)
                    {
                        gridColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                    }
                }
            }
            catch (Exception ex)
            {
                udsAssignedMachines.ResumeBindingNotifications();
                udsAvailableMachines.ResumeBindingNotifications();
                this.UpdateEnabledCellColorForMachines(grdAvailableMachines);
                this.UpdateEnabledCellColorForMachines(grdAssignedMachines);
                MessageBox.Show(ex.ToString(), Strings.GetString("Machine List Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Selection changes in either grid re-evaluate which move buttons apply.
        /// </summary>
        private void grdAvailableMachines_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            EnableButtons();
        }

        private void grdAssignedMachines_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            EnableButtons();
        }
        #endregion
    }
}
