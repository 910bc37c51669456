/*
 * Restores and saves a window's native placement through user32, keeping it in the user preference
 * store resolved from the container. Load applies the saved placement to the window handle, and
 * Save reads the current placement and writes both preference files. Any exception is logged, not
 * thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Autofac;
using Calretec.ProductSelector.UI.Infrastructure;
using Serilog;

namespace Calretec.ProductSelector.UI.Controls.WindowLayout
{
	/// <summary>
	/// Saves a window's size and position with the user preferences on close and puts it back when
	/// the window is next opened.
	/// </summary>
	public static class WindowLocation
	{
		/// <summary>
		/// Native show-command values for normal and minimised windows.
		/// </summary>
		private const int SwShownormal = 1;
		private const int SwShowminimized = 2;

		[DllImport("user32.dll")]
		private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);

		[DllImport("user32.dll")]
		private static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement lpwndpl);

		public static void LoadWindowPlacement(Window window)
		{
			try
			{
				var placement = IoC.Container.Resolve<IUserPreferenceStore>().GetModel().WindowPlacement;
				// Null means no placement was saved yet, so the window keeps its default size and
				// position.
				if (placement == null)
				{
					return;
				}

				var wp = placement.Value;
				// The native call requires length to equal the struct size; clearing flags drops
				// any stored flags.
				wp.length = Marshal.SizeOf(typeof(WindowPlacement));
				wp.flags = 0;
				// A window saved minimised opens normally.
				wp.showCmd = wp.showCmd == SwShowminimized ? SwShownormal : wp.showCmd;

				// The handle is zero until the native window exists.
				SetWindowPlacement(new WindowInteropHelper(window).Handle, ref wp);
			}
			catch (Exception ex)
			{
				Log.Error(ex, $"[{nameof(WindowLocation)}][{nameof(LoadWindowPlacement)}] Unable to set existing position");
			}
		}

		public static void SaveWindowPlacement(Window window)
		{
			try
			{
				GetWindowPlacement(new WindowInteropHelper(window).Handle, out var wp);

				var store = IoC.Container.Resolve<IUserPreferenceStore>();
				// The nullable struct property receives a copy of the placement.
				store.GetModel().WindowPlacement = wp;
				store.Save();
			}
			catch (Exception ex)
			{
				Log.Error(ex, $"[{nameof(WindowLocation)}][{nameof(SaveWindowPlacement)}] Unable to save the window position");
			}
		}
	}
}
