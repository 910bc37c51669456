using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate
{
    /// <summary>
    /// Privilege that determines if the user can copy Cost Estimate (Cost Estimate).
    /// </summary>
    [PrivilegeMetaData("{F2A19180-50D9-465E-BF15-2665FEC300DC}", "Copy Cost Estimate")]
    public class CopyCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Cost Estimate (Cost Estimate).
    /// </summary>
    [PrivilegeMetaData("{43809A56-E919-4EB6-8990-B60B96958E0E}", "Edit Cost Estimate")]
    public class EditCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
