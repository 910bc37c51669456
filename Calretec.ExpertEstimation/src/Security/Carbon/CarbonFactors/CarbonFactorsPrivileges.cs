using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Carbon.CarbonFactors
{
    /// <summary>
    /// Privilege that determines if the user can copy Carbon Factors (Carbon Factors).
    /// </summary>
    [PrivilegeMetaData("{C13392B8-BF40-43FA-952A-19672F95EB18}", "Copy Carbon Factors")]
    public class CopyCarbonFactorsPrivilege : ProjectPrivilege
    {
    }
}
