using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ManagedDefines
{
    /// <summary>
    /// Privilege that determines if the user can view Managed Defines (Managed Defines).
    /// </summary>
    [PrivilegeMetaData("{A08E30D2-31FF-43F9-B9D1-D9619F83079A}", "View Managed Defines")]
    public class ViewManagedDefinesPrivilege : ProjectPrivilege
    {
    }
}
