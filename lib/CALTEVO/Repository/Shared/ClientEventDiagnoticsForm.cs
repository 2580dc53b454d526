/*
 * Shows a topmost window with no control box that lists repository events one row at a time, with
 * a running count and a Clear button. LogRepositoryEvent can be called from any thread, because it
 * re-enters itself on the UI thread through Invoke before it touches any control. The window's
 * position is read from per-user registry values on Load and saved again whenever it moves while
 * visible. The constructor makes those value names unique per client by appending the client name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALTEVO.Repository.API;


namespace CALTEVO.Repository.Shared
{
    public class ClientEventDiagnoticsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ListView ctrlEvents;
        private System.Windows.Forms.ColumnHeader Type;
        private System.Windows.Forms.ColumnHeader ProjectID;
        private System.Windows.Forms.ColumnHeader LayerID;
        private System.Windows.Forms.ColumnHeader EntityID;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblCount;
        private System.ComponentModel.Container components = null;
        private ColumnHeader Flags;
        private ColumnHeader EnvId;
        private ColumnHeader EnvClassID;
        private ColumnHeader QueueID;
        private ColumnHeader InstanceID;
        private ColumnHeader InstanceEx;
        /// <summary>
        /// Number of events logged since construction or the last Clear, shown in lblCount.
        /// </summary>
        int m_nCount = 0;
        /// <summary>
        /// Registry value names. The constructor appends the client name, so for client "A" the X
        /// position is stored under CLIENT_DIAG_STARTUP_XA, which keeps each client's window
        /// position separate.
        /// </summary>
        public string STARTUP_X = "CLIENT_DIAG_STARTUP_X";
        public string STARTUP_Y = "CLIENT_DIAG_STARTUP_Y";


        public ClientEventDiagnoticsForm(string strClientName)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set after InitializeComponent so that it replaces the designer's title.
            Text = "Client Event Diagnostics (" + strClientName + ")";
            STARTUP_X += strClientName;
            STARTUP_Y += strClientName;
        }


        #region Public Functions
        public void LogRepositoryEvent(IGCRepositoryEventArgs e)
        {
            // Controls may only be used on the thread that created them. Off that thread the call
            // re-enters itself through Invoke, which blocks until the UI thread has logged the
            // event.
            if (lblCount.InvokeRequired)
            {
                LogEventCallback d = new LogEventCallback(LogRepositoryEvent);
                Invoke(d, new object[] { e });
            }
            else
            {
                m_nCount++;
                lblCount.Text = m_nCount.ToString();

                ListViewItem item;
                item = ctrlEvents.Items.Add(e.Event.ToString());
                item.SubItems.Add(e.ProjectID.ToString());
                item.SubItems.Add(e.LayerID.ToString());
                // For list-change events the Entity column shows the ID count, then at most the
                // first ten IDs, each followed by a comma. For example, 3 IDs give "3 (7,8,9,)"
                // and 12 IDs give "12 (" plus ten IDs, then "...)".
                if (e.Event == GCEvent.EntityListChanged)
                {
                    string  strListOfIDs;
                    Int32 i;

                    strListOfIDs = e.EntityIDs.Length.ToString() + " (";
                    for (i = 0; i < 10 && i < e.EntityIDs.Length; i++)
                        strListOfIDs += e.EntityIDs[i].ToString() + ",";
                    // The loop leaves i at the smaller of 10 and the length, so the ellipsis
                    // appears only when some IDs were left out.
                    if (e.EntityIDs.Length > i)
                        strListOfIDs += "...";
                    strListOfIDs += ")";
                    item.SubItems.Add(strListOfIDs);
                }
                else
                    item.SubItems.Add(e.EntityID.ToString());
                item.SubItems.Add(e.EnvironmentID.ToString());
                item.SubItems.Add(e.EnvironmentClassID.ToString());
                item.SubItems.Add(e.QueueID.ToString());
                item.SubItems.Add(e.InstanceID.ToString());
                item.SubItems.Add(e.InstanceIDToExclude.ToString());
                // Shows the flags as the enum formats them, followed by the raw value in
                // hexadecimal.
                item.SubItems.Add(((GCEntityChangeFlags)e.Flags).ToString() + "," + e.Flags.ToString("x"));
                // Scrolls the list so the newest row stays in view.
                ctrlEvents.EnsureVisible(item.Index);
            }
        }
        #endregion

 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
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
        private void InitializeComponent()
        {
            this.ctrlEvents = new System.Windows.Forms.ListView();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.ProjectID = new System.Windows.Forms.ColumnHeader();
            this.LayerID = new System.Windows.Forms.ColumnHeader();
            this.EntityID = new System.Windows.Forms.ColumnHeader();
            this.EnvId = new System.Windows.Forms.ColumnHeader();
            this.EnvClassID = new System.Windows.Forms.ColumnHeader();
            this.QueueID = new System.Windows.Forms.ColumnHeader();
            this.InstanceID = new System.Windows.Forms.ColumnHeader();
            this.InstanceEx = new System.Windows.Forms.ColumnHeader();
            this.Flags = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ctrlEvents
            // 
            this.ctrlEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Type,
            this.ProjectID,
            this.LayerID,
            this.EntityID,
            this.EnvId,
            this.EnvClassID,
            this.QueueID,
            this.InstanceID,
            this.InstanceEx,
            this.Flags});
            this.ctrlEvents.Location = new System.Drawing.Point(12, 28);
            this.ctrlEvents.Name = "ctrlEvents";
            this.ctrlEvents.Size = new System.Drawing.Size(644, 408);
            this.ctrlEvents.TabIndex = 0;
            this.ctrlEvents.UseCompatibleStateImageBehavior = false;
            this.ctrlEvents.View = System.Windows.Forms.View.Details;
            // 
            // Type
            // 
            this.Type.Text = "Type";
            this.Type.Width = 96;
            // 
            // ProjectID
            // 
            this.ProjectID.Text = "Project";
            this.ProjectID.Width = 49;
            // 
            // LayerID
            // 
            this.LayerID.Text = "Layer";
            this.LayerID.Width = 44;
            // 
            // EntityID
            // 
            this.EntityID.Text = "Entity";
            this.EntityID.Width = 45;
            // 
            // EnvId
            // 
            this.EnvId.Text = "Env";
            this.EnvId.Width = 32;
            // 
            // EnvClassID
            // 
            this.EnvClassID.Text = "EnvClass";
            this.EnvClassID.Width = 59;
            // 
            // QueueID
            // 
            this.QueueID.Text = "Queue";
            this.QueueID.Width = 45;
            // 
            // InstanceID
            // 
            this.InstanceID.Text = "Instance";
            this.InstanceID.Width = 55;
            // 
            // InstanceEx
            // 
            this.InstanceEx.Text = "InstanceEx";
            this.InstanceEx.Width = 72;
            // 
            // Flags
            // 
            this.Flags.Text = "Flags";
            this.Flags.Width = 105;
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(12, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Events";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClear.Location = new System.Drawing.Point(580, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 20);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblCount
            // 
            this.lblCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCount.Location = new System.Drawing.Point(116, 8);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(88, 16);
            this.lblCount.TabIndex = 5;
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ClientEventDiagnoticsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(666, 442);
            this.ControlBox = false;
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ctrlEvents);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(321, 167);
            this.Name = "ClientEventDiagnoticsForm";
            this.ShowInTaskbar = false;
            this.Text = "Client Event Diagnostics";
            this.TopMost = true;
            this.LocationChanged += new System.EventHandler(this.EventDiagnoticsForm_LocationChanged);
            this.Load += new System.EventHandler(this.EventDiagnoticsForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Matches LogRepositoryEvent so that the method can be passed to Invoke.
        /// </summary>
        private delegate void LogEventCallback(IGCRepositoryEventArgs e);

        /// <summary>
        /// Resets the rows and the counter together so the count matches what is shown.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            ctrlEvents.Items.Clear();
            m_nCount = 0;
            lblCount.Text = m_nCount.ToString();
        }

        private void EventDiagnoticsForm_Load(object sender, System.EventArgs e)
        {
            // Any failure to read or parse the stored coordinates, such as a non-numeric value, is
            // swallowed and the designer location is kept. When no value is stored, the "100"
            // defaults place the window at (100,100).
            try
            {
                this.Location = new Point(
                    Convert.ToInt32(RegistryAccess2.GetStringRegistryValue(STARTUP_X, "100")),
                    Convert.ToInt32(RegistryAccess2.GetStringRegistryValue(STARTUP_Y, "100")));
            }
            catch
            {
            }
        }

        private void EventDiagnoticsForm_LocationChanged(object sender, System.EventArgs e)
        {
            // Moves made while the form is hidden are not written back.
            if (Visible)
            {
                RegistryAccess2.SetStringRegistryValue(STARTUP_X, this.Location.X.ToString());
                RegistryAccess2.SetStringRegistryValue(STARTUP_Y, this.Location.Y.ToString());
            }
        }
    }
}
