/*
 * Project privilege for copying take-off calculations, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{120B8DA5-EB64-44BA-9725-E7B19188D7B8}", "Copy Take Off Calculations")]
    public class CopyTakeOffCalculationsPrivilege : ProjectPrivilege
    {
    }
}
