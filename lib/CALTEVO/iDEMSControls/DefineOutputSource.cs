/*
 * Holds a source number and a selection flag, both set by the only constructor.
 */
using System.Windows.Forms;

using CALTEVO.Repository.Shared;

namespace CALTEVO.iDEMSControls
{
	public class DefineOutputSource
	{
        /// <summary>
        /// Namespace-qualified name of this type as a string.
        /// </summary>
        public const string TypeName = "CALTEVO.iDEMSControls.DefineOutputSource";

		public int SourceNum;
		public bool Selected=true;

		public DefineOutputSource(int SourceNum, bool Selected)
		{
			this.SourceNum = SourceNum;
			this.Selected = Selected;
		}
	}
}
