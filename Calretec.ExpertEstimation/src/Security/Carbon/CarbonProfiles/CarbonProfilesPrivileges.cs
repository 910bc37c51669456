using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Carbon.CarbonProfiles
{
    /// <summary>
    /// Privilege that determines if the user can copy Carbon Profile (Carbon Profiles).
    /// </summary>
    [PrivilegeMetaData("{1375AD6D-BDF9-4FD2-8441-7A4821D7B3E7}", "Copy Carbon Profile")]
    public class CopyCarbonProfilePrivilege : ProjectPrivilege
    {
    }
}
