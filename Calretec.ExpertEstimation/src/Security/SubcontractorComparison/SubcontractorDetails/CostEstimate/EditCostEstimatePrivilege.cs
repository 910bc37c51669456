/*
 * Project privilege for editing a cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{0F7902A1-BFA6-4185-B32C-67F4B54ACB9E}", "Edit Cost Estimate")]
    public class EditCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
