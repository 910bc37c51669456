using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the cost flow analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{4A924E10-A574-483A-BC25-C8AE2CDF7BDB}",
        name: "View Cost Flow"
    )]

    public class ViewCostFlowPrivilege : ProjectPrivilege
    {
    }
}
