using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.UserColumns
{
    /// <summary>
    /// Grants the user permission to print the summary pie chart.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{FEEA6C9A-B258-4B71-AFFE-59D2926527AB}",
        name: "Print Summary Pie Chart"
    )]
    public class PrintSummaryPieChartPrivilege : ProjectPrivilege
    {
    }
}
