/*
 * Project privilege for adding a take-off set, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{2CABAFDA-77AD-4833-BCD3-025E1E267C86}", "Add Take Off Set")]
    public class AddTakeOffSetPrivilege : ProjectPrivilege
    {
    }
}
