using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CashFlow.CashFlowResultsGraph
{
    /// <summary>
    /// Privilege that determines if the user can copy Cash Flow Graph (Cash Flow Results Graph).
    /// </summary>
    [PrivilegeMetaData("{C3A3A45A-C40E-4A41-842C-EFD58A996838}", "Copy Cash Flow Graph")]
    public class CopyCashFlowGraphPrivilege : ProjectPrivilege
    {
    }
}
