using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// Privilege that determines if the user can copy Cash Flow Scenarios (Cash Flow Scenarios).
    /// </summary>
    [PrivilegeMetaData("{B4D03E45-068F-405B-8332-74B388F96CC2}", "Copy Cash Flow Scenarios")]
    public class CopyCashFlowScenariosPrivilege : ProjectPrivilege
    {
    }
}
