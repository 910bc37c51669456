/*
 * Project privilege for copying a take-off set, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{6D234C26-39A7-4E7C-978D-9A254730DEAC}", "Copy Take Off Set")]
    public class CopyTakeOffSetPrivilege : ProjectPrivilege
    {
    }
}
