using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// Privilege that determines if the user can view Cash Flow Scenario Options (Cash Flow Scenario Options).
    /// </summary>
    [PrivilegeMetaData("{2AB7E3B0-BA39-4DF5-9263-6A664C7E3B92}", "View Cash Flow Scenario Options")]
    public class ViewCashFlowScenarioOptionsPrivilege : ProjectPrivilege
    {
    }
}
