using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.ResourceFlow
{
    /// <summary>
    /// Grants the user permission to copy the content of the resource flow analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{3EE9E1FF-2F3E-48F5-A3EB-1E9903BEEBDD}",
        name: "Copy Resource Flow"
    )]

    public class CopyResourceFlowPrivilege : ProjectPrivilege
    {
    }
}
