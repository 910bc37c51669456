/*
 * A serializable pair of integer X and Y coordinates.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout
{
    [Serializable]
    public struct Point
    {
        public int X;
        public int Y;
    }
}
