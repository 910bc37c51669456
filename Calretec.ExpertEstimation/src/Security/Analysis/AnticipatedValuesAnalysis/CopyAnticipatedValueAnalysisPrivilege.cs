using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.AnticipatedValuesAnalysis
{
    /// <summary>
    ///  Grants the user permission to copy the content of the anticipated value analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{9DDBA08F-2FF9-41B0-B0F9-4DA115EFA66D}",
        name: "Copy Anticipated Value Analysis"
    )]

    public class CopyAnticipatedValueAnalysisPrivilege : ProjectPrivilege
    {
        }
}
