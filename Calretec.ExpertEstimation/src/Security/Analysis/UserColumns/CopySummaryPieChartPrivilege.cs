using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.UserColumns
{
    /// <summary>
    /// Grants the user permission to copy the content of the summary pie chart to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{FC0C788B-9995-435F-9BB1-062CF5249A8C}",
        name: "Copy Summary Pie Chart"
    )]

    public class CopySummaryPieChartPrivilege : ProjectPrivilege
    {
        }
}
