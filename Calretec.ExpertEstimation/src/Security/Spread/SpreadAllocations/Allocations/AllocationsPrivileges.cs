using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spread.SpreadAllocations.Allocations
{
    /// <summary>
    /// Privilege that determines if the user can copy (Allocations).
    /// </summary>
    [PrivilegeMetaData("{DD87871C-4E65-413E-B6D5-14C5C1FAF34D}", "Copy")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }
}
