/*
 * Project privilege for copying spread results, registered by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spread.SpreadResults
{
    [PrivilegeMetaData("{D65121AE-5207-499C-A85E-EB44131C3B9E}", "Copy Spread Results")]
    public class CopySpreadResultsPrivilege : ProjectPrivilege
    {
    }
}
