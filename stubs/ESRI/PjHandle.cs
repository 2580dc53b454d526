// Stand-in for ESRI MapObjects 2: owner of one PROJ object (PJ*), destroyed with proj_destroy.
using System;
using Microsoft.Win32.SafeHandles;

namespace ESRI.MapObjects2.Core
{
	internal class PjHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		private PjHandle() : base(true)
		{
		}

		protected override bool ReleaseHandle()
		{
			Proj.proj_destroy(handle);
			return true;
		}
	}
}
