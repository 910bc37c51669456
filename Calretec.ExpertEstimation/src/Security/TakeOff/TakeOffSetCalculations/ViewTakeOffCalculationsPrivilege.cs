/*
 * Project privilege for viewing take-off calculations, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{60B6658C-F9F5-4425-9DE3-B543E43FFD49}", "View Take Off Calculations")]
    public class ViewTakeOffCalculationsPrivilege : ProjectPrivilege
    {
    }
}
