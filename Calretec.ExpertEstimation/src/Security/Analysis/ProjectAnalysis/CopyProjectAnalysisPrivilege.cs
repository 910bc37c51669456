using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.ProjectAnalysis
{
    /// <summary>
    ///  Grants the user permission to copy the content of the project analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{FEA02320-392F-43D7-B212-AD269360549B}",
        name: "Copy Project Analysis"
    )]

    public class CopyProjectAnalysisPrivilege : ProjectPrivilege
    {
    }
}
