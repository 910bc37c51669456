using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spread.SpreadGroups
{
    /// <summary>
    /// Privilege that determines if the user can copy (Spread Groups).
    /// </summary>
    [PrivilegeMetaData("{18BB26E8-378D-46BA-B2D4-C4BF17E2C913}", "Copy")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }
}
