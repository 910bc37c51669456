using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ManagedDefines
{
    /// <summary>
    /// Privilege that determines if the user can edit Managed Defines (Managed Defines).
    /// </summary>
    [PrivilegeMetaData("{BD4E7662-F29A-4D1D-92F7-81E434CF2547}", "Edit Managed Defines")]
    public class EditManagedDefinesPrivilege : ProjectPrivilege
    {
    }
}
