/*
 * Redo privilege for comparison details, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{EDDCC8D2-24DD-40B1-ACF5-4975412CDEB2}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }
}
