using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectSummary.ItemMargin
{
    /// <summary>
    /// Privilege that determines if a user can access the Item Margin section of the project summary.
    /// </summary>
    [PrivilegeMetaData("{3DCEC2C9-FC5D-4799-B70D-560CC7B5BAF6}",
        "View Project Summary Item Margin")]
    public class ViewProjectSummaryItemMarginPrivilege : ProjectPrivilege
    {
    }
}
