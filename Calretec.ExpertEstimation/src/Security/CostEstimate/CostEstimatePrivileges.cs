using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CostEstimate
{
    /// <summary>
    /// Privilege that determines if the user can go To Line (Cost Estimate).
    /// </summary>
    [PrivilegeMetaData("{6961E1A3-EB3A-4326-9C26-F863339D03C7}", "Go To Line")]
    public class GoToLinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can is Italics (Cost Estimate).
    /// </summary>
    [PrivilegeMetaData("{97195C28-CAE9-44F6-A5DD-E65C15F83069}", "Is Italics")]
    public class IsItalicsPrivilege : ProjectPrivilege
    {
    }
}
