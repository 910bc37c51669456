using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Resources.ResourceExplorer
{
    /// <summary>
    /// Privilege that determines if the user can add Category Subfolder (Resource Explorer).
    /// </summary>
    [PrivilegeMetaData("{DFB56373-6DD2-4251-97A7-4E81892B1F5D}", "Add Category Subfolder")]
    public class AddCategorySubfolderPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy (Resource Explorer).
    /// </summary>
    [PrivilegeMetaData("{D0DD38F5-07F4-4163-9E78-DA09365B6536}", "Copy")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Resource Explorer (Resource Explorer).
    /// </summary>
    [PrivilegeMetaData("{9C6A5D6D-5B2E-457E-B998-10383F3A5380}", "Edit Resource Explorer")]
    public class EditResourceExplorerPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can sync Linked Base Resource Base Rate Values (Resource Explorer).
    /// </summary>
    [PrivilegeMetaData("{76D433AF-42D6-497E-870D-FDF0D47DA5EC}", "Sync Linked Base Resource Base Rate Values")]
    public class SyncLinkedBaseResourceBaseRateValuesPrivilege : ProjectPrivilege
    {
    }
}
