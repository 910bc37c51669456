using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectList
{
    /// <summary>
    /// Privilege that determines if the user can delete projects from the project list.
    /// </summary>
    [PrivilegeMetaData("{5071C07A-7B5B-4E8B-BBC4-EA04681B94B6}",
        "Can Delete Projects")]
    public class CanDeleteProjectsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can export projects.
    /// </summary>
    [PrivilegeMetaData("{8FF908DF-C044-4709-95AA-5DB9CD515231}", "Can Export Projects")]
    public class CanExportProjectsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can move project folders. Like the other folder
    /// rights it derives from FolderPrivilege.
    /// </summary>
    [PrivilegeMetaData("{8A2D5F3E-1B4C-4D9A-8E2F-5C7A9B3D6E1F}", "Can Move Project Folders")]
    public class CanMoveFolderPrivilege : FolderPrivilege
    {
    }

    /// <summary>
    /// Checks if the user is able to Move Project(s) within different Project Folders.
    /// </summary>
    [PrivilegeMetaData("{6936FA4D-082C-4F6B-9C91-33C2A4BBEB80}",
        "Move Project(s) between Project Folders")]
    public class CanMoveProjectPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Checks whether the user can view the Project Total in the master detail view
    /// </summary>
    [PrivilegeMetaData("{763814D5-A190-4878-82EC-1ADCE8C3F3BD}", "Can See Project Total")]
    public class CanSeeProjectTotalPrivilege : ProjectPrivilege
    {
    }
}
