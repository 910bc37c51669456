using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.CostFlow
{
    /// <summary>
    ///  Grants the user permission to copy the content of the cost flow analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{5F2F24FA-31EE-43BA-9505-068B7CEF8F39}",
        name: "Copy Cost Flow"
    )]

    public class CopyCostFlowPrivilege : ProjectPrivilege
    {
    }
}
