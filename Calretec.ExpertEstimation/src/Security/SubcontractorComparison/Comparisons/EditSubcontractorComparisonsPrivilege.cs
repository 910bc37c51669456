/*
 * Project privilege for editing subcontractor comparisons, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{35139E1C-9A67-4500-9BEA-E09DCEF4C493}", "Edit Subcontractor Comparisons")]
    public class EditSubcontractorComparisonsPrivilege : ProjectPrivilege
    {
    }
}
