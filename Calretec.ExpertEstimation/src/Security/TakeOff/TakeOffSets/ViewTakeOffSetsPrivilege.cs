/*
 * Project privilege for viewing take-off sets, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{81105A9D-8116-4599-B906-FA862302E43A}", "View Take Off Sets")]
    public class ViewTakeOffSetsPrivilege : ProjectPrivilege
    {
    }
}
