/*
 * Project privilege for viewing subcontractor details, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails
{
    [PrivilegeMetaData("{C975DC03-E011-408B-BAAF-753CD03C6662}", "View Subcontractor Details")]
    public class ViewSubcontractorDetailsPrivilege : ProjectPrivilege
    {
    }
}
