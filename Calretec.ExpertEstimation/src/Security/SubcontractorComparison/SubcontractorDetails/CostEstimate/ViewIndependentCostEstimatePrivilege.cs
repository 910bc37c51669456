/*
 * Project privilege for viewing an independent cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{F317D934-A016-4BE2-9748-9A016BC9AB31}", "View Independent Cost Estimate")]
    public class ViewIndependentCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
