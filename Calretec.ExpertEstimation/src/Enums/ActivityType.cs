/*
 * Activity kinds. DirectCosts and OverheadCosts carry spaced display labels, while Activity has
 * none.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum ActivityType
    {
        Activity,

        [Description("Direct Costs")]
        DirectCosts,

        [Description("Overhead Costs")]
        OverheadCosts
    }
}
