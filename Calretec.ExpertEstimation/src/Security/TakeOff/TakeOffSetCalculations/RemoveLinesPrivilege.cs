/*
 * Project privilege shown as "Remove Line" for take-off calculations, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{04425EFB-7F27-4438-BD89-834C4B8E6666}", "Remove Line")]
    public class RemoveLinesPrivilege : ProjectPrivilege
    {
    }
}
