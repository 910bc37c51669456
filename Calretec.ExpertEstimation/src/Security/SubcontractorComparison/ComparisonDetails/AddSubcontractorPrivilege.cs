/*
 * Project privilege for adding a subcontractor to a comparison, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{D114D9D7-6289-4F9B-B6C2-9256BB9EE6EB}", "Add Subcontractor")]
    public class AddSubcontractorPrivilege : ProjectPrivilege
    {
    }
}
