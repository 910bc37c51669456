/*
 * Project privilege for editing an independent cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{9798FBFD-6196-4F17-990A-707FE62A9F22}", "Edit Independent Cost Estimate")]
    public class EditIndependentCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
