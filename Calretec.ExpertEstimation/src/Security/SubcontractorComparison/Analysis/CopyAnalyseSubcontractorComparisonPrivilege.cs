/*
 * Project privilege for copying subcontractor analysis, registered under its own GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Analysis
{
    [PrivilegeMetaData("{228A46C7-4DE1-45E5-979D-A2F6275FD627}", "Copy Subcontractor Analysis")]
    public class CopyAnalyseSubcontractorComparisonPrivilege : ProjectPrivilege
    {
    }
}
