using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.GlobalDefines
{
    /// <summary>
    /// Privilege that determines if the user can edit Global Defines (Global Defines).
    /// </summary>
    [PrivilegeMetaData("{03FB9A86-8212-40ED-8CE2-9CDF665A4358}", "Edit Global Defines")]
    public class EditGlobalDefinesPrivilege : ProjectPrivilege
    {
    }
}
