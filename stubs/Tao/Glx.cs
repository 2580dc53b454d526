// Part of the Tao stand-in: the GLX and Xlib calls that put an OpenGL context on an X11 window.
namespace Tao.Platform.Windows
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// GLX (Mesa's libGL.so.1) and Xlib (libX11.so.6) functions used by the Tao stand-in.
	/// </summary>
	internal static class Glx
	{
		public const int GLX_RGBA = 4;
		public const int GLX_DOUBLEBUFFER = 5;
		public const int GLX_RED_SIZE = 8;
		public const int GLX_GREEN_SIZE = 9;
		public const int GLX_BLUE_SIZE = 10;
		public const int GLX_DEPTH_SIZE = 12;
		public const int GLX_STENCIL_SIZE = 13;
		public const int GLX_ACCUM_RED_SIZE = 14;
		public const int GLX_ACCUM_GREEN_SIZE = 15;
		public const int GLX_ACCUM_BLUE_SIZE = 16;

		[DllImport("libGL.so.1")] public static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
		[DllImport("libGL.so.1")] public static extern IntPtr glXCreateContext(IntPtr display, IntPtr visualInfo, IntPtr shareList, bool direct);
		[DllImport("libGL.so.1")] public static extern void glXDestroyContext(IntPtr display, IntPtr context);
		[DllImport("libGL.so.1")] public static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
		[DllImport("libGL.so.1")] public static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
		[DllImport("libGL.so.1")] public static extern IntPtr glXGetCurrentContext();
		[DllImport("libGL.so.1")] public static extern IntPtr glXGetCurrentDrawable();
		[DllImport("libGL.so.1")] public static extern IntPtr glXGetCurrentDisplay();
		[DllImport("libGL.so.1")] public static extern void glXUseXFont(IntPtr font, int first, int count, int listBase);

		[DllImport("libX11.so.6")] public static extern IntPtr XCreateColormap(IntPtr display, IntPtr window, IntPtr visual, int alloc);
		[DllImport("libX11.so.6")] public static extern void XFreeColormap(IntPtr display, IntPtr colormap);
		[DllImport("libX11.so.6")] public static extern int XFree(IntPtr data);
		[DllImport("libX11.so.6")] public static extern IntPtr XLoadQueryFont(IntPtr display, string name);
		[DllImport("libX11.so.6")] public static extern void XFreeFont(IntPtr display, IntPtr fontStruct);
	}
}
