/*
 * Declares command parameters and their collection, which a command definition exposes as
 * CommandParameters and which is filled by Create and emptied by Clear.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Command Parameter
	/// </summary>
	public interface IGCCommandParameter
	{
		int ID {get;}
		int Index {get;}
		string Switch {get; set;}
		GCParameterSource Source {get; set;}
		GCMissingParameterAction MissingAction {get; set;}
		GCParameterType Type {get; set;}
		GCPhysicalFileType PhysicalFileType {get; set;}
		string ExtendedInfoName {get; set;}
		string[] ExtendedInfoFieldNames {get; set;}
		string EncloseFieldString {get; set;}
		string FieldDelimiter {get; set;}
		string EncloseParameterString {get; set;}
		int FloatPrecision {get; set;}
	}

	/// <summary>
	/// Specialized typed collection for IGCCommandParameter
	/// </summary>
	public interface IGCCommandParametersCollection : IEnumerable
	{
		IGCCommandParameter this[int index] {get;}
		int Count {get;}
		/// <summary>
		/// Create takes no arguments, so each new parameter is configured afterwards through its
		/// setters, while ID and Index stay read-only.
		/// </summary>
		IGCCommandParameter Create();
		void Clear();
	}
}
