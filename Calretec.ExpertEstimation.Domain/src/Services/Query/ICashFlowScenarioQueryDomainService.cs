using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Queries cash flow scenarios for a project.
    /// </summary>
    public interface ICashFlowScenarioQueryDomainService
    {
        /// <summary>
        /// Returns only the scenario currently active.
        /// </summary>
        GetActiveCashFlowScenarioResponse GetActiveScenario(RequestBase<GetActiveCashFlowScenarioRequest> request);

        /// <summary>
        /// Returns every scenario, active or not.
        /// </summary>
        GetAllCashFlowScenarioResponse GetAllScenarios(RequestBase<GetAllCashFlowScenariosRequest> request );

        /// <summary>
        /// Produces an Excel export of the cash flow activities.
        /// </summary>
        ExportCashFlowActivitiesToExcelResponse ExportActivitiesToExcel(RequestBase<ExportCashFlowActivitiesToExcelRequest> request);

        /// <summary> Returns whether the 'IsEscalationEnabled' setting is enabled on the project ('CashFlowScenarioOptions'). </summary>
        /// <param name="projectId">The project.</param>
        /// <returns><c>true</c> if [is escalation enabled] the [specified project identifier]; otherwise, <c>false</c>.</returns>
        bool IsEscalationEnabled(Guid projectId);
    }
}
