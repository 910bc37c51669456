/*
 * Project privilege for editing subcontractor comparison details, registered in
 * ProjectPrivilegeTypes by its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{F0D92483-526C-4BD6-8992-11114A18A297}", "Edit Subcontractor Comparison Details")]
    public class EditSubcontractorComparisonDetailsPrivilege : ProjectPrivilege
    {
    }
}
