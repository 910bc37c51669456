/*
 * Two ways an item can be allocated in direct cost spread allocations, each with display text from
 * a Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    public enum ItemAllocationType
    {
        [Description("Overhead")]
        Overhead,

        [Description("Hidden Direct")]
        HiddenDirect
    }
}
