namespace CALTEVO.Repository.Shared
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmMachineAssignment : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMachineAssignment));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Enabled");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Description");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Users And Groups");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ID");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IGCMachine");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Enabled");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn8 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn9 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Description");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn10 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Users And Groups");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn11 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ID");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn12 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IGCMachine");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Root", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Users And Groups");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IGCMachine");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Root", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Users And Groups");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IGCMachine");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.btnRemove = new Infragistics.Win.Misc.UltraButton();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.lblAvailableMachines = new Infragistics.Win.Misc.UltraLabel();
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this.lblAssignedMachines = new Infragistics.Win.Misc.UltraLabel();
            this.btnHelp = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnClear = new Infragistics.Win.Misc.UltraButton();
            this.udsAvailableMachines = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.udsAssignedMachines = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdAvailableMachines = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grdAssignedMachines = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.udsAvailableMachines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsAssignedMachines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAvailableMachines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAssignedMachines)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top;
            appearance1.Image = 2;
            this.btnRemove.Appearance = appearance1;
            this.btnRemove.ImageList = this.ilImages;
            this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemove.Location = new System.Drawing.Point(324, 96);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(76, 24);
            this.btnRemove.TabIndex = 12;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Magenta;
            this.ilImages.Images.SetKeyName(0, "");
            this.ilImages.Images.SetKeyName(1, "");
            this.ilImages.Images.SetKeyName(2, "");
            this.ilImages.Images.SetKeyName(3, "");
            this.ilImages.Images.SetKeyName(4, "");
            this.ilImages.Images.SetKeyName(5, "");
            this.ilImages.Images.SetKeyName(6, "");
            this.ilImages.Images.SetKeyName(7, "");
            // 
            // lblAvailableMachines
            // 
            this.lblAvailableMachines.AutoSize = true;
            this.lblAvailableMachines.BackColor = System.Drawing.Color.Transparent;
            this.lblAvailableMachines.Location = new System.Drawing.Point(8, 4);
            this.lblAvailableMachines.Name = "lblAvailableMachines";
            this.lblAvailableMachines.Size = new System.Drawing.Size(105, 14);
            this.lblAvailableMachines.TabIndex = 9;
            this.lblAvailableMachines.Text = "&Available Machines:";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top;
            appearance2.Image = 3;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.btnAdd.Appearance = appearance2;
            this.btnAdd.ImageList = this.ilImages;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Location = new System.Drawing.Point(324, 64);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(76, 24);
            this.btnAdd.TabIndex = 11;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblAssignedMachines
            // 
            this.lblAssignedMachines.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblAssignedMachines.AutoSize = true;
            this.lblAssignedMachines.BackColor = System.Drawing.Color.Transparent;
            this.lblAssignedMachines.Location = new System.Drawing.Point(408, 4);
            this.lblAssignedMachines.Name = "lblAssignedMachines";
            this.lblAssignedMachines.Size = new System.Drawing.Size(106, 14);
            this.lblAssignedMachines.TabIndex = 13;
            this.lblAssignedMachines.Text = "&Assigned Machines:";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(636, 244);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(84, 24);
            this.btnHelp.TabIndex = 17;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(544, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 24);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(452, 244);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 24);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "OK";
            this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Top;
            appearance3.Image = 7;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Left;
            this.btnClear.Appearance = appearance3;
            this.btnClear.ImageList = this.ilImages;
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClear.Location = new System.Drawing.Point(324, 128);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(76, 24);
            this.btnClear.TabIndex = 18;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // udsAvailableMachines
            // 
            ultraDataColumn5.DataType = typeof(int);
            ultraDataColumn6.DataType = typeof(object);
            this.udsAvailableMachines.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4,
            ultraDataColumn5,
            ultraDataColumn6});
            this.udsAvailableMachines.Band.Key = "Root";
            // 
            // udsAssignedMachines
            // 
            ultraDataColumn11.DataType = typeof(int);
            ultraDataColumn12.DataType = typeof(object);
            this.udsAssignedMachines.Band.Columns.AddRange(new object[] {
            ultraDataColumn7,
            ultraDataColumn8,
            ultraDataColumn9,
            ultraDataColumn10,
            ultraDataColumn11,
            ultraDataColumn12});
            this.udsAssignedMachines.Band.Key = "Root";
            // 
            // grdAvailableMachines
            // 
            this.grdAvailableMachines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.grdAvailableMachines.Cursor = System.Windows.Forms.Cursors.Default;
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackColor2 = System.Drawing.Color.FromArgb(168, 167, 191);
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.grdAvailableMachines.DisplayLayout.Appearance = appearance4;
            this.grdAvailableMachines.DataSource = this.udsAvailableMachines;
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn12.Header.VisiblePosition = 1;
            ultraGridColumn13.Header.VisiblePosition = 2;
            ultraGridColumn14.Header.VisiblePosition = 3;
            ultraGridColumn15.Header.VisiblePosition = 4;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn16.Header.VisiblePosition = 5;
            ultraGridColumn16.Hidden = true;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16});
            ultraGridBand3.SummaryFooterCaption = "Grand Summaries";
            this.grdAvailableMachines.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.grdAvailableMachines.DisplayLayout.FilterDropDownButtonImageActive = ((System.Drawing.Image)(resources.GetObject("grdAvailableMachines.DisplayLayout.FilterDropDownButtonImageActive")));
            this.grdAvailableMachines.DisplayLayout.InterBandSpacing = 10;
            this.grdAvailableMachines.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAvailableMachines.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdAvailableMachines.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdAvailableMachines.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdAvailableMachines.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.grdAvailableMachines.DisplayLayout.Override.CardAreaAppearance = appearance5;
            this.grdAvailableMachines.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance6.BackColor = System.Drawing.Color.FromArgb(89, 135, 214);
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(7, 59, 150);
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.ForeColor = System.Drawing.Color.White;
            appearance6.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance6.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.grdAvailableMachines.DisplayLayout.Override.HeaderAppearance = appearance6;
            this.grdAvailableMachines.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance7.BorderColor = System.Drawing.Color.FromArgb(168, 167, 191);
            this.grdAvailableMachines.DisplayLayout.Override.RowAppearance = appearance7;
            appearance8.BackColor = System.Drawing.Color.FromArgb(247, 247, 249);
            appearance8.BackColor2 = System.Drawing.Color.FromArgb(168, 167, 191);
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdAvailableMachines.DisplayLayout.Override.RowSelectorAppearance = appearance8;
            this.grdAvailableMachines.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdAvailableMachines.DisplayLayout.Override.RowSelectorWidth = 12;
            appearance9.BackColor = System.Drawing.Color.FromArgb(251, 230, 148);
            appearance9.BackColor2 = System.Drawing.Color.FromArgb(238, 149, 21);
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.ForeColor = System.Drawing.Color.Black;
            this.grdAvailableMachines.DisplayLayout.Override.SelectedRowAppearance = appearance9;
            this.grdAvailableMachines.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAvailableMachines.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAvailableMachines.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.grdAvailableMachines.DisplayLayout.RowConnectorColor = System.Drawing.Color.FromArgb(168, 167, 191);
            this.grdAvailableMachines.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
            this.grdAvailableMachines.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdAvailableMachines.Location = new System.Drawing.Point(8, 20);
            this.grdAvailableMachines.Name = "grdAvailableMachines";
            this.grdAvailableMachines.Size = new System.Drawing.Size(308, 216);
            this.grdAvailableMachines.TabIndex = 24;
            this.grdAvailableMachines.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdAvailableMachines_AfterSelectChange);
            // 
            // grdAssignedMachines
            // 
            this.grdAssignedMachines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.grdAssignedMachines.Cursor = System.Windows.Forms.Cursors.Default;
            appearance10.BackColor = System.Drawing.Color.White;
            appearance10.BackColor2 = System.Drawing.Color.FromArgb(168, 167, 191);
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.grdAssignedMachines.DisplayLayout.Appearance = appearance10;
            this.grdAssignedMachines.DataSource = this.udsAssignedMachines;
            ultraGridColumn17.Header.VisiblePosition = 0;
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridColumn19.Header.VisiblePosition = 2;
            ultraGridColumn20.Header.VisiblePosition = 3;
            ultraGridColumn21.Header.VisiblePosition = 4;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn22.Header.VisiblePosition = 5;
            ultraGridColumn22.Hidden = true;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22});
            ultraGridBand4.SummaryFooterCaption = "Grand Summaries";
            this.grdAssignedMachines.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.grdAssignedMachines.DisplayLayout.FilterDropDownButtonImageActive = ((System.Drawing.Image)(resources.GetObject("grdAssignedMachines.DisplayLayout.FilterDropDownButtonImageActive")));
            this.grdAssignedMachines.DisplayLayout.InterBandSpacing = 10;
            this.grdAssignedMachines.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAssignedMachines.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdAssignedMachines.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdAssignedMachines.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdAssignedMachines.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.grdAssignedMachines.DisplayLayout.Override.CardAreaAppearance = appearance11;
            this.grdAssignedMachines.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance12.BackColor = System.Drawing.Color.FromArgb(89, 135, 214);
            appearance12.BackColor2 = System.Drawing.Color.FromArgb(7, 59, 150);
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.ForeColor = System.Drawing.Color.White;
            appearance12.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance12.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.grdAssignedMachines.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.grdAssignedMachines.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance13.BorderColor = System.Drawing.Color.FromArgb(168, 167, 191);
            this.grdAssignedMachines.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.FromArgb(247, 247, 249);
            appearance14.BackColor2 = System.Drawing.Color.FromArgb(168, 167, 191);
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdAssignedMachines.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            this.grdAssignedMachines.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdAssignedMachines.DisplayLayout.Override.RowSelectorWidth = 12;
            appearance15.BackColor = System.Drawing.Color.FromArgb(251, 230, 148);
            appearance15.BackColor2 = System.Drawing.Color.FromArgb(238, 149, 21);
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.grdAssignedMachines.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.grdAssignedMachines.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAssignedMachines.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAssignedMachines.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.grdAssignedMachines.DisplayLayout.RowConnectorColor = System.Drawing.Color.FromArgb(168, 167, 191);
            this.grdAssignedMachines.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
            this.grdAssignedMachines.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdAssignedMachines.Location = new System.Drawing.Point(408, 20);
            this.grdAssignedMachines.Name = "grdAssignedMachines";
            this.grdAssignedMachines.Size = new System.Drawing.Size(308, 216);
            this.grdAssignedMachines.TabIndex = 25;
            this.grdAssignedMachines.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdAssignedMachines_AfterSelectChange);
            // 
            // frmMachineAssignment
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(726, 273);
            this.Controls.Add(this.grdAssignedMachines);
            this.Controls.Add(this.grdAvailableMachines);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lblAvailableMachines);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblAssignedMachines);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMachineAssignment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Machine Assignment";
            this.Resize += new System.EventHandler(this.frmMachineAssignment_Resize);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmMachineAssignment_HelpRequested);
            this.Load += new System.EventHandler(this.frmMachineAssignment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udsAvailableMachines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsAssignedMachines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAvailableMachines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAssignedMachines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
