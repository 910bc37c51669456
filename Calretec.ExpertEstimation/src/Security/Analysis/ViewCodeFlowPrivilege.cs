using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the code flow analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{EF8BC4AF-A8B8-4E92-853C-23B9BEE257E3}",
        name: "View Code Flow"
    )]

    public class ViewCodeFlowPrivilege : ProjectPrivilege
    {
    }
}
