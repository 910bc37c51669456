/*
 * Project privilege for copying a subcontractor comparison, registered in ProjectPrivilegeTypes by
 * its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{DEA08592-0FF3-4ECC-8C2A-599494DCC6EE}", "Copy Subcontractor Comparison")]
    public class CopySubcontractorComparisonPrivilege : ProjectPrivilege
    {
    }
}
