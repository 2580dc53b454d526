using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CALTEVO.PointVue.EnumWindows
{
	/// <summary>
	/// A window found by walking the window z-order and parent chain (user32).
	/// </summary>
	public class EnumWindowsItem
	{
		/// <summary>
		/// GetAncestor flag: the parent window.
		/// </summary>
		public const int GA_PARENT = 1;

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int Left, Top, Right, Bottom;
		}

		[DllImport("user32.dll", EntryPoint = "GetWindow")]
		private static extern IntPtr NativeGetWindow(IntPtr hWnd, int cmd);
		[DllImport("user32.dll", EntryPoint = "GetAncestor")]
		private static extern IntPtr NativeGetAncestor(IntPtr hWnd, int flags);
		[DllImport("user32.dll")]
		private static extern bool IsWindowVisible(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

		private IntPtr hWnd;

		public EnumWindowsItem(IntPtr hWnd)
		{
			this.hWnd = hWnd;
		}

		private static EnumWindowsItem FromHandle(IntPtr hWnd)
		{
			return (IntPtr.Zero == hWnd) ? null : new EnumWindowsItem(hWnd);
		}

		/// <summary>
		/// The window in relation cmd (GW_*) to this one, or null.
		/// </summary>
		public EnumWindowsItem GetWindow(int cmd)
		{
			return FromHandle(NativeGetWindow(hWnd, cmd));
		}

		/// <summary>
		/// The ancestor (GA_*) of this window, or null.
		/// </summary>
		public EnumWindowsItem GetAncestor(int flags)
		{
			return FromHandle(NativeGetAncestor(hWnd, flags));
		}

		public bool Visible
		{
			get { return IsWindowVisible(hWnd); }
		}

		/// <summary>
		/// The window's bounds on the screen.
		/// </summary>
		public Rectangle Rect
		{
			get
			{
				RECT rect;
				GetWindowRect(hWnd, out rect);
				return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
			}
		}
	}
}
