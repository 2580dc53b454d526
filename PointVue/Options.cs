/*
 * An options dialog that edits three public settings: the maximum number of points to read, the
 * mouse wheel polarity and whether repository colour maps load automatically. On load, the form
 * copies each field into its editor. OK copies the editor values back into the fields, sets
 * DialogResult.OK and closes. Cancel closes without touching the fields, so they keep the values
 * they had on load. Wheel polarity is stored as 1 or -1 and shown as a check box that is ticked
 * for -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// PointVue options form.
	/// </summary>
	public class Options : System.Windows.Forms.Form
{
	/// <summary>
	/// Flag of colormap file load.
	/// </summary>
	public bool autoLoadRepositoryColorMaps = false;
	/// <summary>
	/// Max count of viewing points.
	/// </summary>
	public int maxPointsToRead = 10000000;
	/// <summary>
	/// Mouse wheel polarity.
	/// </summary>
	public int wheelPolarity = 1;

	/// <summary>
	/// OK button.
	/// </summary>
	private System.Windows.Forms.Button butOK;

    /// <summary>
    /// Cancel button.
    /// </summary>
    private System.Windows.Forms.Button butCancel;

    /// <summary>
    ///  Max count of viewing points editor.
    /// </summary>
    private UltraNumericEditor uneMaxReadPoints;

    /// <summary>
    /// Description label for uneMaxReadPoints.
    /// </summary>
    private System.Windows.Forms.Label lMaxReadPoints;

    /// <summary>
    /// Mouse wheel polarity editor.
    /// </summary>
    private UltraCheckEditor uceWheelPolarity;

    /// <summary>
    /// Flag of colormap file load editor.
    /// </summary>
    private UltraCheckEditor uceLoadRepositoryColorMaps;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Public constructor.
    /// </summary>
    public Options()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // Disabling after InitializeComponent overrides the resource value, so the user cannot
        // change this box, and OK writes back the same value it showed on load.
        uceLoadRepositoryColorMaps.Enabled = false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Child components are released only on an explicit Dispose, not from a finalizer, but the
        // base call always runs.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
{
	System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( Options ) );
	this.butOK = new System.Windows.Forms.Button();
	this.butCancel = new System.Windows.Forms.Button();
	this.uneMaxReadPoints = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
	this.lMaxReadPoints = new System.Windows.Forms.Label();
	this.uceWheelPolarity = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
	this.uceLoadRepositoryColorMaps = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
	((System.ComponentModel.ISupportInitialize)(this.uneMaxReadPoints)).BeginInit();
	this.SuspendLayout();
	// 
	// butOK
	// 
	this.butOK.AccessibleDescription = resources.GetString( "butOK.AccessibleDescription" );
	this.butOK.AccessibleName = resources.GetString( "butOK.AccessibleName" );
	this.butOK.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "butOK.Anchor" )) );
	this.butOK.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "butOK.BackgroundImage" )) );
	this.butOK.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "butOK.Dock" )) );
	this.butOK.Enabled = ( (bool)(resources.GetObject( "butOK.Enabled" )) );
	this.butOK.FlatStyle = ( (System.Windows.Forms.FlatStyle)(resources.GetObject( "butOK.FlatStyle" )) );
	this.butOK.Font = ( (System.Drawing.Font)(resources.GetObject( "butOK.Font" )) );
	this.butOK.Image = ( (System.Drawing.Image)(resources.GetObject( "butOK.Image" )) );
	this.butOK.ImageAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "butOK.ImageAlign" )) );
	this.butOK.ImageIndex = ( (int)(resources.GetObject( "butOK.ImageIndex" )) );
	this.butOK.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "butOK.ImeMode" )) );
	this.butOK.Location = ( (System.Drawing.Point)(resources.GetObject( "butOK.Location" )) );
	this.butOK.Name = "butOK";
	this.butOK.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "butOK.RightToLeft" )) );
	this.butOK.Size = ( (System.Drawing.Size)(resources.GetObject( "butOK.Size" )) );
	this.butOK.TabIndex = ( (int)(resources.GetObject( "butOK.TabIndex" )) );
	this.butOK.Text = resources.GetString( "butOK.Text" );
	this.butOK.TextAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "butOK.TextAlign" )) );
	this.butOK.Visible = ( (bool)(resources.GetObject( "butOK.Visible" )) );
	this.butOK.Click += new System.EventHandler( this.butOK_Click );
	// 
	// butCancel
	// 
	this.butCancel.AccessibleDescription = resources.GetString( "butCancel.AccessibleDescription" );
	this.butCancel.AccessibleName = resources.GetString( "butCancel.AccessibleName" );
	this.butCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "butCancel.Anchor" )) );
	this.butCancel.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "butCancel.BackgroundImage" )) );
	this.butCancel.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "butCancel.Dock" )) );
	this.butCancel.Enabled = ( (bool)(resources.GetObject( "butCancel.Enabled" )) );
	this.butCancel.FlatStyle = ( (System.Windows.Forms.FlatStyle)(resources.GetObject( "butCancel.FlatStyle" )) );
	this.butCancel.Font = ( (System.Drawing.Font)(resources.GetObject( "butCancel.Font" )) );
	this.butCancel.Image = ( (System.Drawing.Image)(resources.GetObject( "butCancel.Image" )) );
	this.butCancel.ImageAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "butCancel.ImageAlign" )) );
	this.butCancel.ImageIndex = ( (int)(resources.GetObject( "butCancel.ImageIndex" )) );
	this.butCancel.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "butCancel.ImeMode" )) );
	this.butCancel.Location = ( (System.Drawing.Point)(resources.GetObject( "butCancel.Location" )) );
	this.butCancel.Name = "butCancel";
	this.butCancel.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "butCancel.RightToLeft" )) );
	this.butCancel.Size = ( (System.Drawing.Size)(resources.GetObject( "butCancel.Size" )) );
	this.butCancel.TabIndex = ( (int)(resources.GetObject( "butCancel.TabIndex" )) );
	this.butCancel.Text = resources.GetString( "butCancel.Text" );
	this.butCancel.TextAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "butCancel.TextAlign" )) );
	this.butCancel.Visible = ( (bool)(resources.GetObject( "butCancel.Visible" )) );
	this.butCancel.Click += new System.EventHandler( this.butCancel_Click );
	// 
	// uneMaxReadPoints
	// 
	this.uneMaxReadPoints.AccessibleDescription = resources.GetString( "uneMaxReadPoints.AccessibleDescription" );
	this.uneMaxReadPoints.AccessibleName = resources.GetString( "uneMaxReadPoints.AccessibleName" );
	this.uneMaxReadPoints.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "uneMaxReadPoints.Anchor" )) );
	this.uneMaxReadPoints.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "uneMaxReadPoints.BackgroundImage" )) );
	this.uneMaxReadPoints.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "uneMaxReadPoints.Dock" )) );
	this.uneMaxReadPoints.Enabled = ( (bool)(resources.GetObject( "uneMaxReadPoints.Enabled" )) );
	this.uneMaxReadPoints.Font = ( (System.Drawing.Font)(resources.GetObject( "uneMaxReadPoints.Font" )) );
	this.uneMaxReadPoints.FormatString = "N0";
	this.uneMaxReadPoints.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "uneMaxReadPoints.ImeMode" )) );
	this.uneMaxReadPoints.Location = ( (System.Drawing.Point)(resources.GetObject( "uneMaxReadPoints.Location" )) );
	this.uneMaxReadPoints.MinValue = 1;
	this.uneMaxReadPoints.Name = "uneMaxReadPoints";
	this.uneMaxReadPoints.PromptChar = ' ';
	this.uneMaxReadPoints.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "uneMaxReadPoints.RightToLeft" )) );
	this.uneMaxReadPoints.Size = ( (System.Drawing.Size)(resources.GetObject( "uneMaxReadPoints.Size" )) );
	this.uneMaxReadPoints.TabIndex = ( (int)(resources.GetObject( "uneMaxReadPoints.TabIndex" )) );
	this.uneMaxReadPoints.Visible = ( (bool)(resources.GetObject( "uneMaxReadPoints.Visible" )) );
	// 
	// lMaxReadPoints
	// 
	this.lMaxReadPoints.AccessibleDescription = resources.GetString( "lMaxReadPoints.AccessibleDescription" );
	this.lMaxReadPoints.AccessibleName = resources.GetString( "lMaxReadPoints.AccessibleName" );
	this.lMaxReadPoints.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "lMaxReadPoints.Anchor" )) );
	this.lMaxReadPoints.AutoSize = ( (bool)(resources.GetObject( "lMaxReadPoints.AutoSize" )) );
	this.lMaxReadPoints.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "lMaxReadPoints.Dock" )) );
	this.lMaxReadPoints.Enabled = ( (bool)(resources.GetObject( "lMaxReadPoints.Enabled" )) );
	this.lMaxReadPoints.Font = ( (System.Drawing.Font)(resources.GetObject( "lMaxReadPoints.Font" )) );
	this.lMaxReadPoints.Image = ( (System.Drawing.Image)(resources.GetObject( "lMaxReadPoints.Image" )) );
	this.lMaxReadPoints.ImageAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "lMaxReadPoints.ImageAlign" )) );
	this.lMaxReadPoints.ImageIndex = ( (int)(resources.GetObject( "lMaxReadPoints.ImageIndex" )) );
	this.lMaxReadPoints.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "lMaxReadPoints.ImeMode" )) );
	this.lMaxReadPoints.Location = ( (System.Drawing.Point)(resources.GetObject( "lMaxReadPoints.Location" )) );
	this.lMaxReadPoints.Name = "lMaxReadPoints";
	this.lMaxReadPoints.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "lMaxReadPoints.RightToLeft" )) );
	this.lMaxReadPoints.Size = ( (System.Drawing.Size)(resources.GetObject( "lMaxReadPoints.Size" )) );
	this.lMaxReadPoints.TabIndex = ( (int)(resources.GetObject( "lMaxReadPoints.TabIndex" )) );
	this.lMaxReadPoints.Text = resources.GetString( "lMaxReadPoints.Text" );
	this.lMaxReadPoints.TextAlign = ( (System.Drawing.ContentAlignment)(resources.GetObject( "lMaxReadPoints.TextAlign" )) );
	this.lMaxReadPoints.Visible = ( (bool)(resources.GetObject( "lMaxReadPoints.Visible" )) );
	// 
	// uceWheelPolarity
	// 
	this.uceWheelPolarity.AccessibleDescription = resources.GetString( "uceWheelPolarity.AccessibleDescription" );
	this.uceWheelPolarity.AccessibleName = resources.GetString( "uceWheelPolarity.AccessibleName" );
	this.uceWheelPolarity.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "uceWheelPolarity.Anchor" )) );
	this.uceWheelPolarity.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "uceWheelPolarity.BackgroundImage" )) );
	this.uceWheelPolarity.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "uceWheelPolarity.Dock" )) );
	this.uceWheelPolarity.Enabled = ( (bool)(resources.GetObject( "uceWheelPolarity.Enabled" )) );
	this.uceWheelPolarity.Font = ( (System.Drawing.Font)(resources.GetObject( "uceWheelPolarity.Font" )) );
	this.uceWheelPolarity.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "uceWheelPolarity.ImeMode" )) );
	this.uceWheelPolarity.Location = ( (System.Drawing.Point)(resources.GetObject( "uceWheelPolarity.Location" )) );
	this.uceWheelPolarity.Name = "uceWheelPolarity";
	this.uceWheelPolarity.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "uceWheelPolarity.RightToLeft" )) );
	this.uceWheelPolarity.Size = ( (System.Drawing.Size)(resources.GetObject( "uceWheelPolarity.Size" )) );
	this.uceWheelPolarity.TabIndex = ( (int)(resources.GetObject( "uceWheelPolarity.TabIndex" )) );
	this.uceWheelPolarity.Text = resources.GetString( "uceWheelPolarity.Text" );
	this.uceWheelPolarity.Visible = ( (bool)(resources.GetObject( "uceWheelPolarity.Visible" )) );
	// 
	// uceLoadRepositoryColorMaps
	// 
	this.uceLoadRepositoryColorMaps.AccessibleDescription = resources.GetString( "uceLoadRepositoryColorMaps.AccessibleDescription" );
	this.uceLoadRepositoryColorMaps.AccessibleName = resources.GetString( "uceLoadRepositoryColorMaps.AccessibleName" );
	this.uceLoadRepositoryColorMaps.Anchor = ( (System.Windows.Forms.AnchorStyles)(resources.GetObject( "uceLoadRepositoryColorMaps.Anchor" )) );
	this.uceLoadRepositoryColorMaps.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "uceLoadRepositoryColorMaps.BackgroundImage" )) );
	this.uceLoadRepositoryColorMaps.Checked = true;
	this.uceLoadRepositoryColorMaps.CheckState = System.Windows.Forms.CheckState.Checked;
	this.uceLoadRepositoryColorMaps.Dock = ( (System.Windows.Forms.DockStyle)(resources.GetObject( "uceLoadRepositoryColorMaps.Dock" )) );
	this.uceLoadRepositoryColorMaps.Enabled = ( (bool)(resources.GetObject( "uceLoadRepositoryColorMaps.Enabled" )) );
	this.uceLoadRepositoryColorMaps.Font = ( (System.Drawing.Font)(resources.GetObject( "uceLoadRepositoryColorMaps.Font" )) );
	this.uceLoadRepositoryColorMaps.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "uceLoadRepositoryColorMaps.ImeMode" )) );
	this.uceLoadRepositoryColorMaps.Location = ( (System.Drawing.Point)(resources.GetObject( "uceLoadRepositoryColorMaps.Location" )) );
	this.uceLoadRepositoryColorMaps.Name = "uceLoadRepositoryColorMaps";
	this.uceLoadRepositoryColorMaps.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "uceLoadRepositoryColorMaps.RightToLeft" )) );
	this.uceLoadRepositoryColorMaps.Size = ( (System.Drawing.Size)(resources.GetObject( "uceLoadRepositoryColorMaps.Size" )) );
	this.uceLoadRepositoryColorMaps.TabIndex = ( (int)(resources.GetObject( "uceLoadRepositoryColorMaps.TabIndex" )) );
	this.uceLoadRepositoryColorMaps.Text = resources.GetString( "uceLoadRepositoryColorMaps.Text" );
	this.uceLoadRepositoryColorMaps.Visible = ( (bool)(resources.GetObject( "uceLoadRepositoryColorMaps.Visible" )) );
	// 
	// Options
	// 
	this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
	this.AccessibleName = resources.GetString( "$this.AccessibleName" );
	this.AutoScaleBaseSize = ( (System.Drawing.Size)(resources.GetObject( "$this.AutoScaleBaseSize" )) );
	this.AutoScroll = ( (bool)(resources.GetObject( "$this.AutoScroll" )) );
	this.AutoScrollMargin = ( (System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMargin" )) );
	this.AutoScrollMinSize = ( (System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMinSize" )) );
	this.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject( "$this.BackgroundImage" )) );
	this.ClientSize = ( (System.Drawing.Size)(resources.GetObject( "$this.ClientSize" )) );
	this.Controls.Add( this.uceLoadRepositoryColorMaps );
	this.Controls.Add( this.uceWheelPolarity );
	this.Controls.Add( this.lMaxReadPoints );
	this.Controls.Add( this.uneMaxReadPoints );
	this.Controls.Add( this.butCancel );
	this.Controls.Add( this.butOK );
	this.Enabled = ( (bool)(resources.GetObject( "$this.Enabled" )) );
	this.Font = ( (System.Drawing.Font)(resources.GetObject( "$this.Font" )) );
	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	this.Icon = ( (System.Drawing.Icon)(resources.GetObject( "$this.Icon" )) );
	this.ImeMode = ( (System.Windows.Forms.ImeMode)(resources.GetObject( "$this.ImeMode" )) );
	this.Location = ( (System.Drawing.Point)(resources.GetObject( "$this.Location" )) );
	this.MaximumSize = ( (System.Drawing.Size)(resources.GetObject( "$this.MaximumSize" )) );
	this.MinimumSize = ( (System.Drawing.Size)(resources.GetObject( "$this.MinimumSize" )) );
	this.Name = "Options";
	this.RightToLeft = ( (System.Windows.Forms.RightToLeft)(resources.GetObject( "$this.RightToLeft" )) );
	this.StartPosition = ( (System.Windows.Forms.FormStartPosition)(resources.GetObject( "$this.StartPosition" )) );
	this.Text = resources.GetString( "$this.Text" );
	this.Load += new System.EventHandler( this.Options_Load );
	((System.ComponentModel.ISupportInitialize)(this.uneMaxReadPoints)).EndInit();
	this.ResumeLayout( false );
}
		#endregion

        /// <summary>
        /// Options form is shown.
        /// </summary>
        private void Options_Load(object sender, System.EventArgs e)
        {
            uneMaxReadPoints.Value = maxPointsToRead;
            // Only -1 ticks the box, so any other value shows unticked and OK then saves it as 1;
            // for example, 5 becomes 1.
            uceWheelPolarity.Checked = (wheelPolarity == -1);
            uceLoadRepositoryColorMaps.Checked = autoLoadRepositoryColorMaps;
        }

        /// <summary>
        /// OK button is pressed.
        /// </summary>
        private void butOK_Click(object sender, System.EventArgs e)
        {
            maxPointsToRead = (int)uneMaxReadPoints.Value;
            // The check box maps back to exactly -1 or 1.
            wheelPolarity = (uceWheelPolarity.Checked ? -1 : 1);
            autoLoadRepositoryColorMaps = uceLoadRepositoryColorMaps.Checked;
            // The fields are assigned first, so a caller that reads them after an OK result sees
            // the new values.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel button is pressed.
        /// </summary>
        private void butCancel_Click(object sender, System.EventArgs e)
        {
            // The public fields are left unchanged, so the caller keeps its earlier settings.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
