using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.ResourceFlow
{
    /// <summary>
    /// Grants the user permission to print the resource flow graph.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{27FC34C7-BF8B-4E41-83DD-04A613C9203B}",
        name: "Print the Resource Flow Graph"
    )]

    public class PrintResourceFlowGraphPrivilege : ProjectPrivilege
    {
    }
}
