/*
 * Under a prorata conflict on paste, either alters the quantities of the pasted lines or leaves
 * them as they are, or asks each time.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum ProrataOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Alter the pasted line quantities")]
        AlterPastedLineQuantities,
        [Description("Leave the pasted line quantities")]
        LeavePastedLineQuantities
    }
}
