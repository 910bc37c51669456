/*
 * Declares six empty ProjectPrivilege subclasses for project save points. Each is identified only
 * by its class name and by the GUID string and display name given to PrivilegeMetaData.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Manage.ProjectSavePoints
{
    [PrivilegeMetaData("{A6769EF4-4875-4817-9910-9F013BEB2331}", "Add Project SavePoint")]
    public class AddProjectSavePointPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{5D1113DB-D88A-4CAB-80AD-5D84A3F755D2}", "Compare Project SavePoints")]
    public class CompareProjectSavePointsPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{82F2015A-66E3-4705-8302-B02ADE389117}", "Create Project from SavePoint")]
    public class CreateProjectFromSavePointPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{87B9D951-10F5-4936-8586-9AE5448491BE}", "Edit Project SavePoints")]
    public class EditProjectSavePointsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Display names mix singular and plural, as in "Remove Project SavePoints" on
    /// RemoveProjectSavePointPrivilege, so a class name cannot be derived from its display name or
    /// the reverse.
    /// </summary>
    [PrivilegeMetaData("{48261B3C-D6E2-4FE2-B149-66FE160AE6E1}", "Remove Project SavePoints")]
    public class RemoveProjectSavePointPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{62D4FF01-5EC2-497A-B091-AE093ACBB3F2}", "View Project SavePoints Window")]
    public class ViewProjectSavePointsPrivilege : ProjectPrivilege
    {
    }
}
