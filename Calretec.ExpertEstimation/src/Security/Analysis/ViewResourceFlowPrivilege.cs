using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the resource flow analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{264E5DFA-D1B8-4056-B790-5C67A84CA13E}",
        name: "View Resource Flow"
    )]

    public class ViewResourceFlowPrivilege : ProjectPrivilege
    {
    }
}
