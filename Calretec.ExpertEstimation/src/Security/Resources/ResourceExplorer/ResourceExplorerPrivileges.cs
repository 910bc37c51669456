using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Resources.ResourceExplorer
{
    /// <summary>
    /// Privilege that determines if the user can add a resource in the Resource Explorer.
    /// </summary>
    [PrivilegeMetaData("{9C1E4A7D-3B62-4F0A-8D15-E27B6C94A3F1}", "Add Resource")]
    public class AddResourcePrivilege : ProjectPrivilege
    {
    }
}
