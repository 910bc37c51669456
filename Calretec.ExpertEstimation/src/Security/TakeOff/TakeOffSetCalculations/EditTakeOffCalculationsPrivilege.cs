/*
 * Project privilege for editing take-off calculations, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{4990F554-710C-4A0B-A63A-D9083AF12B67}", "Edit Take Off Calculations")]
    public class EditTakeOffCalculationsPrivilege : ProjectPrivilege
    {
    }
}
