using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spread.SpreadGroups.Allocations
{
    /// <summary>
    /// Privilege that determines if the user can copy (Allocations).
    /// </summary>
    [PrivilegeMetaData("{A1B61912-64ED-4B51-AC25-8BEC095713D8}", "Copy")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo (Allocations).
    /// </summary>
    [PrivilegeMetaData("{8CB91CAF-1C07-4A0F-B57F-9E78E0F9A4A1}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
