// Stand-in for Tao.Platform.Windows.SimpleOpenGlControl: a control drawn by OpenGL through a GLX context on its X11 window (Mono's X11 WinForms driver).
namespace Tao.Platform.Windows
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Tao.OpenGl;

	/// <summary>
	/// A control whose window gets a double-buffered GLX visual with the requested buffers, and an OpenGL context on it.
	/// </summary>
	public class SimpleOpenGlControl : UserControl
	{
		private byte m_accumBits = 0;
		private byte m_colorBits = 32;
		private byte m_depthBits = 16;
		private byte m_stencilBits = 0;
		private bool m_autoCheckErrors = false;
		private bool m_autoFinish = false;
		private bool m_autoMakeCurrent = true;
		private bool m_autoSwapBuffers = true;
		private IntPtr m_display;		// Mono's X display connection.
		private IntPtr m_visualInfo;	// XVisualInfo chosen for the window.
		private IntPtr m_colormap;
		private IntPtr m_context;

		public SimpleOpenGlControl()
		{
			// OpenGL paints every pixel: no background erase, no off-screen buffer of WinForms.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, false);
		}

		public byte AccumBits { get { return m_accumBits; } set { m_accumBits = value; } }
		public byte ColorBits { get { return m_colorBits; } set { m_colorBits = value; } }
		public byte DepthBits { get { return m_depthBits; } set { m_depthBits = value; } }
		public byte StencilBits { get { return m_stencilBits; } set { m_stencilBits = value; } }
		public bool AutoCheckErrors { get { return m_autoCheckErrors; } set { m_autoCheckErrors = value; } }
		public bool AutoFinish { get { return m_autoFinish; } set { m_autoFinish = value; } }
		public bool AutoMakeCurrent { get { return m_autoMakeCurrent; } set { m_autoMakeCurrent = value; } }
		public bool AutoSwapBuffers { get { return m_autoSwapBuffers; } set { m_autoSwapBuffers = value; } }

		/// <summary>
		/// Creates the OpenGL context on the control's window and makes it current.
		/// </summary>
		public void InitializeContexts()
		{
			IntPtr window = Handle;
			m_context = Glx.glXCreateContext(m_display, m_visualInfo, IntPtr.Zero, true);
			if(m_context == IntPtr.Zero)
			{
				throw new InvalidOperationException("Unable to create an OpenGL rendering context.");
			}
			MakeCurrent();
		}

		/// <summary>
		/// Releases the OpenGL context.
		/// </summary>
		public void DestroyContexts()
		{
			if(m_context != IntPtr.Zero)
			{
				if(Glx.glXGetCurrentContext() == m_context)
				{
					Glx.glXMakeCurrent(m_display, IntPtr.Zero, IntPtr.Zero);
				}
				Glx.glXDestroyContext(m_display, m_context);
				m_context = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Makes the control's context the current one of this thread, drawing into its window.
		/// </summary>
		public void MakeCurrent()
		{
			if(!Glx.glXMakeCurrent(m_display, Handle, m_context))
			{
				throw new InvalidOperationException("Unable to make the OpenGL rendering context current.");
			}
		}

		/// <summary>
		/// Shows the back buffer.
		/// </summary>
		public void SwapBuffers()
		{
			Glx.glXSwapBuffers(m_display, Handle);
		}

		/// <summary>
		/// Creates the X11 window with a GLX visual: Mono's X11 driver takes the visual and colormap of its client windows from
		/// two static fields while they are set.
		/// </summary>
		protected override void CreateHandle()
		{
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
			m_display = (IntPtr) x11.GetField("DisplayHandle", flags).GetValue(null);
			if(m_visualInfo == IntPtr.Zero)
			{
				int color = Math.Min(8, m_colorBits / 3);
				int accum = m_accumBits / 4;
				int[] attributes = { Glx.GLX_RGBA, Glx.GLX_DOUBLEBUFFER, Glx.GLX_RED_SIZE, color, Glx.GLX_GREEN_SIZE, color,
					Glx.GLX_BLUE_SIZE, color, Glx.GLX_DEPTH_SIZE, m_depthBits, Glx.GLX_STENCIL_SIZE, m_stencilBits,
					Glx.GLX_ACCUM_RED_SIZE, accum, Glx.GLX_ACCUM_GREEN_SIZE, accum, Glx.GLX_ACCUM_BLUE_SIZE, accum, 0 };
				m_visualInfo = Glx.glXChooseVisual(m_display, (int) x11.GetField("ScreenNo", flags).GetValue(null), attributes);
				if(m_visualInfo == IntPtr.Zero)
				{
					throw new InvalidOperationException("No GLX visual has the requested buffers.");
				}
				m_colormap = Glx.XCreateColormap(m_display, (IntPtr) x11.GetField("RootWindow", flags).GetValue(null),
					Marshal.ReadIntPtr(m_visualInfo), 0);
			}
			FieldInfo visual = x11.GetField("CustomVisual", flags);
			FieldInfo colormap = x11.GetField("CustomColormap", flags);
			visual.SetValue(null, Marshal.ReadIntPtr(m_visualInfo));
			colormap.SetValue(null, m_colormap);
			try
			{
				base.CreateHandle();
			}
			finally
			{
				visual.SetValue(null, IntPtr.Zero);
				colormap.SetValue(null, IntPtr.Zero);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(m_context == IntPtr.Zero)
			{
				base.OnPaint(e);
				return;
			}
			if(m_autoMakeCurrent)
			{
				MakeCurrent();
			}
			base.OnPaint(e);
			if(m_autoFinish)
			{
				Gl.glFinish();
			}
			if(m_autoCheckErrors)
			{
				int error = Gl.glGetError();
				if(error != Gl.GL_NO_ERROR)
				{
					throw new InvalidOperationException("OpenGL error 0x" + error.ToString("X"));
				}
			}
			if(m_autoSwapBuffers)
			{
				SwapBuffers();
			}
		}

		/// <summary>
		/// Releases the context while its window still exists (Mono destroys the window before Dispose); a context
		/// outlives a window that is made anew.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if(!RecreatingHandle)
			{
				DestroyContexts();
			}
			base.OnHandleDestroyed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				DestroyContexts();
			}
			base.Dispose(disposing);
			if(disposing && m_visualInfo != IntPtr.Zero)
			{
				Glx.XFreeColormap(m_display, m_colormap);
				Glx.XFree(m_visualInfo);
				m_visualInfo = IntPtr.Zero;
			}
		}
	}
}
