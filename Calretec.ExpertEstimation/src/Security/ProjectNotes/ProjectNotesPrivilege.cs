/*
 * Declares the edit and view privileges for project notes as empty ProjectPrivilege subclasses,
 * each keyed by a PrivilegeMetaData GUID string.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectNotes
{
    [PrivilegeMetaData("{FDDEE5E2-A061-4D31-9CE0-2E8B76A2310E}", "Edit Project Notes")]
    public class EditProjectNotesPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{14FE7200-3F53-4451-B45D-B77E10A7D208}", "View Project Notes")]
    public class ViewProjectNotesPrivilege : ProjectPrivilege
    {
    }
}
