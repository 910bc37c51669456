/*
 * Holds a window's placement: show state, minimized and maximized positions, and its normal-state
 * rectangle, with fields in a fixed order.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout
{
    /// <summary>
    /// Sequential layout keeps the fields in declaration order, so reordering or inserting fields
    /// changes the record's memory layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Serializable]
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
