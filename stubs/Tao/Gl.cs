// Stand-in for Tao.OpenGl.Gl: the OpenGL 1.1 calls PointVue makes, bound to Mesa's libGL.so.1.
namespace Tao.OpenGl
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// OpenGL functions and constants, called straight into the system's libGL.
	/// </summary>
	public static class Gl
	{
		private const string LIB = "libGL.so.1";

		public const int GL_NO_ERROR = 0;
		public const int GL_POINTS = 0x0000;
		public const int GL_LINES = 0x0001;
		public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
		public const int GL_COLOR_BUFFER_BIT = 0x00004000;
		public const int GL_LIST_BIT = 0x00020000;
		public const int GL_LESS = 0x0201;
		public const int GL_ALWAYS = 0x0207;
		public const int GL_FRONT = 0x0404;
		public const int GL_BACK = 0x0405;
		public const int GL_FRONT_AND_BACK = 0x0408;
		public const int GL_DEPTH_TEST = 0x0B71;
		public const int GL_MODELVIEW_MATRIX = 0x0BA6;
		public const int GL_PROJECTION_MATRIX = 0x0BA7;
		public const int GL_COLOR_LOGIC_OP = 0x0BF2;
		public const int GL_UNPACK_ROW_LENGTH = 0x0CF2;
		public const int GL_UNPACK_SKIP_ROWS = 0x0CF3;
		public const int GL_UNPACK_SKIP_PIXELS = 0x0CF4;
		public const int GL_PACK_ROW_LENGTH = 0x0D02;
		public const int GL_UNSIGNED_BYTE = 0x1401;
		public const int GL_FLOAT = 0x1406;
		public const int GL_XOR = 0x1506;
		public const int GL_MODELVIEW = 0x1700;
		public const int GL_PROJECTION = 0x1701;
		public const int GL_DEPTH_COMPONENT = 0x1902;
		public const int GL_RGBA = 0x1908;
		public const int GL_LINE = 0x1B01;

		[DllImport(LIB)] public static extern void glBegin(int mode);
		[DllImport(LIB)] public static extern void glEnd();
		[DllImport(LIB)] public static extern void glCallLists(int n, int type, string lists);
		[DllImport(LIB)] public static extern void glClear(int mask);
		[DllImport(LIB)] public static extern void glClearColor(float red, float green, float blue, float alpha);
		[DllImport(LIB)] public static extern void glClearDepth(double depth);
		[DllImport(LIB)] public static extern void glColor3f(float red, float green, float blue);
		[DllImport(LIB)] public static extern void glColor3fv(float[] v);
		[DllImport(LIB)] public static extern void glColor4fv(float[] v);
		[DllImport(LIB)] public static extern void glColorMask(byte red, byte green, byte blue, byte alpha);
		[DllImport(LIB)] public static extern void glDepthFunc(int func);
		[DllImport(LIB)] public static extern void glDepthMask(byte flag);
		[DllImport(LIB)] public static extern void glDisable(int cap);
		[DllImport(LIB)] public static extern void glEnable(int cap);
		[DllImport(LIB)] public static extern void glDrawBuffer(int mode);
		[DllImport(LIB)] public static extern void glReadBuffer(int mode);
		[DllImport(LIB)] public static extern void glDrawPixels(int width, int height, int format, int type, float[] pixels);
		[DllImport(LIB)] public static extern void glDrawPixels(int width, int height, int format, int type, byte[] pixels);
		[DllImport(LIB)] public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, float[] pixels);
		[DllImport(LIB)] public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, byte[] pixels);
		[DllImport(LIB)] public static extern void glFinish();
		[DllImport(LIB)] public static extern void glFlush();
		[DllImport(LIB)] public static extern int glGenLists(int range);
		[DllImport(LIB)] public static extern int glGetError();
		[DllImport(LIB)] public static extern void glGetDoublev(int pname, double[] parameters);
		[DllImport(LIB)] public static extern void glGetIntegerv(int pname, out int parameter);
		[DllImport(LIB)] public static extern void glLineWidth(float width);
		[DllImport(LIB)] public static extern void glListBase(int listBase);
		[DllImport(LIB)] public static extern void glLoadIdentity();
		[DllImport(LIB)] public static extern void glLogicOp(int opcode);
		[DllImport(LIB)] public static extern void glMatrixMode(int mode);
		[DllImport(LIB)] public static extern void glPixelStorei(int pname, int param);
		[DllImport(LIB)] public static extern void glPointSize(float size);
		[DllImport(LIB)] public static extern void glPolygonMode(int face, int mode);
		[DllImport(LIB)] public static extern void glPopAttrib();
		[DllImport(LIB)] public static extern void glPushAttrib(int mask);
		[DllImport(LIB)] public static extern void glPopMatrix();
		[DllImport(LIB)] public static extern void glPushMatrix();
		[DllImport(LIB)] public static extern void glRasterPos2i(int x, int y);
		[DllImport(LIB)] public static extern void glRasterPos3f(float x, float y, float z);
		[DllImport(LIB)] public static extern void glRectiv(int[] v1, int[] v2);
		[DllImport(LIB)] public static extern void glRotated(double angle, double x, double y, double z);
		[DllImport(LIB)] public static extern void glTranslated(double x, double y, double z);
		[DllImport(LIB)] public static extern void glTranslatef(float x, float y, float z);
		[DllImport(LIB)] public static extern void glVertex3f(float x, float y, float z);
		[DllImport(LIB)] public static extern void glVertex3fv(float[] v);
		[DllImport(LIB)] public static extern void glViewport(int x, int y, int width, int height);
	}
}
