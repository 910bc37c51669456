using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the code intersection analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{C79147A3-F889-45AB-A9FE-FCC27A0CAC3A}",
        name: "View Code Intersection"
    )]

    public class ViewCodeIntersectionPrivilege : ProjectPrivilege
    {
    }
}
