using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.UserColumns
{
    /// <summary>
    /// Grants the user permission to view the summary pie chart.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{F67B38DF-4BC5-4171-BC03-3A1BFE13D45E}",
        name: "View Summary Pie Chart"
    )]

    public class ViewSummaryPieChartPrivilege : ProjectPrivilege
    {
    }
}
