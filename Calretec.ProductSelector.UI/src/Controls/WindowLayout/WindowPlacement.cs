/*
 * Window placement data with sequential layout, so fields keep their declared order when
 * marshalled, and marked Serializable so it can be stored.
 */
using System;
using System.Runtime.InteropServices;

namespace Calretec.ProductSelector.UI.Controls.WindowLayout
{
	[StructLayout(LayoutKind.Sequential)]
	[Serializable()]
	public struct WindowPlacement
	{
		public int length;

		public int flags;

		public int showCmd;

		public Point minPosition;

		public Point maxPosition;

		public Rect normalPosition;
	}
}
