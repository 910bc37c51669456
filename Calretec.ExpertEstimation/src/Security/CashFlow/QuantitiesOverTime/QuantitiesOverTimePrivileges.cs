using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// Privilege that determines if the user can fill Selection (Quantities Over Time).
    /// </summary>
    [PrivilegeMetaData("{A6B4EA64-D3C5-4F89-9BF7-20C70C1BA963}", "Fill Selection")]
    public class FillSelectionPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view Cash Flow Quantities Over Time (Quantities Over Time).
    /// </summary>
    [PrivilegeMetaData("{8C4B3679-7BA7-49CC-96FF-705A898882BC}", "View Cash Flow Quantities Over Time")]
    public class ViewCashFlowQuantitiesOverTimePrivilege : ProjectPrivilege
    {
    }
}
