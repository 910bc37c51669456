using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CodeSets.Allocations.DirectScheduleAllocations
{
    /// <summary>
    /// Privilege that determines if the user can copy Direct Cost Cost Estimate Allocations (Direct Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{03FE2C60-D233-4239-99DB-B6A2385C98D4}", "Copy Direct Cost Cost Estimate Allocations")]
    public class CopyDirectCostCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy Direct Cost Item Allocations (Direct Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{C2219EA4-FB85-433B-93BB-2C0BEA0D79EC}", "Copy Direct Cost Item Allocations")]
    public class CopyDirectCostItemAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Direct Cost Allocations (Direct Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{6AC12D82-8D36-49EC-8F6F-5EC7126D5FA1}", "Edit Direct Cost Allocations")]
    public class EditDirectCostAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Direct Cost Cost Estimate Allocations (Direct Schedule Allocations).
    /// </summary>
    [PrivilegeMetaData("{CD67843D-2278-41BF-9EE6-1C5AC5F3FB54}", "Edit Direct Cost Cost Estimate Allocations")]
    public class EditDirectCostCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }
}
