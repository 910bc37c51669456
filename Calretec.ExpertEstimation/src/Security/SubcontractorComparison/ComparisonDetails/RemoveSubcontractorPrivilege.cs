/*
 * Project privilege for removing a subcontractor from a comparison, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{B10FAE05-901F-4BBB-996D-3D191AE8C103}", "Remove Subcontractor")]
    public class RemoveSubcontractorPrivilege : ProjectPrivilege
    {
    }
}
