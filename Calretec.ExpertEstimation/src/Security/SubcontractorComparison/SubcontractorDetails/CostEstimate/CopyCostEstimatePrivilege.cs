/*
 * Project privilege for copying a cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{E379EB1C-812A-417C-A18F-DFA7E4F676A1}", "Copy Cost Estimate")]
    public class CopyCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
