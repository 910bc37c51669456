using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CodeSets.Allocations.OverheadScheduleAllocations
{
    /// <summary>
    /// Privilege that determines if the user can copy Overhead Cost Cost Estimate Allocations (Overhead Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{B7DFE395-EF47-4CC7-9FFF-F2133DFD972D}", "Copy Overhead Cost Cost Estimate Allocations")]
    public class CopyOverheadCostCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Overhead Cost Allocations (Overhead Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{BE132DB0-E5EB-492E-A9D7-71F6465A088E}", "Edit Overhead Cost Allocations")]
    public class EditOverheadCostAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Overhead Cost Cost Estimate Allocations (Overhead Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{C40934B5-B809-49CD-AAA7-E5978C18DB60}", "Edit Overhead Cost Cost Estimate Allocations")]
    public class EditOverheadCostCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }
}
