using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.GlobalDefines
{
    /// <summary>
    /// Privilege that determines if the user can copy Global Defines (Global Defines).
    /// </summary>
    [PrivilegeMetaData("{EF900B91-9435-4A94-86C7-79963B66F162}", "Copy Global Defines")]
    public class CopyGlobalDefinesPrivilege : ProjectPrivilege
    {
    }
}
