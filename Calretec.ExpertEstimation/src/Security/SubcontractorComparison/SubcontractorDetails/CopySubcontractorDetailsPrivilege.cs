/*
 * Project privilege for copying subcontractor details, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails
{
    [PrivilegeMetaData("{2A5DFD6A-A07E-48D6-A292-A790E6510C70}", "Copy Subcontractor Details")]
    public class CopySubcontractorDetailsPrivilege : ProjectPrivilege
    {
    }
}
