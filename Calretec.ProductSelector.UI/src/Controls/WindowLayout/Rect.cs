using System;

namespace Calretec.ProductSelector.UI.Controls.WindowLayout
{
	/// <summary>
	/// The native RECT of a window placement, in screen pixels.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}
}
