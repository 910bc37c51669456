using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the project analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{7AC0184B-03A5-4531-ABE9-0BA0ED4E72A9}",
        name: "View Project Analysis"
    )]

    public class ViewProjectAnalysisPrivilege : ProjectPrivilege
    {
    }
}
