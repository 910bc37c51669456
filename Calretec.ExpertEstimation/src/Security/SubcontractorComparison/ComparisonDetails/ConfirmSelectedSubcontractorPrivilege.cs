/*
 * Project privilege for confirming the selected subcontractor, registered under its own fixed
 * GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{15944794-B216-44DA-90D9-37EDFA699C06}", "Confirm Selected Subcontractor")]
    public class ConfirmSelectedSubcontractorPrivilege : ProjectPrivilege
    {
    }
}
