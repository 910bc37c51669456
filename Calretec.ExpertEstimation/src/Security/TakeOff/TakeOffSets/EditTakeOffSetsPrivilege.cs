/*
 * Project privilege for editing take-off sets, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{AD3D7B36-8130-4481-BFC2-6E4C7B8B16CA}", "Edit Take Off Sets")]
    public class EditTakeOffSetsPrivilege : ProjectPrivilege
    {
    }
}
