using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.OverheadCostSchedule.CostEstimate
{
    /// <summary>
    /// Privilege that determines if the user can copy cost estimate to other project
    /// </summary>
    [PrivilegeMetaData("{4C6F43E6-74D8-435F-AD53-903BC000F057}", "Copy Cost Estimate")]
    public class CopyCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit the Cost Estimate.
    /// </summary>
    [PrivilegeMetaData("{C3D9ECFE-3507-455D-9312-0DE4576BEFC9}", "Edit Cost Estimate")]
    public class EditCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view the Cost Estimate.
    /// </summary>
    [PrivilegeMetaData("{8299318D-A50F-48C6-85CE-1BB2C293B820}", "View Cost Estimate")]
    public class ViewCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
