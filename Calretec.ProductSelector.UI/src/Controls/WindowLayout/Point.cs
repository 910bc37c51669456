using System;

namespace Calretec.ProductSelector.UI.Controls.WindowLayout
{
	/// <summary>
	/// The native POINT of a window placement, in screen pixels.
	/// </summary>
	[Serializable]
	public struct Point
	{
		public int X;
		public int Y;
	}
}
