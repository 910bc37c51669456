/*
 * Whether an item is allocated as overhead or direct, with display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToLine
{
    public enum ItemAllocationType
    {
        [Description("Overhead")]
        Overhead,

        [Description("Direct")]
        Direct
    }
}
