/*
 * Undo privilege for comparison details, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{45DEE731-2897-4CDB-AF13-C6B18FD13706}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
