/*
 * Redo privilege for comparisons, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{702651DD-9E03-4E94-A951-216933FFEE30}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }
}
