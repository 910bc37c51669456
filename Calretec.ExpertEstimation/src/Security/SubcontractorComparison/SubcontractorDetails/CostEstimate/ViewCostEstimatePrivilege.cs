/*
 * Project privilege for viewing a cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{1331934A-BF62-4A5B-B76A-45A3CE434B68}", "View Cost Estimate")]
    public class ViewCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
