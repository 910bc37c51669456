/*
 * A serializable rectangle described by its integer left, top, right and bottom edges rather than
 * by a position and a size.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout
{
    [Serializable]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect(int left, int top, int right, int bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }
    }
}
