/*
 * Holds compile-time string constants for this assembly: its name, product and description text,
 * build configuration, resource base name, and the full names of two design-time assemblies.
 */
using System;
using System.Reflection;
using System.Resources;
		
internal class AssemblyRef
{
    /// <summary>
    /// Kept identical to AssemblyName.
    /// </summary>
    internal const string BinderAssemblyName = "Infragistics.Win.UltraWinGrid.v6.2";
    internal const string AssemblyName = "Infragistics.Win.UltraWinGrid.v6.2";

    internal const string AssemblyProduct = "Infragistics.Win.UltraWinGrid";
    internal const string AssemblyDescriptionBase = "Infragistics UltraGrid control class library";

    internal const string Configuration = "Release";

    internal const string ProductTitleSuffix = "";

    
    
    /// <summary>
    /// Root name of the assembly's localized strings resource.
    /// </summary>
    public const string BaseResourceName	=	"Infragistics.Win.UltraWinGrid.strings";
	
	private const string AssemblyPrefix		=	"Infragistics";
	
	/// <summary>
	/// A full assembly display name with version, culture and public key token, the form used to
	/// load an assembly by name.
	/// </summary>
	public const string Design = "Infragistics.Win.UltraWinGrid.v6.2.Design, Version=6.2.20062.1038, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	
	public const string FormulaBuilderDesign = "Infragistics.Win.UltraWinCalcManager.v6.2.FormulaBuilder, Version=6.2.20062.1038, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
}
