/*
 * Project privilege for copying an independent cost estimate, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate
{
    [PrivilegeMetaData("{B5BBDA39-312F-40C2-80A9-FA59BF2A5BD2}", "Copy Independent Cost Estimate")]
    public class CopyIndependentCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
