/*
 * Project privilege shown as "Edit Manage Items" for comparison items, keyed by its GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails.ManageItems
{
    [PrivilegeMetaData("{4453222B-3E10-422F-88A3-AFBC14FF4D9C}", "Edit Manage Items")]
    public class EditSubcontractorComparisonItemsPrivilege : ProjectPrivilege
    {
    }
}
