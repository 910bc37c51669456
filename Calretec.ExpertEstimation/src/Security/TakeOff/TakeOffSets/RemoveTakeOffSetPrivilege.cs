/*
 * Project privilege for removing a take-off set, registered under its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{E0493D27-9950-43AF-8DBF-72CCF5E26234}", "Remove Take Off Set")]
    public class RemoveTakeOffSetPrivilege : ProjectPrivilege
    {
    }
}
