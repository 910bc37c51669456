using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.EscalationScheduleItemAnalysis
{
    /// <summary>
    ///  Grants the user permission to copy the content of the escalation schedule item analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{484605AF-D14F-4A81-9806-EE2167813AEC}",
        name: "Copy Escalation Schedule Item Analysis"
    )]

    public class CopyEscalationSchedueItemAnalysisPrivilege : ProjectPrivilege
    {
    }
}
