using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CodeSets.Allocations.ResourceAllocations
{
    /// <summary>
    /// Privilege that determines if the user can copy Group Resource Cost Estimate Allocations (Resource Allocations).
    /// </summary>
    [PrivilegeMetaData("{6E8AD4FD-6A58-49AD-B5EA-A2079B29FBE9}", "Copy Group Resource Cost Estimate Allocations")]
    public class CopyGroupResourceCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy Resource Allocations (Resource Allocations).
    /// </summary>
    [PrivilegeMetaData("{97B95BEF-4E9C-4078-9A5F-BFA178658473}", "Copy Resource Allocations")]
    public class CopyResourceAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Resource Allocations (Resource Allocations).
    /// </summary>
    [PrivilegeMetaData("{910C799F-C2F6-4512-8246-D7C0773367CD}", "Edit Resource Allocations")]
    public class EditResourceAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Group Resource Cost Cost Estimate Allocations (Resource Allocations).
    /// </summary>
    [PrivilegeMetaData("{BF562511-AE0F-443E-81A6-8BA2CD3481BB}", "Edit Group Resource Cost Cost Estimate Allocations")]
    public class EditGroupResourceCostCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }
}
