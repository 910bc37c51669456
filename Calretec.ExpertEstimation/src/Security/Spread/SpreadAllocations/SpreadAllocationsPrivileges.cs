using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spread.SpreadAllocations
{
    /// <summary>
    /// Privilege that determines if the user can copy (Spread Allocations).
    /// </summary>
    [PrivilegeMetaData("{17B45ABA-E7DA-4DF7-A14B-CE704C5B5C7E}", "Copy")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }
}
