using System.Runtime.InteropServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.WindowsLayout
{
    /// <summary>
    /// A point in screen pixels, as Win32 window placement stores it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowPoint
    {
        public WindowPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X;
        public int Y;
    }

    /// <summary>
    /// The Win32 WINDOWPLACEMENT of a window (user32 Get/SetWindowPlacement): its show state and
    /// its minimized, maximized and normal positions. Saved per window so it reopens where it was.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowPlacement
    {
        public int length;
        public int flags;
        public int showCmd;
        public WindowPoint minPosition;
        public WindowPoint maxPosition;
        public Rect normalPosition;
    }
}
