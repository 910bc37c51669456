using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.CodeFlow
{
    /// <summary>
    ///  Grants the user permission to copy the content of the code flow analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{026D1671-E74E-4421-8B1E-A239FFD7C69F}",
        name: "Copy Code Flow"
    )]

    public class CopyCodeFlowPrivilege : ProjectPrivilege
    {
    }
}
