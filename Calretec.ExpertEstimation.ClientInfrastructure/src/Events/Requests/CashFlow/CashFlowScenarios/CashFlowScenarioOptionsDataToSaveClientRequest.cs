using System;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// Collects a cash-flow scenario's options for saving: each options page of the scope writes
    /// its part into Data and says it did (a page never loaded leaves its flag false, so its
    /// part is not saved over).
    /// </summary>
    public class CashFlowScenarioOptionsDataToSaveClientRequest : DataToSaveClientRequest<CashFlowScenarioOptionsDto>
    {
        public CashFlowScenarioOptionsDataToSaveClientRequest(Guid scopeId) : base(scopeId)
        {
            Data = new CashFlowScenarioOptionsDto();
            MustBeHandled = false;
            StopsOnceHandled = false;
        }

        public bool IncomeOptionsLoaded { get; set; }

        public bool AdvancedDeferredCostsOptionsLoaded { get; set; }

        public bool AdvancedDeferredIncomeOptionsLoaded { get; set; }
    }
}
