/*
 * None (0), or whether an anticipated value is a rate (1) or a total (2).
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum AnticipatedValueType
    {
        None = 0,

        [Description("Anticipated Rate")]
        AnticipatedRate = 1,

        [Description("Anticipated Total")]
        AnticipatedTotal = 2
    }
}
