/*
 * This enum is not [Flags]. Plugged is 20, Unplugged 21 and Confirmed 22; all three share bits 4
 * and 2 and differ only in bits 0 and 1.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum BaseResourceState
    {
        [Description("Plugged")]
        Plugged = (1 << 4) | (1 << 2),

        [Description("Unplugged")]
        Unplugged = (1 << 4) | (1 << 2) | (1 << 0),

        [Description("Confirmed")]
        Confirmed = (1 << 4) | (1 << 2) | (1 << 1)
    }
}
