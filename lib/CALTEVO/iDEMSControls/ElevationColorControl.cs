/*
 * Lets the user choose an elevation range, gradation style, saturation and an optional transition
 * interval, and draws a vertical hue colour bar with tick labels into upbLegend. The range comes
 * either from the high and low editors or, in auto mode, from histogram percent clips. The
 * editors' change handlers and Load all call SyncControls, which sets which controls are enabled,
 * recomputes an auto range, relabels saturation and then calls RenderColorBar to redraw. Setting
 * Histogram or HighLowZsValid does not redraw, so a caller must follow them with SyncControls or
 * an editor change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using QuaneRex;
using QuaneRex.Colors;
using CALTEVO.iDEMSLib;

namespace CALTEVO.iDEMSControls
{
  public partial class ElevationColorControl : System.Windows.Forms.UserControl
  {

    #region Component Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElevationColorControl));
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
      this.upbLegend = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
      this.ulGradation = new Infragistics.Win.Misc.UltraLabel();
      this.uceGradation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.gbColorByElevation = new System.Windows.Forms.GroupBox();
      this.usbSaturation = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
      this.ulLowZ = new Infragistics.Win.Misc.UltraLabel();
      this.uneLowZ = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.panelColorBar = new System.Windows.Forms.Panel();
      this.uceColorTransitionInterval = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.gbColorTransitionInterval = new System.Windows.Forms.GroupBox();
      this.uneZInterval = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ulZInterval = new Infragistics.Win.Misc.UltraLabel();
      this.uceAutoHighLowZ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.gbAutoHighLowZ = new System.Windows.Forms.GroupBox();
      this.uneHighPctClip = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ulHighPctClip = new Infragistics.Win.Misc.UltraLabel();
      this.uneLowPctClip = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ulLowPctClip = new Infragistics.Win.Misc.UltraLabel();
      this.ulteUnits = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ulUnits = new Infragistics.Win.Misc.UltraLabel();
      this.ulSaturation = new Infragistics.Win.Misc.UltraLabel();
      this.ulHighZ = new Infragistics.Win.Misc.UltraLabel();
      this.uneHighZ = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize)(this.uceGradation)).BeginInit();
      this.gbColorByElevation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uneLowZ)).BeginInit();
      this.panelColorBar.SuspendLayout();
      this.gbColorTransitionInterval.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uneZInterval)).BeginInit();
      this.gbAutoHighLowZ.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uneHighPctClip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uneLowPctClip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ulteUnits)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uneHighZ)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
      this.SuspendLayout();
      // 
      // upbLegend
      // 
      this.upbLegend.AccessibleDescription = resources.GetString("upbLegend.AccessibleDescription");
      this.upbLegend.AccessibleName = resources.GetString("upbLegend.AccessibleName");
      this.upbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("upbLegend.Anchor")));
      this.upbLegend.AutoSize = true;
      this.upbLegend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("upbLegend.BackgroundImage")));
      this.upbLegend.BorderShadowColor = System.Drawing.Color.Empty;
      this.upbLegend.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("upbLegend.Dock")));
      this.upbLegend.Enabled = ((bool)(resources.GetObject("upbLegend.Enabled")));
      this.upbLegend.Font = ((System.Drawing.Font)(resources.GetObject("upbLegend.Font")));
      this.upbLegend.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("upbLegend.ImeMode")));
      this.upbLegend.Location = ((System.Drawing.Point)(resources.GetObject("upbLegend.Location")));
      this.upbLegend.Name = "upbLegend";
      this.upbLegend.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("upbLegend.RightToLeft")));
      this.upbLegend.ScaleImage = Infragistics.Win.ScaleImage.Never;
      this.upbLegend.Size = ((System.Drawing.Size)(resources.GetObject("upbLegend.Size")));
      this.upbLegend.TabIndex = ((int)(resources.GetObject("upbLegend.TabIndex")));
      this.upbLegend.Text = resources.GetString("upbLegend.Text");
      this.upbLegend.Visible = ((bool)(resources.GetObject("upbLegend.Visible")));
      // 
      // ulGradation
      // 
      this.ulGradation.AccessibleDescription = resources.GetString("ulGradation.AccessibleDescription");
      this.ulGradation.AccessibleName = resources.GetString("ulGradation.AccessibleName");
      this.ulGradation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulGradation.Anchor")));
      this.ulGradation.AutoSize = ((bool)(resources.GetObject("ulGradation.AutoSize")));
      this.ulGradation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulGradation.BackgroundImage")));
      this.ulGradation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulGradation.Dock")));
      this.ulGradation.Enabled = ((bool)(resources.GetObject("ulGradation.Enabled")));
      this.ulGradation.Font = ((System.Drawing.Font)(resources.GetObject("ulGradation.Font")));
      this.ulGradation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulGradation.ImeMode")));
      this.ulGradation.Location = ((System.Drawing.Point)(resources.GetObject("ulGradation.Location")));
      this.ulGradation.Name = "ulGradation";
      this.ulGradation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulGradation.RightToLeft")));
      this.ulGradation.Size = ((System.Drawing.Size)(resources.GetObject("ulGradation.Size")));
      this.ulGradation.TabIndex = ((int)(resources.GetObject("ulGradation.TabIndex")));
      this.ulGradation.Text = resources.GetString("ulGradation.Text");
      this.ulGradation.Visible = ((bool)(resources.GetObject("ulGradation.Visible")));
      // 
      // uceGradation
      // 
      this.uceGradation.AccessibleDescription = resources.GetString("uceGradation.AccessibleDescription");
      this.uceGradation.AccessibleName = resources.GetString("uceGradation.AccessibleName");
      this.uceGradation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uceGradation.Anchor")));
      this.uceGradation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uceGradation.BackgroundImage")));
      this.uceGradation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uceGradation.Dock")));
      this.uceGradation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.uceGradation.Enabled = ((bool)(resources.GetObject("uceGradation.Enabled")));
      this.uceGradation.Font = ((System.Drawing.Font)(resources.GetObject("uceGradation.Font")));
      this.uceGradation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uceGradation.ImeMode")));
      valueListItem1.DataValue = 0;
      valueListItem1.DisplayText = resources.GetString("valueListItem1.DisplayText");
      valueListItem2.DataValue = 1;
      valueListItem2.DisplayText = resources.GetString("valueListItem2.DisplayText");
      this.uceGradation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
      this.uceGradation.Location = ((System.Drawing.Point)(resources.GetObject("uceGradation.Location")));
      this.uceGradation.Name = "uceGradation";
      this.uceGradation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uceGradation.RightToLeft")));
      this.uceGradation.Size = ((System.Drawing.Size)(resources.GetObject("uceGradation.Size")));
      this.uceGradation.TabIndex = ((int)(resources.GetObject("uceGradation.TabIndex")));
      this.uceGradation.Text = resources.GetString("uceGradation.Text");
      this.uceGradation.Visible = ((bool)(resources.GetObject("uceGradation.Visible")));
      this.uceGradation.ValueChanged += new System.EventHandler(this.uceGradation_ValueChanged);
      // 
      // gbColorByElevation
      // 
      this.gbColorByElevation.AccessibleDescription = resources.GetString("gbColorByElevation.AccessibleDescription");
      this.gbColorByElevation.AccessibleName = resources.GetString("gbColorByElevation.AccessibleName");
      this.gbColorByElevation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbColorByElevation.Anchor")));
      this.gbColorByElevation.BackColor = System.Drawing.Color.Transparent;
      this.gbColorByElevation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbColorByElevation.BackgroundImage")));
      this.gbColorByElevation.Controls.Add(this.usbSaturation);
      this.gbColorByElevation.Controls.Add(this.ulLowZ);
      this.gbColorByElevation.Controls.Add(this.uneLowZ);
      this.gbColorByElevation.Controls.Add(this.panelColorBar);
      this.gbColorByElevation.Controls.Add(this.uceColorTransitionInterval);
      this.gbColorByElevation.Controls.Add(this.gbColorTransitionInterval);
      this.gbColorByElevation.Controls.Add(this.uceAutoHighLowZ);
      this.gbColorByElevation.Controls.Add(this.gbAutoHighLowZ);
      this.gbColorByElevation.Controls.Add(this.ulteUnits);
      this.gbColorByElevation.Controls.Add(this.ulUnits);
      this.gbColorByElevation.Controls.Add(this.ulSaturation);
      this.gbColorByElevation.Controls.Add(this.ulHighZ);
      this.gbColorByElevation.Controls.Add(this.uneHighZ);
      this.gbColorByElevation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbColorByElevation.Dock")));
      this.gbColorByElevation.Enabled = ((bool)(resources.GetObject("gbColorByElevation.Enabled")));
      this.gbColorByElevation.Font = ((System.Drawing.Font)(resources.GetObject("gbColorByElevation.Font")));
      this.gbColorByElevation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbColorByElevation.ImeMode")));
      this.gbColorByElevation.Location = ((System.Drawing.Point)(resources.GetObject("gbColorByElevation.Location")));
      this.gbColorByElevation.Name = "gbColorByElevation";
      this.gbColorByElevation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbColorByElevation.RightToLeft")));
      this.gbColorByElevation.Size = ((System.Drawing.Size)(resources.GetObject("gbColorByElevation.Size")));
      this.gbColorByElevation.TabIndex = ((int)(resources.GetObject("gbColorByElevation.TabIndex")));
      this.gbColorByElevation.TabStop = false;
      this.gbColorByElevation.Text = resources.GetString("gbColorByElevation.Text");
      this.gbColorByElevation.Visible = ((bool)(resources.GetObject("gbColorByElevation.Visible")));
      // 
      // usbSaturation
      // 
      this.usbSaturation.AccessibleDescription = resources.GetString("usbSaturation.AccessibleDescription");
      this.usbSaturation.AccessibleName = resources.GetString("usbSaturation.AccessibleName");
      this.usbSaturation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("usbSaturation.Anchor")));
      this.usbSaturation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("usbSaturation.BackgroundImage")));
      this.usbSaturation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("usbSaturation.Dock")));
      this.usbSaturation.Enabled = ((bool)(resources.GetObject("usbSaturation.Enabled")));
      this.usbSaturation.Font = ((System.Drawing.Font)(resources.GetObject("usbSaturation.Font")));
      this.usbSaturation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("usbSaturation.ImeMode")));
      this.usbSaturation.Location = ((System.Drawing.Point)(resources.GetObject("usbSaturation.Location")));
      this.usbSaturation.Name = "usbSaturation";
      this.usbSaturation.NonAutoSize = new System.Drawing.Size(80, 16);
      this.usbSaturation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("usbSaturation.RightToLeft")));
      this.usbSaturation.ScrollBarInfo.Enabled = true;
      this.usbSaturation.ScrollBarInfo.Maximum = 109;
      appearance1.BackColor = System.Drawing.Color.Transparent;
      scrollBarLook1.Appearance = appearance1;
      scrollBarLook1.ScrollBarArrowStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.NoScrollButtons;
      appearance2.BackColor = System.Drawing.SystemColors.Control;
      scrollBarLook1.ThumbAppearance = appearance2;
      appearance3.BackColor = System.Drawing.Color.White;
      appearance3.BackColor2 = System.Drawing.Color.Black;
      appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      scrollBarLook1.TrackAppearance = appearance3;
      this.usbSaturation.ScrollBarInfo.ScrollBarLook = scrollBarLook1;
      this.usbSaturation.ScrollBarInfo.Value = 60;
      this.usbSaturation.Size = ((System.Drawing.Size)(resources.GetObject("usbSaturation.Size")));
      this.usbSaturation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.usbSaturation.TabIndex = ((int)(resources.GetObject("usbSaturation.TabIndex")));
      this.usbSaturation.TabStop = true;
      this.usbSaturation.Text = resources.GetString("usbSaturation.Text");
      this.usbSaturation.Visible = ((bool)(resources.GetObject("usbSaturation.Visible")));
      this.usbSaturation.ValueChanged += new System.EventHandler(this.usbSaturation_ValueChanged);
      this.usbSaturation.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usbSaturation_Scroll);
      // 
      // ulLowZ
      // 
      this.ulLowZ.AccessibleDescription = resources.GetString("ulLowZ.AccessibleDescription");
      this.ulLowZ.AccessibleName = resources.GetString("ulLowZ.AccessibleName");
      this.ulLowZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulLowZ.Anchor")));
      this.ulLowZ.AutoSize = ((bool)(resources.GetObject("ulLowZ.AutoSize")));
      this.ulLowZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulLowZ.BackgroundImage")));
      this.ulLowZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulLowZ.Dock")));
      this.ulLowZ.Enabled = ((bool)(resources.GetObject("ulLowZ.Enabled")));
      this.ulLowZ.Font = ((System.Drawing.Font)(resources.GetObject("ulLowZ.Font")));
      this.ulLowZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulLowZ.ImeMode")));
      this.ulLowZ.Location = ((System.Drawing.Point)(resources.GetObject("ulLowZ.Location")));
      this.ulLowZ.Name = "ulLowZ";
      this.ulLowZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulLowZ.RightToLeft")));
      this.ulLowZ.Size = ((System.Drawing.Size)(resources.GetObject("ulLowZ.Size")));
      this.ulLowZ.TabIndex = ((int)(resources.GetObject("ulLowZ.TabIndex")));
      this.ulLowZ.Text = resources.GetString("ulLowZ.Text");
      this.ulLowZ.Visible = ((bool)(resources.GetObject("ulLowZ.Visible")));
      // 
      // uneLowZ
      // 
      this.uneLowZ.AccessibleDescription = resources.GetString("uneLowZ.AccessibleDescription");
      this.uneLowZ.AccessibleName = resources.GetString("uneLowZ.AccessibleName");
      this.uneLowZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uneLowZ.Anchor")));
      this.uneLowZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uneLowZ.BackgroundImage")));
      this.uneLowZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uneLowZ.Dock")));
      this.uneLowZ.Enabled = ((bool)(resources.GetObject("uneLowZ.Enabled")));
      this.uneLowZ.Font = ((System.Drawing.Font)(resources.GetObject("uneLowZ.Font")));
      this.uneLowZ.FormatString = "F3";
      this.uneLowZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uneLowZ.ImeMode")));
      this.uneLowZ.Location = ((System.Drawing.Point)(resources.GetObject("uneLowZ.Location")));
      this.uneLowZ.MaskInput = "-n,nnn,nnn,nnn,nnn.nnn";
      this.uneLowZ.MaxValue = 1.79769313486232E+307;
      this.uneLowZ.MinValue = -1.79769313486232E+307;
      this.uneLowZ.Name = "uneLowZ";
      this.uneLowZ.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
      this.uneLowZ.PromptChar = ' ';
      this.uneLowZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uneLowZ.RightToLeft")));
      this.uneLowZ.Size = ((System.Drawing.Size)(resources.GetObject("uneLowZ.Size")));
      this.uneLowZ.TabIndex = ((int)(resources.GetObject("uneLowZ.TabIndex")));
      this.uneLowZ.Visible = ((bool)(resources.GetObject("uneLowZ.Visible")));
      this.uneLowZ.ValueChanged += new System.EventHandler(this.uneLowZ_ValueChanged);
      // 
      // panelColorBar
      // 
      this.panelColorBar.AccessibleDescription = resources.GetString("panelColorBar.AccessibleDescription");
      this.panelColorBar.AccessibleName = resources.GetString("panelColorBar.AccessibleName");
      this.panelColorBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelColorBar.Anchor")));
      this.panelColorBar.AutoScroll = ((bool)(resources.GetObject("panelColorBar.AutoScroll")));
      this.panelColorBar.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelColorBar.AutoScrollMargin")));
      this.panelColorBar.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelColorBar.AutoScrollMinSize")));
      this.panelColorBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelColorBar.BackgroundImage")));
      this.panelColorBar.Controls.Add(this.upbLegend);
      this.panelColorBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelColorBar.Dock")));
      this.panelColorBar.Enabled = ((bool)(resources.GetObject("panelColorBar.Enabled")));
      this.panelColorBar.Font = ((System.Drawing.Font)(resources.GetObject("panelColorBar.Font")));
      this.panelColorBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelColorBar.ImeMode")));
      this.panelColorBar.Location = ((System.Drawing.Point)(resources.GetObject("panelColorBar.Location")));
      this.panelColorBar.Name = "panelColorBar";
      this.panelColorBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelColorBar.RightToLeft")));
      this.panelColorBar.Size = ((System.Drawing.Size)(resources.GetObject("panelColorBar.Size")));
      this.panelColorBar.TabIndex = ((int)(resources.GetObject("panelColorBar.TabIndex")));
      this.panelColorBar.Text = resources.GetString("panelColorBar.Text");
      this.panelColorBar.Visible = ((bool)(resources.GetObject("panelColorBar.Visible")));
      // 
      // uceColorTransitionInterval
      // 
      this.uceColorTransitionInterval.AccessibleDescription = resources.GetString("uceColorTransitionInterval.AccessibleDescription");
      this.uceColorTransitionInterval.AccessibleName = resources.GetString("uceColorTransitionInterval.AccessibleName");
      this.uceColorTransitionInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uceColorTransitionInterval.Anchor")));
      this.uceColorTransitionInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uceColorTransitionInterval.BackgroundImage")));
      this.uceColorTransitionInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uceColorTransitionInterval.Dock")));
      this.uceColorTransitionInterval.Enabled = ((bool)(resources.GetObject("uceColorTransitionInterval.Enabled")));
      this.uceColorTransitionInterval.Font = ((System.Drawing.Font)(resources.GetObject("uceColorTransitionInterval.Font")));
      this.uceColorTransitionInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uceColorTransitionInterval.ImeMode")));
      this.uceColorTransitionInterval.Location = ((System.Drawing.Point)(resources.GetObject("uceColorTransitionInterval.Location")));
      this.uceColorTransitionInterval.Name = "uceColorTransitionInterval";
      this.uceColorTransitionInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uceColorTransitionInterval.RightToLeft")));
      this.uceColorTransitionInterval.Size = ((System.Drawing.Size)(resources.GetObject("uceColorTransitionInterval.Size")));
      this.uceColorTransitionInterval.TabIndex = ((int)(resources.GetObject("uceColorTransitionInterval.TabIndex")));
      this.uceColorTransitionInterval.Text = resources.GetString("uceColorTransitionInterval.Text");
      this.uceColorTransitionInterval.Visible = ((bool)(resources.GetObject("uceColorTransitionInterval.Visible")));
      this.uceColorTransitionInterval.CheckedChanged += new System.EventHandler(this.uceColorTransitionInterval_CheckedChanged);
      // 
      // gbColorTransitionInterval
      // 
      this.gbColorTransitionInterval.AccessibleDescription = resources.GetString("gbColorTransitionInterval.AccessibleDescription");
      this.gbColorTransitionInterval.AccessibleName = resources.GetString("gbColorTransitionInterval.AccessibleName");
      this.gbColorTransitionInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbColorTransitionInterval.Anchor")));
      this.gbColorTransitionInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbColorTransitionInterval.BackgroundImage")));
      this.gbColorTransitionInterval.Controls.Add(this.uneZInterval);
      this.gbColorTransitionInterval.Controls.Add(this.ulZInterval);
      this.gbColorTransitionInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbColorTransitionInterval.Dock")));
      this.gbColorTransitionInterval.Enabled = ((bool)(resources.GetObject("gbColorTransitionInterval.Enabled")));
      this.gbColorTransitionInterval.Font = ((System.Drawing.Font)(resources.GetObject("gbColorTransitionInterval.Font")));
      this.gbColorTransitionInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbColorTransitionInterval.ImeMode")));
      this.gbColorTransitionInterval.Location = ((System.Drawing.Point)(resources.GetObject("gbColorTransitionInterval.Location")));
      this.gbColorTransitionInterval.Name = "gbColorTransitionInterval";
      this.gbColorTransitionInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbColorTransitionInterval.RightToLeft")));
      this.gbColorTransitionInterval.Size = ((System.Drawing.Size)(resources.GetObject("gbColorTransitionInterval.Size")));
      this.gbColorTransitionInterval.TabIndex = ((int)(resources.GetObject("gbColorTransitionInterval.TabIndex")));
      this.gbColorTransitionInterval.TabStop = false;
      this.gbColorTransitionInterval.Text = resources.GetString("gbColorTransitionInterval.Text");
      this.gbColorTransitionInterval.Visible = ((bool)(resources.GetObject("gbColorTransitionInterval.Visible")));
      // 
      // uneZInterval
      // 
      this.uneZInterval.AccessibleDescription = resources.GetString("uneZInterval.AccessibleDescription");
      this.uneZInterval.AccessibleName = resources.GetString("uneZInterval.AccessibleName");
      this.uneZInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uneZInterval.Anchor")));
      this.uneZInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uneZInterval.BackgroundImage")));
      this.uneZInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uneZInterval.Dock")));
      this.uneZInterval.Enabled = ((bool)(resources.GetObject("uneZInterval.Enabled")));
      this.uneZInterval.Font = ((System.Drawing.Font)(resources.GetObject("uneZInterval.Font")));
      this.uneZInterval.FormatString = "F2";
      this.uneZInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uneZInterval.ImeMode")));
      this.uneZInterval.Location = ((System.Drawing.Point)(resources.GetObject("uneZInterval.Location")));
      this.uneZInterval.MaxValue = 1.79769313486232E+307;
      this.uneZInterval.MinValue = 0.0001;
      this.uneZInterval.Name = "uneZInterval";
      this.uneZInterval.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
      this.uneZInterval.PromptChar = ' ';
      this.uneZInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uneZInterval.RightToLeft")));
      this.uneZInterval.Size = ((System.Drawing.Size)(resources.GetObject("uneZInterval.Size")));
      this.uneZInterval.TabIndex = ((int)(resources.GetObject("uneZInterval.TabIndex")));
      this.uneZInterval.Value = ((object)(10));
      this.uneZInterval.Visible = ((bool)(resources.GetObject("uneZInterval.Visible")));
      this.uneZInterval.ValueChanged += new System.EventHandler(this.uneZInterval_ValueChanged);
      // 
      // ulZInterval
      // 
      this.ulZInterval.AccessibleDescription = resources.GetString("ulZInterval.AccessibleDescription");
      this.ulZInterval.AccessibleName = resources.GetString("ulZInterval.AccessibleName");
      this.ulZInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulZInterval.Anchor")));
      this.ulZInterval.AutoSize = ((bool)(resources.GetObject("ulZInterval.AutoSize")));
      this.ulZInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulZInterval.BackgroundImage")));
      this.ulZInterval.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulZInterval.Dock")));
      this.ulZInterval.Enabled = ((bool)(resources.GetObject("ulZInterval.Enabled")));
      this.ulZInterval.Font = ((System.Drawing.Font)(resources.GetObject("ulZInterval.Font")));
      this.ulZInterval.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulZInterval.ImeMode")));
      this.ulZInterval.Location = ((System.Drawing.Point)(resources.GetObject("ulZInterval.Location")));
      this.ulZInterval.Name = "ulZInterval";
      this.ulZInterval.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulZInterval.RightToLeft")));
      this.ulZInterval.Size = ((System.Drawing.Size)(resources.GetObject("ulZInterval.Size")));
      this.ulZInterval.TabIndex = ((int)(resources.GetObject("ulZInterval.TabIndex")));
      this.ulZInterval.Text = resources.GetString("ulZInterval.Text");
      this.ulZInterval.Visible = ((bool)(resources.GetObject("ulZInterval.Visible")));
      // 
      // uceAutoHighLowZ
      // 
      this.uceAutoHighLowZ.AccessibleDescription = resources.GetString("uceAutoHighLowZ.AccessibleDescription");
      this.uceAutoHighLowZ.AccessibleName = resources.GetString("uceAutoHighLowZ.AccessibleName");
      this.uceAutoHighLowZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uceAutoHighLowZ.Anchor")));
      this.uceAutoHighLowZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uceAutoHighLowZ.BackgroundImage")));
      this.uceAutoHighLowZ.Checked = true;
      this.uceAutoHighLowZ.CheckState = System.Windows.Forms.CheckState.Checked;
      this.uceAutoHighLowZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uceAutoHighLowZ.Dock")));
      this.uceAutoHighLowZ.Enabled = ((bool)(resources.GetObject("uceAutoHighLowZ.Enabled")));
      this.uceAutoHighLowZ.Font = ((System.Drawing.Font)(resources.GetObject("uceAutoHighLowZ.Font")));
      this.uceAutoHighLowZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uceAutoHighLowZ.ImeMode")));
      this.uceAutoHighLowZ.Location = ((System.Drawing.Point)(resources.GetObject("uceAutoHighLowZ.Location")));
      this.uceAutoHighLowZ.Name = "uceAutoHighLowZ";
      this.uceAutoHighLowZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uceAutoHighLowZ.RightToLeft")));
      this.uceAutoHighLowZ.Size = ((System.Drawing.Size)(resources.GetObject("uceAutoHighLowZ.Size")));
      this.uceAutoHighLowZ.TabIndex = ((int)(resources.GetObject("uceAutoHighLowZ.TabIndex")));
      this.uceAutoHighLowZ.Text = resources.GetString("uceAutoHighLowZ.Text");
      this.uceAutoHighLowZ.Visible = ((bool)(resources.GetObject("uceAutoHighLowZ.Visible")));
      this.uceAutoHighLowZ.CheckedChanged += new System.EventHandler(this.uceAutoHighLowZ_CheckedChanged);
      // 
      // gbAutoHighLowZ
      // 
      this.gbAutoHighLowZ.AccessibleDescription = resources.GetString("gbAutoHighLowZ.AccessibleDescription");
      this.gbAutoHighLowZ.AccessibleName = resources.GetString("gbAutoHighLowZ.AccessibleName");
      this.gbAutoHighLowZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbAutoHighLowZ.Anchor")));
      this.gbAutoHighLowZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbAutoHighLowZ.BackgroundImage")));
      this.gbAutoHighLowZ.Controls.Add(this.uneHighPctClip);
      this.gbAutoHighLowZ.Controls.Add(this.ulHighPctClip);
      this.gbAutoHighLowZ.Controls.Add(this.uneLowPctClip);
      this.gbAutoHighLowZ.Controls.Add(this.ulLowPctClip);
      this.gbAutoHighLowZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbAutoHighLowZ.Dock")));
      this.gbAutoHighLowZ.Enabled = ((bool)(resources.GetObject("gbAutoHighLowZ.Enabled")));
      this.gbAutoHighLowZ.Font = ((System.Drawing.Font)(resources.GetObject("gbAutoHighLowZ.Font")));
      this.gbAutoHighLowZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbAutoHighLowZ.ImeMode")));
      this.gbAutoHighLowZ.Location = ((System.Drawing.Point)(resources.GetObject("gbAutoHighLowZ.Location")));
      this.gbAutoHighLowZ.Name = "gbAutoHighLowZ";
      this.gbAutoHighLowZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbAutoHighLowZ.RightToLeft")));
      this.gbAutoHighLowZ.Size = ((System.Drawing.Size)(resources.GetObject("gbAutoHighLowZ.Size")));
      this.gbAutoHighLowZ.TabIndex = ((int)(resources.GetObject("gbAutoHighLowZ.TabIndex")));
      this.gbAutoHighLowZ.TabStop = false;
      this.gbAutoHighLowZ.Text = resources.GetString("gbAutoHighLowZ.Text");
      this.gbAutoHighLowZ.Visible = ((bool)(resources.GetObject("gbAutoHighLowZ.Visible")));
      // 
      // uneHighPctClip
      // 
      this.uneHighPctClip.AccessibleDescription = resources.GetString("uneHighPctClip.AccessibleDescription");
      this.uneHighPctClip.AccessibleName = resources.GetString("uneHighPctClip.AccessibleName");
      this.uneHighPctClip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uneHighPctClip.Anchor")));
      this.uneHighPctClip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uneHighPctClip.BackgroundImage")));
      this.uneHighPctClip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uneHighPctClip.Dock")));
      this.uneHighPctClip.Enabled = ((bool)(resources.GetObject("uneHighPctClip.Enabled")));
      this.uneHighPctClip.Font = ((System.Drawing.Font)(resources.GetObject("uneHighPctClip.Font")));
      this.uneHighPctClip.FormatString = "F2";
      this.uneHighPctClip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uneHighPctClip.ImeMode")));
      this.uneHighPctClip.Location = ((System.Drawing.Point)(resources.GetObject("uneHighPctClip.Location")));
      this.uneHighPctClip.MaskInput = "nnn.nn";
      this.uneHighPctClip.MaxValue = 100;
      this.uneHighPctClip.MinValue = 0;
      this.uneHighPctClip.Name = "uneHighPctClip";
      this.uneHighPctClip.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
      this.uneHighPctClip.PromptChar = ' ';
      this.uneHighPctClip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uneHighPctClip.RightToLeft")));
      this.uneHighPctClip.Size = ((System.Drawing.Size)(resources.GetObject("uneHighPctClip.Size")));
      this.uneHighPctClip.TabIndex = ((int)(resources.GetObject("uneHighPctClip.TabIndex")));
      this.uneHighPctClip.Visible = ((bool)(resources.GetObject("uneHighPctClip.Visible")));
      this.uneHighPctClip.ValueChanged += new System.EventHandler(this.uneHighPctClip_ValueChanged);
      // 
      // ulHighPctClip
      // 
      this.ulHighPctClip.AccessibleDescription = resources.GetString("ulHighPctClip.AccessibleDescription");
      this.ulHighPctClip.AccessibleName = resources.GetString("ulHighPctClip.AccessibleName");
      this.ulHighPctClip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulHighPctClip.Anchor")));
      this.ulHighPctClip.AutoSize = ((bool)(resources.GetObject("ulHighPctClip.AutoSize")));
      this.ulHighPctClip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulHighPctClip.BackgroundImage")));
      this.ulHighPctClip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulHighPctClip.Dock")));
      this.ulHighPctClip.Enabled = ((bool)(resources.GetObject("ulHighPctClip.Enabled")));
      this.ulHighPctClip.Font = ((System.Drawing.Font)(resources.GetObject("ulHighPctClip.Font")));
      this.ulHighPctClip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulHighPctClip.ImeMode")));
      this.ulHighPctClip.Location = ((System.Drawing.Point)(resources.GetObject("ulHighPctClip.Location")));
      this.ulHighPctClip.Name = "ulHighPctClip";
      this.ulHighPctClip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulHighPctClip.RightToLeft")));
      this.ulHighPctClip.Size = ((System.Drawing.Size)(resources.GetObject("ulHighPctClip.Size")));
      this.ulHighPctClip.TabIndex = ((int)(resources.GetObject("ulHighPctClip.TabIndex")));
      this.ulHighPctClip.Text = resources.GetString("ulHighPctClip.Text");
      this.ulHighPctClip.Visible = ((bool)(resources.GetObject("ulHighPctClip.Visible")));
      // 
      // uneLowPctClip
      // 
      this.uneLowPctClip.AccessibleDescription = resources.GetString("uneLowPctClip.AccessibleDescription");
      this.uneLowPctClip.AccessibleName = resources.GetString("uneLowPctClip.AccessibleName");
      this.uneLowPctClip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uneLowPctClip.Anchor")));
      this.uneLowPctClip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uneLowPctClip.BackgroundImage")));
      this.uneLowPctClip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uneLowPctClip.Dock")));
      this.uneLowPctClip.Enabled = ((bool)(resources.GetObject("uneLowPctClip.Enabled")));
      this.uneLowPctClip.Font = ((System.Drawing.Font)(resources.GetObject("uneLowPctClip.Font")));
      this.uneLowPctClip.FormatString = "F2";
      this.uneLowPctClip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uneLowPctClip.ImeMode")));
      this.uneLowPctClip.Location = ((System.Drawing.Point)(resources.GetObject("uneLowPctClip.Location")));
      this.uneLowPctClip.MaskInput = "nnn.nn";
      this.uneLowPctClip.MaxValue = 100;
      this.uneLowPctClip.MinValue = 0;
      this.uneLowPctClip.Name = "uneLowPctClip";
      this.uneLowPctClip.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
      this.uneLowPctClip.PromptChar = ' ';
      this.uneLowPctClip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uneLowPctClip.RightToLeft")));
      this.uneLowPctClip.Size = ((System.Drawing.Size)(resources.GetObject("uneLowPctClip.Size")));
      this.uneLowPctClip.TabIndex = ((int)(resources.GetObject("uneLowPctClip.TabIndex")));
      this.uneLowPctClip.Visible = ((bool)(resources.GetObject("uneLowPctClip.Visible")));
      this.uneLowPctClip.ValueChanged += new System.EventHandler(this.uneLowPctClip_ValueChanged);
      // 
      // ulLowPctClip
      // 
      this.ulLowPctClip.AccessibleDescription = resources.GetString("ulLowPctClip.AccessibleDescription");
      this.ulLowPctClip.AccessibleName = resources.GetString("ulLowPctClip.AccessibleName");
      this.ulLowPctClip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulLowPctClip.Anchor")));
      this.ulLowPctClip.AutoSize = ((bool)(resources.GetObject("ulLowPctClip.AutoSize")));
      this.ulLowPctClip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulLowPctClip.BackgroundImage")));
      this.ulLowPctClip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulLowPctClip.Dock")));
      this.ulLowPctClip.Enabled = ((bool)(resources.GetObject("ulLowPctClip.Enabled")));
      this.ulLowPctClip.Font = ((System.Drawing.Font)(resources.GetObject("ulLowPctClip.Font")));
      this.ulLowPctClip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulLowPctClip.ImeMode")));
      this.ulLowPctClip.Location = ((System.Drawing.Point)(resources.GetObject("ulLowPctClip.Location")));
      this.ulLowPctClip.Name = "ulLowPctClip";
      this.ulLowPctClip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulLowPctClip.RightToLeft")));
      this.ulLowPctClip.Size = ((System.Drawing.Size)(resources.GetObject("ulLowPctClip.Size")));
      this.ulLowPctClip.TabIndex = ((int)(resources.GetObject("ulLowPctClip.TabIndex")));
      this.ulLowPctClip.Text = resources.GetString("ulLowPctClip.Text");
      this.ulLowPctClip.Visible = ((bool)(resources.GetObject("ulLowPctClip.Visible")));
      // 
      // ulteUnits
      // 
      this.ulteUnits.AccessibleDescription = resources.GetString("ulteUnits.AccessibleDescription");
      this.ulteUnits.AccessibleName = resources.GetString("ulteUnits.AccessibleName");
      this.ulteUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulteUnits.Anchor")));
      this.ulteUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulteUnits.BackgroundImage")));
      this.ulteUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulteUnits.Dock")));
      this.ulteUnits.Enabled = ((bool)(resources.GetObject("ulteUnits.Enabled")));
      this.ulteUnits.Font = ((System.Drawing.Font)(resources.GetObject("ulteUnits.Font")));
      this.ulteUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulteUnits.ImeMode")));
      this.ulteUnits.Location = ((System.Drawing.Point)(resources.GetObject("ulteUnits.Location")));
      this.ulteUnits.Name = "ulteUnits";
      this.ulteUnits.ReadOnly = true;
      this.ulteUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulteUnits.RightToLeft")));
      this.ulteUnits.Size = ((System.Drawing.Size)(resources.GetObject("ulteUnits.Size")));
      this.ulteUnits.TabIndex = ((int)(resources.GetObject("ulteUnits.TabIndex")));
      this.ulteUnits.Text = resources.GetString("ulteUnits.Text");
      this.ulteUnits.Visible = ((bool)(resources.GetObject("ulteUnits.Visible")));
      // 
      // ulUnits
      // 
      this.ulUnits.AccessibleDescription = resources.GetString("ulUnits.AccessibleDescription");
      this.ulUnits.AccessibleName = resources.GetString("ulUnits.AccessibleName");
      this.ulUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulUnits.Anchor")));
      this.ulUnits.AutoSize = ((bool)(resources.GetObject("ulUnits.AutoSize")));
      this.ulUnits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulUnits.BackgroundImage")));
      this.ulUnits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulUnits.Dock")));
      this.ulUnits.Enabled = ((bool)(resources.GetObject("ulUnits.Enabled")));
      this.ulUnits.Font = ((System.Drawing.Font)(resources.GetObject("ulUnits.Font")));
      this.ulUnits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulUnits.ImeMode")));
      this.ulUnits.Location = ((System.Drawing.Point)(resources.GetObject("ulUnits.Location")));
      this.ulUnits.Name = "ulUnits";
      this.ulUnits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulUnits.RightToLeft")));
      this.ulUnits.Size = ((System.Drawing.Size)(resources.GetObject("ulUnits.Size")));
      this.ulUnits.TabIndex = ((int)(resources.GetObject("ulUnits.TabIndex")));
      this.ulUnits.Text = resources.GetString("ulUnits.Text");
      this.ulUnits.Visible = ((bool)(resources.GetObject("ulUnits.Visible")));
      // 
      // ulSaturation
      // 
      this.ulSaturation.AccessibleDescription = resources.GetString("ulSaturation.AccessibleDescription");
      this.ulSaturation.AccessibleName = resources.GetString("ulSaturation.AccessibleName");
      this.ulSaturation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulSaturation.Anchor")));
      this.ulSaturation.AutoSize = ((bool)(resources.GetObject("ulSaturation.AutoSize")));
      this.ulSaturation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulSaturation.BackgroundImage")));
      this.ulSaturation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulSaturation.Dock")));
      this.ulSaturation.Enabled = ((bool)(resources.GetObject("ulSaturation.Enabled")));
      this.ulSaturation.Font = ((System.Drawing.Font)(resources.GetObject("ulSaturation.Font")));
      this.ulSaturation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulSaturation.ImeMode")));
      this.ulSaturation.Location = ((System.Drawing.Point)(resources.GetObject("ulSaturation.Location")));
      this.ulSaturation.Name = "ulSaturation";
      this.ulSaturation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulSaturation.RightToLeft")));
      this.ulSaturation.Size = ((System.Drawing.Size)(resources.GetObject("ulSaturation.Size")));
      this.ulSaturation.TabIndex = ((int)(resources.GetObject("ulSaturation.TabIndex")));
      this.ulSaturation.Text = resources.GetString("ulSaturation.Text");
      this.ulSaturation.Visible = ((bool)(resources.GetObject("ulSaturation.Visible")));
      // 
      // ulHighZ
      // 
      this.ulHighZ.AccessibleDescription = resources.GetString("ulHighZ.AccessibleDescription");
      this.ulHighZ.AccessibleName = resources.GetString("ulHighZ.AccessibleName");
      this.ulHighZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ulHighZ.Anchor")));
      this.ulHighZ.AutoSize = ((bool)(resources.GetObject("ulHighZ.AutoSize")));
      this.ulHighZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ulHighZ.BackgroundImage")));
      this.ulHighZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ulHighZ.Dock")));
      this.ulHighZ.Enabled = ((bool)(resources.GetObject("ulHighZ.Enabled")));
      this.ulHighZ.Font = ((System.Drawing.Font)(resources.GetObject("ulHighZ.Font")));
      this.ulHighZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ulHighZ.ImeMode")));
      this.ulHighZ.Location = ((System.Drawing.Point)(resources.GetObject("ulHighZ.Location")));
      this.ulHighZ.Name = "ulHighZ";
      this.ulHighZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ulHighZ.RightToLeft")));
      this.ulHighZ.Size = ((System.Drawing.Size)(resources.GetObject("ulHighZ.Size")));
      this.ulHighZ.TabIndex = ((int)(resources.GetObject("ulHighZ.TabIndex")));
      this.ulHighZ.Text = resources.GetString("ulHighZ.Text");
      this.ulHighZ.Visible = ((bool)(resources.GetObject("ulHighZ.Visible")));
      // 
      // uneHighZ
      // 
      this.uneHighZ.AccessibleDescription = resources.GetString("uneHighZ.AccessibleDescription");
      this.uneHighZ.AccessibleName = resources.GetString("uneHighZ.AccessibleName");
      this.uneHighZ.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uneHighZ.Anchor")));
      this.uneHighZ.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uneHighZ.BackgroundImage")));
      this.uneHighZ.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uneHighZ.Dock")));
      this.uneHighZ.Enabled = ((bool)(resources.GetObject("uneHighZ.Enabled")));
      this.uneHighZ.Font = ((System.Drawing.Font)(resources.GetObject("uneHighZ.Font")));
      this.uneHighZ.FormatString = "";
      this.uneHighZ.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uneHighZ.ImeMode")));
      this.uneHighZ.Location = ((System.Drawing.Point)(resources.GetObject("uneHighZ.Location")));
      this.uneHighZ.MaskInput = "-n,nnn,nnn,nnn,nnn.nnn";
      this.uneHighZ.MaxValue = 1.79769313486232E+307;
      this.uneHighZ.MinValue = -1.79769313486232E+307;
      this.uneHighZ.Name = "uneHighZ";
      this.uneHighZ.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
      this.uneHighZ.PromptChar = ' ';
      this.uneHighZ.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uneHighZ.RightToLeft")));
      this.uneHighZ.Size = ((System.Drawing.Size)(resources.GetObject("uneHighZ.Size")));
      this.uneHighZ.TabIndex = ((int)(resources.GetObject("uneHighZ.TabIndex")));
      this.uneHighZ.Visible = ((bool)(resources.GetObject("uneHighZ.Visible")));
      this.uneHighZ.ValueChanged += new System.EventHandler(this.uneHighZ_ValueChanged);
      // 
      // ultraComboEditor1
      // 
      this.ultraComboEditor1.AccessibleDescription = resources.GetString("ultraComboEditor1.AccessibleDescription");
      this.ultraComboEditor1.AccessibleName = resources.GetString("ultraComboEditor1.AccessibleName");
      this.ultraComboEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ultraComboEditor1.Anchor")));
      this.ultraComboEditor1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraComboEditor1.BackgroundImage")));
      this.ultraComboEditor1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ultraComboEditor1.Dock")));
      this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditor1.Enabled = ((bool)(resources.GetObject("ultraComboEditor1.Enabled")));
      this.ultraComboEditor1.Font = ((System.Drawing.Font)(resources.GetObject("ultraComboEditor1.Font")));
      this.ultraComboEditor1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraComboEditor1.ImeMode")));
      valueListItem3.DataValue = 0;
      valueListItem3.DisplayText = resources.GetString("valueListItem3.DisplayText");
      valueListItem4.DataValue = 1;
      valueListItem4.DisplayText = resources.GetString("valueListItem4.DisplayText");
      this.ultraComboEditor1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
      this.ultraComboEditor1.Location = ((System.Drawing.Point)(resources.GetObject("ultraComboEditor1.Location")));
      this.ultraComboEditor1.Name = "ultraComboEditor1";
      this.ultraComboEditor1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraComboEditor1.RightToLeft")));
      this.ultraComboEditor1.Size = ((System.Drawing.Size)(resources.GetObject("ultraComboEditor1.Size")));
      this.ultraComboEditor1.TabIndex = ((int)(resources.GetObject("ultraComboEditor1.TabIndex")));
      this.ultraComboEditor1.Text = resources.GetString("ultraComboEditor1.Text");
      this.ultraComboEditor1.Visible = ((bool)(resources.GetObject("ultraComboEditor1.Visible")));
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.AccessibleDescription = resources.GetString("ultraLabel1.AccessibleDescription");
      this.ultraLabel1.AccessibleName = resources.GetString("ultraLabel1.AccessibleName");
      this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ultraLabel1.Anchor")));
      this.ultraLabel1.AutoSize = ((bool)(resources.GetObject("ultraLabel1.AutoSize")));
      this.ultraLabel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraLabel1.BackgroundImage")));
      this.ultraLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ultraLabel1.Dock")));
      this.ultraLabel1.Enabled = ((bool)(resources.GetObject("ultraLabel1.Enabled")));
      this.ultraLabel1.Font = ((System.Drawing.Font)(resources.GetObject("ultraLabel1.Font")));
      this.ultraLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraLabel1.ImeMode")));
      this.ultraLabel1.Location = ((System.Drawing.Point)(resources.GetObject("ultraLabel1.Location")));
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraLabel1.RightToLeft")));
      this.ultraLabel1.Size = ((System.Drawing.Size)(resources.GetObject("ultraLabel1.Size")));
      this.ultraLabel1.TabIndex = ((int)(resources.GetObject("ultraLabel1.TabIndex")));
      this.ultraLabel1.Text = resources.GetString("ultraLabel1.Text");
      this.ultraLabel1.Visible = ((bool)(resources.GetObject("ultraLabel1.Visible")));
      // 
      // ElevationColorControl
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.uceGradation);
      this.Controls.Add(this.ulGradation);
      this.Controls.Add(this.gbColorByElevation);
      this.Controls.Add(this.ultraComboEditor1);
      this.Controls.Add(this.ultraLabel1);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "ElevationColorControl";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Load += new System.EventHandler(this.ElevationColorControl_Load);
      this.BackColorChanged += new System.EventHandler(this.ElevationColorControl_BackColorChanged);
      ((System.ComponentModel.ISupportInitialize)(this.uceGradation)).EndInit();
      this.gbColorByElevation.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uneLowZ)).EndInit();
      this.panelColorBar.ResumeLayout(false);
      this.gbColorTransitionInterval.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uneZInterval)).EndInit();
      this.gbAutoHighLowZ.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uneHighPctClip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uneLowPctClip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ulteUnits)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uneHighZ)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Setting the clip editors here can raise their ValueChanged handlers, so SyncControls and a
    /// first render may run before Load.
    /// </summary>
    public ElevationColorControl() {
      InitializeComponent();
      SetStyle(ControlStyles.SupportsTransparentBackColor,true);
      uneHighPctClip.Value = 0.5;
      uneLowPctClip.Value = 0.5;
    }

    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void uceAutoHighLowZ_CheckedChanged(object sender, EventArgs e) {
      SyncControls();
    }

    private void uceColorTransitionInterval_CheckedChanged(object sender, EventArgs e) {
      SyncControls();
    }

    /// <summary>
    /// This is the single refresh path, and it always ends by rebuilding the legend bitmap.
    /// </summary>
    public void SyncControls() {
      gbAutoHighLowZ.Enabled = uceAutoHighLowZ.Checked;
      uneHighZ.Enabled = !uceAutoHighLowZ.Checked;
      uneLowZ.Enabled = !uceAutoHighLowZ.Checked;
      // Writing uneHighZ and uneLowZ here raises their own ValueChanged handlers, which call
      // SyncControls again.
      if(uceAutoHighLowZ.Checked && m_histogram != null) {
        uneHighZ.Value = m_histogram.UpperPercentClip((double)uneHighPctClip.Value);
        uneLowZ.Value = m_histogram.LowerPercentClip((double)uneLowPctClip.Value);
      }
      gbColorTransitionInterval.Enabled = uceColorTransitionInterval.Checked;
      ulSaturation.Text = "Color Saturation (" + ColorSaturation.ToString("F2") + ")";
      RenderColorBar();
    }

    /// <summary>
    /// Returns false at the first value wider than nMaxWidth and true for an empty array.
    /// </summary>
    private bool ArrayOfDoublesWillFit(Graphics g, Font font, double[] aDoubles, int nMaxWidth, string formatString) {
      foreach(double d in aDoubles) {
        string sValue = d.ToString(formatString);
        SizeF szValue = g.MeasureString(sValue,font);
        if(szValue.Width > nMaxWidth) return false;
      }
      return true;
    }


    /// <summary>
    /// Tries F2, then G4 down to G1, and returns the first format in which every label fits. For
    /// example, 12345.678 is "12345.68" in F2 but "1.235E+04" in G4.
    /// </summary>
    private string ComputeFormatStringForArrayOfDoubles(Graphics g, Font font, double[] aDoubles, int nMaxWidth) {
      if(ArrayOfDoublesWillFit(g,font,aDoubles,nMaxWidth,"F2")) return "F2";
      string formatString;
      for(int i = 4;i > 0;--i) {
        formatString = "G" + i.ToString();
        if(ArrayOfDoublesWillFit(g,font,aDoubles,nMaxWidth,formatString)) return formatString;
      }
      return "G1";
    }

    /// <summary>
    /// Yields one tick per spacing step plus one, with at least two. With a height of 300 and a
    /// spacing of 32 this gives 1 + 9 = 10, and a height of 20 still gives 2.
    /// </summary>
    private int ComputeNumberOfTicks(int height) {
      int nTicks = 1 + (height / m_nApproxTickSpacing);
      if(nTicks < 2) nTicks = 2;
      return nTicks;
    }

    private void RenderColorBar() {

      double dPixelRowPerHueDegree = 1.0; // for continuous-hue gradation
      double dLow = LowZ;
      double dHigh = HighZ;
      bool bValidInputs = false;

      // With the default of 30 hue degrees per interval this is 12 steps for stepped gradation.
      int nHueIntervals = (int)System.Math.Round(360.0 / HueDegreesPerInterval);
      // A zero-width range (low equals high) is invalid unless HighLowZsValid was set in auto
      // mode.
      if(uceAutoHighLowZ.Checked) { //low and high z equal histogram percent clip
        if(m_bZsValid || (m_histogram != null && dLow != dHigh)) bValidInputs = true;
      }
      else { //low and high values equal inputted values
        if(dLow != dHigh) bValidInputs = true;
      }

      Font tickFont = new Font("Courier New",8);
      // Each bar row is shifted down by this many rows so that the labels on the first and last
      // rows are not clipped.
      int tickFontHalfHeightPixRows = tickFont.Height / 2;

      int height = panelColorBar.Height;
      int width = panelColorBar.Width;

      if(UseColorTransitionInterval) {
        if(bValidInputs) {
          double dInterval = ZInterval;
          double hueDegreesRange = dHigh - dLow;
          double intervalRange = hueDegreesRange / dInterval;
          double intervalHueDegreesRange = intervalRange * HueDegreesPerInterval;
          // This is the hue degrees spanned per available pixel row, once the tick font height is
          // kept free.
          dPixelRowPerHueDegree = intervalHueDegreesRange / (panelColorBar.Height - tickFont.Height);
          //if computed dPixelRowPerHueDegree is too large, 
          //then recompute height and width to enable scrolling
          if(dPixelRowPerHueDegree > MaxIntervalDegreesPerPixel) {
            // Grows the bar so that each row spans exactly the maximum. For example, for a range
            // of 0 to 1000 with an interval of 10 there are 100 intervals × 30 = 3000 degrees.
            // With a font height of 13 and a panel of 300 rows that is 10.45 per row, so the
            // height becomes 13 + 600 = 613, capped at MaxScrollableColorBarHeight.
            double dTemp = tickFont.Height + (intervalHueDegreesRange / MaxIntervalDegreesPerPixel);
            if(System.Math.Round(dTemp) > MaxScrollableColorBarHeight) {
              height = MaxScrollableColorBarHeight;
            }
            else {
              height = (int)System.Math.Round(dTemp);
            }
            dPixelRowPerHueDegree = (intervalHueDegreesRange / (height - tickFont.Height));
            // Leaves room for the vertical scroll bar that the taller image causes in
            // panelColorBar.
            width = (panelColorBar.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth);
          }
        }
        else { //( !bValidInputs )
          // In interval mode, invalid inputs show only a grey bitmap with no bar or ticks; in the
          // other mode the bar is still drawn, just without ticks.
          Bitmap initialBitmap = new Bitmap(width,height);
          Graphics g = Graphics.FromImage(initialBitmap);
          g.FillRectangle(Brushes.Gainsboro,0,0,initialBitmap.Width,initialBitmap.Height);
          upbLegend.Image = initialBitmap;
          return;
        }
      }

      Bitmap colorBarBitmap = new Bitmap(width,height);
      Graphics graphics = Graphics.FromImage(colorBarBitmap);
      graphics.FillRectangle(Brushes.Gainsboro,0,0,width,height);

      // The font height is reserved, half above and half below the bar.
      int colorBarHeight = height - tickFont.Height;

      ColorBarTransformer transformer = UseColorTransitionInterval
          ? new ColorBarTransformer(colorBarHeight,dLow,dHigh,dPixelRowPerHueDegree)
          : new ColorBarTransformer(colorBarHeight,dLow,dHigh);

      for(int row = 0;row < colorBarHeight;++row) {
        double dHue = (GradationMethod == eGradationMethod.eContinuousGradation) ?
              transformer.HueFromPixelRow(row) :
              transformer.HueFromPixelRow(row,nHueIntervals);
        // The value is fixed at 0.8, and only hue and the saturation slider vary.
        Color color = ColorUtil.HSVtoRGB((float)dHue,(float)ColorSaturation,.8F);
        for(int col = 0;col < m_nColorBarWidth;++col)
          colorBarBitmap.SetPixel(col,row + tickFontHalfHeightPixRows,color);
      }
      if(bValidInputs) {
        double[] aTickLabels = new double[ComputeNumberOfTicks(colorBarHeight)];
        // Tick rows are evenly spaced over the bar. For example, 287 rows with 10 ticks gives a
        // spacing of 31.89.
        double colorBarTickSpacing = colorBarHeight / (aTickLabels.Length - 1.0);
        for(int i = 0;i < aTickLabels.Length - 1;++i)
          aTickLabels[i] = transformer.ZfromPixelRow((int)System.Math.Round(i * colorBarTickSpacing));
        // The last label is set to dLow directly instead of converting row colorBarHeight, which
        // is one past the last painted row.
        aTickLabels[aTickLabels.Length - 1] = dLow;
        // must format all aTickLabels with the same format string
        string tickLabelFormat = ComputeFormatStringForArrayOfDoubles(graphics,tickFont,aTickLabels,width - (m_nColorBarWidth + 1));
        // The labels were measured against the width to the right of the axis line drawn here, one
        // pixel past the bar.
        Pen tickPen = new Pen(Color.Black);
        graphics.DrawLine(tickPen,m_nColorBarWidth,0,m_nColorBarWidth,height);
        foreach(double aTickLabel in aTickLabels) {
          double tickLabel = (double)aTickLabel;
          // there are tickFontHalfHeightPixRows extra pix rows at the top of colorBarBitmap
          int row = transformer.PixelRowFromZ(tickLabel) + tickFontHalfHeightPixRows;
          // Each tick is 5 pixels wide and centred on the axis line.
          graphics.DrawLine(
              tickPen,m_nColorBarWidth - 2,row,m_nColorBarWidth + 2,row);
          // Subtracting the half font height centres the label text vertically on its tick.
          graphics.DrawString(
              tickLabel.ToString(tickLabelFormat),tickFont,Brushes.Black,
              m_nColorBarWidth + 3,row - tickFontHalfHeightPixRows);
        }
      }
      upbLegend.Image = colorBarBitmap;
    }


    public string Units {
      get { return ulteUnits.Text; }
      set { ulteUnits.Text = value; }
    }

    public eGradationMethod GradationMethod {
      get {
        // Casts the selected item's DataValue, which is 0 or 1 in the designer's list.
        return (eGradationMethod)uceGradation.SelectedItem.DataValue;
      }
      set {
        // A value with no matching item leaves the selection unchanged.
        foreach(Infragistics.Win.ValueListItem vli in uceGradation.Items)
          if(value == (eGradationMethod)vli.DataValue) {
            uceGradation.SelectedItem = vli;
            break;
          }
      }
    }

    public double HighZ {
      get { return (double)uneHighZ.Value; }
      set { uneHighZ.Value = value; }
    }

	public bool AutoClip {
		get { return uceAutoHighLowZ.Checked; }
		set { uceAutoHighLowZ.Checked = value; }
	}

    public double HighPercentClip {
      get { return (double)uneHighPctClip.Value; }
      set { uneHighPctClip.Value = value; }
    }

    public double LowPercentClip {
      get { return (double)uneLowPctClip.Value; }
      set { uneLowPctClip.Value = value; }
    }

    public bool UseColorTransitionInterval {
      get { return uceColorTransitionInterval.Checked; }
      set { uceColorTransitionInterval.Checked = value; }
    }

    public double ZInterval {
      get { return (double)uneZInterval.Value; }
      set { uneZInterval.Value = value; }
    }

    public double ColorSaturation {
      // The slider value is divided by 100, so the designer's initial 60 gives a saturation of
      // 0.60, shown as "0.60" in the label.
      get { return ((double)usbSaturation.Value / 100.0); }
      set {
        if(value > 100.0)
          value = 100.0;
        else if(value < 0.0)
          value = 0.0;
        usbSaturation.Value = (int)System.Math.Round(value * 100.0);
      }
    }

    public double LowZ {
      get { return (double)uneLowZ.Value; }
      set { uneLowZ.Value = value; }
    }

    /// <summary>
    /// Used by SyncControls in auto mode to turn the percent clips into HighZ and LowZ.
    /// </summary>
    public Utilities.Histogram Histogram {
      get { return m_histogram; }
      set { m_histogram = value; }
    }

    /// <summary>
    /// When true, auto mode counts the range as valid even with no histogram or with equal highs
    /// and lows.
    /// </summary>
    public bool HighLowZsValid {
      get { return m_bZsValid; }
      set { m_bZsValid = value; }
    }

    public int ColorBarWidth {
      get { return m_nColorBarWidth; }
      // Values outside 1 to upbLegend.Width − 1 are silently ignored.
      set { if(value > 0 && value < upbLegend.Width) m_nColorBarWidth = value; }
    }

    public int TickSpacingHint {
      get { return m_nApproxTickSpacing; }
      set { m_nApproxTickSpacing = value; }
    }

    public double MaxIntervalDegreesPerPixel {
      get { return m_dMaxIntervalHueDegreesPerPixel; }
      set { m_dMaxIntervalHueDegreesPerPixel = value; }
    }

    public int MaxScrollableColorBarHeight {
      get { return m_nMaxScrollableColorBarHeight; }
      set { m_nMaxScrollableColorBarHeight = value; }
    }

    public double HueDegreesPerInterval {
      get { return m_dHueDegreesPerInterval; }
      // Only positive values are kept, so 360 divided by this value in RenderColorBar stays
      // finite.
      set { if(value > 0) m_dHueDegreesPerInterval = value; }
    }

    private void uneHighZ_ValueChanged(object sender, EventArgs e) {
      SyncControls();
    }

    private void uneHighPctClip_ValueChanged(object sender,EventArgs e) {
      SyncControls();
    }

    private void uneLowPctClip_ValueChanged(object sender,EventArgs e) {
      SyncControls();
    }

    private void uceGradation_ValueChanged(object sender, EventArgs e) {
      SyncControls();
    }

    private void uneLowZ_ValueChanged(object sender, EventArgs e) {
      SyncControls();
    }

    private void uneZInterval_ValueChanged(object sender, EventArgs e) {
      SyncControls();
    }

    private void ElevationColorControl_Load(object sender, EventArgs e) {
      // Pins the legend to the panel's top-left corner before the first render triggered from
      // Load.
      upbLegend.Location = new Point(0);
      SyncControls();
    }

    private void ElevationColorControl_BackColorChanged(object sender, EventArgs e) {
    }

    private void usbSaturation_Scroll(object sender, ScrollEventArgs e) {
    }

    private void usbSaturation_ValueChanged(object sender,EventArgs e) {
      SyncControls();
    }
  }
}
