/*
 * Collects string constants naming the SAS application, its parameter lists, an XC environment
 * name and a settings-file extension.
 */
namespace CALTEVO.iDEMSLib.SAS
{
	public class SASConstants
	{
		
		public const string SASAppName					= "Stereo Annotation System";
		public const string PVFeatureConversionRulesList = "Feature Conversion Rules";
		public const string XCStereoReviewEditName		= "StereoReviewEdit XC";
		public const string PVCADSpecificRulesList		= "CAD Specific Rules";
		public const string UstnCADSettingsExtension	= ".ustn";
		public SASConstants()
		{
		}
	}
}
