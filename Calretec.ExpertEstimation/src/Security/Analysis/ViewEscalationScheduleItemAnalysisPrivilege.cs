using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the escalation schedule item analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{18D1E3E4-A72F-4DC0-A5F9-CFCA97369ACA}",
        name: "View Escalation Schedule Item Analysis"
    )]

    public class ViewEscalationScheduleItemAnalysisPrivilege : ProjectPrivilege
    {
    }
}
