/*
 * Undo privilege for comparisons, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{7E96272E-3BAF-4246-840F-09B4AF2F7B79}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
