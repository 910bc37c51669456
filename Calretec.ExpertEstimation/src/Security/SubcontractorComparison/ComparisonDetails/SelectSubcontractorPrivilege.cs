/*
 * Project privilege for selecting a subcontractor in comparison details, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{8087E05C-135A-46D9-A552-C42474348704}", "Select Subcontractor")]
    public class SelectSubcontractorPrivilege : ProjectPrivilege
    {
    }
}
