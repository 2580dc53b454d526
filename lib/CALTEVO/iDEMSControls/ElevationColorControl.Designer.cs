namespace CALTEVO.iDEMSControls
{
  partial class ElevationColorControl
  {
    private Infragistics.Win.Misc.UltraLabel ulGradation;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor uceGradation;
    private System.Windows.Forms.GroupBox gbColorByElevation;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneHighZ;
    private Infragistics.Win.Misc.UltraLabel ulHighZ;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneLowZ;
    private Infragistics.Win.Misc.UltraLabel ulLowZ;
    private Infragistics.Win.Misc.UltraLabel ulUnits;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ulteUnits;
    private System.Windows.Forms.GroupBox gbAutoHighLowZ;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceAutoHighLowZ;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneHighPctClip;
    private Infragistics.Win.Misc.UltraLabel ulHighPctClip;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneLowPctClip;
    private Infragistics.Win.Misc.UltraLabel ulLowPctClip;
    private System.Windows.Forms.GroupBox gbColorTransitionInterval;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceColorTransitionInterval;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneZInterval;
    private Infragistics.Win.Misc.UltraLabel ulZInterval;
    private QuaneRex.Histogram m_histogram = null;
    private bool m_bZsValid = false;
    private Infragistics.Win.UltraWinEditors.UltraPictureBox upbLegend;
    private System.Windows.Forms.Panel panelColorBar;
    private Infragistics.Win.Misc.UltraLabel ulSaturation;
    private Infragistics.Win.UltraWinScrollBar.UltraScrollBar usbSaturation;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private int m_nColorBarWidth = 32;
    private int m_nApproxTickSpacing = 32;
    private double m_dMaxIntervalHueDegreesPerPixel = 5.0;
    private double m_dHueDegreesPerInterval = 30.0;
    private int m_nMaxScrollableColorBarHeight = 10000;

  }
}
