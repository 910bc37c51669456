/*
 * Project privilege shown as "View Manage Items" for comparison items, keyed by its GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails.ManageItems
{
    [PrivilegeMetaData("{74EDE8DA-7AB1-431B-9711-7FAA9D2EB7F5}", "View Manage Items")]
    public class ViewSubcontractorComparisonItemsPrivilege : ProjectPrivilege
    {
    }
}
