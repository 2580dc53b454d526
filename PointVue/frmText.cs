using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Text viewing form.
	/// </summary>
	public class frmText : System.Windows.Forms.Form
{
		/// <summary>
		/// Text viewing box.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraTextEditor TextBox;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Public constructor.
    /// </summary>
    public frmText()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed objects are touched only on an explicit Dispose, not from the finalizer.
      if (disposing)
      {
        // InitializeComponent never assigns components, so it can stay null.
        if (components != null) 
        {
          components.Dispose();
        }
      }
      // Runs on both paths so the base form still releases its window handle and child controls,
      // including TextBox.
      base.Dispose(disposing);
    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
{
	System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( frmText ) );
	this.TextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
	((System.ComponentModel.ISupportInitialize)(this.TextBox)).BeginInit();
	this.SuspendLayout();
	// 
	// TextBox
	// 
	this.TextBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
		| System.Windows.Forms.AnchorStyles.Left )
		| System.Windows.Forms.AnchorStyles.Right ) );
	this.TextBox.Font = new System.Drawing.Font( "Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
	this.TextBox.Location = new System.Drawing.Point( 0, 0 );
	this.TextBox.Multiline = true;
	this.TextBox.Name = "TextBox";
	this.TextBox.ReadOnly = true;
	this.TextBox.Size = new System.Drawing.Size( 756, 100 );
	this.TextBox.TabIndex = 0;
	// 
	// frmText
	// 
	this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
	this.ClientSize = new System.Drawing.Size( 760, 101 );
	this.Controls.Add( this.TextBox );
	this.Icon = ( (System.Drawing.Icon)(resources.GetObject( "$this.Icon" )) );
	this.Name = "frmText";
	this.Text = "frmText";
	((System.ComponentModel.ISupportInitialize)(this.TextBox)).EndInit();
	this.ResumeLayout( false );
}
		#endregion
  }
}
