using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectMessages
{
    /// <summary>
    /// Privilege that determines if a user can access the Project Messages window.
    /// </summary>
    [PrivilegeMetaData("{613D3C12-F694-4902-BF3D-88B98E26CEB4}",
        "View Project Messages")]
    public class ViewProjectMessagesPrivilege : ProjectPrivilege
    {
    }
}
