using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.ResourceFlow
{
    /// <summary>
    /// Grants the user permission to view the content of the resource flow graph.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{ACD2D923-7303-4022-A21C-555EE1282AD7}",
        name: "View Resource Flow Graph"
    )]

    public class ViewResourceFlowGraphPrivilege : ProjectPrivilege
    {
    }
}
