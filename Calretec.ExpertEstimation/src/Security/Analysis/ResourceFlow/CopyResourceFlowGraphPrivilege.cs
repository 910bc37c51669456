using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.ResourceFlow
{
    /// <summary>
    ///  Grants the user permission to copy the content of the resource flow graph to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{7751D608-F72F-47B9-9B0C-4CD335CF4E47}",
        name: "Copy Resource Flow Graph"
    )]

    public class CopyResourceFlowGraphPrivilege : ProjectPrivilege
    {
    }
}
