/*
 * Project privilege for pasting a take-off set, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{F57F0BD5-DE18-45AE-86CC-51630478C190}", "Paste Take Off Set")]
    public class PasteTakeOffSetPrivilege : ProjectPrivilege
    {
    }
}
