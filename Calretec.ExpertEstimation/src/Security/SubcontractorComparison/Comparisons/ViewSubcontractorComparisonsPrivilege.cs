/*
 * Project privilege for viewing subcontractor comparisons, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{4ED6E037-478F-4739-B79A-F27501C4E2CF}", "View Subcontractor Comparisons")]
    public class ViewSubcontractorComparisonsPrivilege : ProjectPrivilege
    {
    }
}
