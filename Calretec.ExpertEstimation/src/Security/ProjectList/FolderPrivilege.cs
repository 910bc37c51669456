/*
 * Declares three empty privilege types for project folders. Unlike the project-level rights, each
 * derives from FolderPrivilege, as CanMoveFolderPrivilege in the same namespace also does.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectList
{
    [PrivilegeMetaData("{DCF59281-0BB7-47A1-80DE-7EE6EA102DFF}", "Can Create Project Folders")]
    public class CanCreateProjectFoldersPrivilege : FolderPrivilege
    {
    }

    [PrivilegeMetaData("{15811594-FE35-4310-A0EE-70F1A882B842}", "Can Create Projects Within Folder")]
    public class CanCreateProjectWithinFolderPrivilege : FolderPrivilege
    {
    }

    [PrivilegeMetaData("{5735949D-90CD-4DDC-B41C-C144A4852BBD}", "Can Delete Project Folders")]
    public class CanDeleteProjectFoldersPrivilege : FolderPrivilege
    {
    }
}
