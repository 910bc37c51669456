/*
 * Project privilege for copying subcontractor comparison items, registered in
 * ProjectPrivilegeTypes by its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails.ManageItems
{
    [PrivilegeMetaData("{2D34F83A-D2F8-4D3C-9CE8-27E520383094}", "Copy Subcontractor Comparison Items")]
    public class CopySubcontractorComparisonItemsPrivilege : ProjectPrivilege
    {
    }
}
