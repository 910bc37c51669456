using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    ///  Grants the user permission to view the anticipated value analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{86610265-0F21-4ABD-9559-19C7AB86A149}",
        name: "View Anticipated Value Analysis"
    )]

    public class ViewAnticipatedValueAnalysisPrivilege : ProjectPrivilege
    {
        }
}
