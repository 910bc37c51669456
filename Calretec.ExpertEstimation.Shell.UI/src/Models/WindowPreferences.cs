/*
 * Stored window placement. A null Placement means nothing has been saved, and loading then leaves
 * the window unchanged.
 */
using System;

using Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    [Serializable]
    public sealed class WindowPreferences
    {
        public WindowPlacement? Placement { get; set; }
    }
}
