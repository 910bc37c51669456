/*
 * Project privilege for showing selected comparison items, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails.ManageItems
{
    [PrivilegeMetaData("{AC56AFEB-1F37-4883-B152-E0AD369B42D6}", "Show Selected Items")]
    public class ShowSelectedItemsPrivilege : ProjectPrivilege
    {
    }
}
