// Stand-in for Tao.Platform.Windows.Wgl: the WGL calls PointVue makes, done with GLX (the device context is the current GLX drawable).
namespace Tao.Platform.Windows
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using Tao.OpenGl;

	/// <summary>
	/// WGL functions over GLX.
	/// </summary>
	public static class Wgl
	{
		public const int WGL_FONT_POLYGONS = 1;
		private const int OBJ_FONT = 6;

		private const int UNIT_POINT = 3;
		private const int STYLE_BOLD = 1;
		private const int STYLE_ITALIC = 2;

		[DllImport("gdi32.dll")] private static extern IntPtr GetCurrentObject(IntPtr deviceContext, int objectType);
		[DllImport("gdiplus.dll")] private static extern int GdipGetFamily(IntPtr font, out IntPtr family);
		[DllImport("gdiplus.dll", CharSet = CharSet.Unicode)] private static extern int GdipGetFamilyName(IntPtr family, StringBuilder name, int language);
		[DllImport("gdiplus.dll")] private static extern int GdipDeleteFontFamily(IntPtr family);
		[DllImport("gdiplus.dll")] private static extern int GdipGetFontSize(IntPtr font, out float size);
		[DllImport("gdiplus.dll")] private static extern int GdipGetFontUnit(IntPtr font, out int unit);
		[DllImport("gdiplus.dll")] private static extern int GdipGetFontStyle(IntPtr font, out int style);

		/// <summary>
		/// The drawable of the current OpenGL context, which stands for its device context.
		/// </summary>
		public static IntPtr wglGetCurrentDC()
		{
			return Glx.glXGetCurrentDrawable();
		}

		/// <summary>
		/// Makes display lists listBase.. of the glyph bitmaps first.. of the font selected into the device context: the X core
		/// font of that family, weight, slant and size, or the server's "fixed" font where the X server has no such font.
		/// </summary>
		public static bool wglUseFontBitmaps(IntPtr deviceContext, int first, int count, int listBase)
		{
			IntPtr display = Glx.glXGetCurrentDisplay();
			if(display == IntPtr.Zero)
			{
				return false;
			}
			IntPtr fontInfo = IntPtr.Zero;
			IntPtr font = GetCurrentObject(deviceContext, OBJ_FONT);
			IntPtr family;
			float size;
			int unit, style;
			StringBuilder name = new StringBuilder(32);
			if(font != IntPtr.Zero && GdipGetFamily(font, out family) == 0)
			{
				if(GdipGetFamilyName(family, name, 0) == 0 && GdipGetFontSize(font, out size) == 0
					&& GdipGetFontUnit(font, out unit) == 0 && GdipGetFontStyle(font, out style) == 0)
				{
					// Under Mono a font handle is the GDI+ font; X names the size in points (tenths) or in pixels.
					string sizes = unit == UNIT_POINT ? "*-" + (int) Math.Round(size * 10) : (int) Math.Round(size) + "-*";
					fontInfo = Glx.XLoadQueryFont(display, String.Format("-*-{0}-{1}-{2}-normal--{3}-*-*-*-*-iso8859-1",
						name, (style & STYLE_BOLD) != 0 ? "bold" : "medium", (style & STYLE_ITALIC) != 0 ? "i" : "r", sizes));
				}
				GdipDeleteFontFamily(family);
			}
			if(fontInfo == IntPtr.Zero)
			{
				fontInfo = Glx.XLoadQueryFont(display, "fixed");
			}
			if(fontInfo == IntPtr.Zero)
			{
				return false;
			}
			// XFontStruct starts with ext_data, then the font id.
			Glx.glXUseXFont(Marshal.ReadIntPtr(fontInfo, IntPtr.Size), first, count, listBase);
			// Mesa flags each blank glyph (space, unused codes) as GL_OUT_OF_MEMORY, yet makes all the lists.
			Gl.glGetError();
			Glx.XFreeFont(display, fontInfo);
			return true;
		}
	}
}
