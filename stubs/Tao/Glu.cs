// Stand-in for Tao.OpenGl.Glu: the GLU calls PointVue makes, bound to Mesa's libGLU.so.1.
namespace Tao.OpenGl
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// GLU functions, called straight into the system's libGLU.
	/// </summary>
	public static class Glu
	{
		private const string LIB = "libGLU.so.1";

		[DllImport(LIB)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
		[DllImport(LIB)] public static extern void gluOrtho2D(double left, double right, double bottom, double top);
		[DllImport(LIB)] public static extern int gluUnProject(double winX, double winY, double winZ,
			double[] model, double[] proj, int[] view, out double objX, out double objY, out double objZ);
	}
}
