/*
 * Project privilege for removing a subcontractor comparison, registered in ProjectPrivilegeTypes
 * by its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons
{
    [PrivilegeMetaData("{882B3F2D-EECF-419E-B999-E4860E7F567D}", "Remove Subcontractor Comparison")]
    public class RemoveSubcontractorComparisonPrivilege : ProjectPrivilege
    {
    }
}
