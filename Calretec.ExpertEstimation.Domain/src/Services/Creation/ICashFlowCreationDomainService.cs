/*
 * Creates and restores cash flow scenarios and activities for a project. An activity can be
 * created for a single cost schedule item or a single code, or activities can be patched in bulk
 * for lists of either. Scenarios can also be duplicated from an id or imported.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Cashflow;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ICashFlowCreationDomainService
    {
        CreateScenarioResponse CreateScenario(Guid projectId, CreateScenarioRequest request);
        ReinsertScenariosResponse ReInsertScenarios(Guid projectId, List<CashFlowScenarioDto> request);

        /// <summary>
        /// Returns an array of Guids, not a response object like the scenario methods.
        /// </summary>
        Guid[] ReinsertActivities(Guid projectId, List<ReinsertActivityDto> dtos);

        void CreateActivityForScheduleItem(Guid projectId, ICostScheduleItem costScheduleItem);
        void CreateActivityForCode(Guid projectId, Guid codeSetId, ICode code);

        /// <summary>
        /// Bulk list counterparts of the two single-item Create methods above.
        /// </summary>
        void PatchCostScheduleActivities(Guid projectId, List<ICostScheduleItem> costScheduleItems);
        void PatchCodeSetActivities(Guid projectId, Guid codeSetId, List<ICode> codes);

        DuplicateScenarioResponse DuplicateScenario(Guid projectId, Guid id);
        ImportScenarioResponse ImportScenario(Guid projectId, ImportScenarioRequest request);
    }
}
