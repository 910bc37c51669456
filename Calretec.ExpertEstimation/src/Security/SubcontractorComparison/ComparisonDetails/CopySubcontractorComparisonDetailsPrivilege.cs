/*
 * Project privilege for copying subcontractor comparison details, registered in
 * ProjectPrivilegeTypes by its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{E76658A8-159C-4B31-A96B-DBA857033F61}", "Copy Subcontractor Comparison Details")]
    public class CopySubcontractorComparisonDetailsPrivilege : ProjectPrivilege
    {
    }
}
