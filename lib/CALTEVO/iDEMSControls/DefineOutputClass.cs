/*
 * Holds a numbered, named output class and whether it is selected; the constructor sets all three
 * public fields.
 */
using System.Windows.Forms;

using CALTEVO.Repository.Shared;

namespace CALTEVO.iDEMSControls
{
	/// <summary>
    /// This class represents the ouputs that CALTEVO generates.
	/// </summary>
	public class DefineOutputClass
	{
        /// <summary>
        /// Namespace-qualified name of this type, kept as a string.
        /// </summary>
        public const string TypeName = "CALTEVO.iDEMSControls.DefineOutputClass";

		public int ClassNum;
		public string ClassName="";
		public bool Selected=true;

		public DefineOutputClass(int ClassNum, string ClassName, bool Selected)
		{
			this.ClassNum = ClassNum;
			this.ClassName = ClassName;
			this.Selected = Selected;
		}
	}
}
