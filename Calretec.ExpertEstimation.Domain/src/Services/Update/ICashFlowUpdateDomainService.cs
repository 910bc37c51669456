/*
 * Declares cash flow updates for a project. The calls split into scenario-level edits (name,
 * description, options and which scenario is active) and activity-level edits (dates,
 * predecessors, quantities and general fields). Most calls take the project id and a list of
 * request DTOs. Each returns a response type specific to its operation. RestorePredecessors takes
 * the same request list as UpdateActivityPredecessors but returns nothing.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.WebServices.Cashflow;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICashFlowUpdateDomainService
    {
        UpdateScenarioNameResponse UpdateScenarioName(Guid projectId, Guid id, string name);
        UpdateScenarioDescriptionResponse UpdateScenarioDescription(Guid projectId, List<UpdateDescriptionRequestDto> requests);
        UpdateScenarioOptionsResponse UpdateScenarioOptions(Guid projectId, Guid cashFlowScenarioId, CashFlowScenarioOptionsDto optionsDto);
        UpdateActivityStartDateResponse UpdateActivityStartDate(Guid projectId, List<UpdateStartDateRequestDto> requests);
        UpdateActivityFinishDateResponse UpdateActivityFinishDate(Guid projectId, List<UpdateFinishDateRequestDto> requests);
        /// <summary>
        /// Start and finish dates travel together in one request DTO here, unlike the separate
        /// start-only and finish-only calls above.
        /// </summary>
        UpdateStartAndFinishDatesResponse UpdateActivityStartAndFinishDates(Guid projectId, List<UpdateStartAndFinishDatesRequestDto> requests);
        UpdateActivityPredecessorsResponse UpdateActivityPredecessors(Guid projectId, List<UpdatePredecessorsRequestDto> requests);
        UpdateActivityQuantityResponse UpdateActivityQuantity(Guid projectId, List<UpdateQuantityRequestDto> requests);
        /// <summary>
        /// Takes UpdateQuantitiesRequestDtos, an element type different from the single-quantity
        /// call above.
        /// </summary>
        UpdateActivityQuantitiesResponse UpdateActivityQuantities(Guid projectId, List<UpdateQuantitiesRequestDtos> requests);
        UpdateActivitiesResponse UpdateActivities(Guid projectId, List<UpdateActivityFieldsRequestDto> requests);
        SetActiveScenarioResponse SetActiveScenario(Guid projectId, SetActiveScenarioRequest request);
        void RestorePredecessors(Guid projectId, List<UpdatePredecessorsRequestDto> requests);
    }
}
