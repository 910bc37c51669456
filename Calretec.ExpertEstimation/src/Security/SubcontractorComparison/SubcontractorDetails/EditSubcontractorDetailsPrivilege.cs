/*
 * Project privilege for editing subcontractor details, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails
{
    [PrivilegeMetaData("{53D37FE9-DC2F-40F4-8B9E-905ED80226FB}", "Edit Subcontractor Details")]
    public class EditSubcontractorDetailsPrivilege : ProjectPrivilege
    {
    }
}
