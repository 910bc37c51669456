/*
 * Project privilege for adding a subcontractor comparison, registered in ProjectPrivilegeTypes by
 * its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{CB4B8783-2C68-40EC-9E4F-7FF82959774B}", "Add Subcontractor Comparison")]
    public class AddSubcontractorComparisonPrivilege : ProjectPrivilege
    {
    }
}
