/*
 * A strategy that builds quantity update request DTOs for a cash flow scenario from the selected
 * quantity-over-time items and the dates in the selection. TDataModel must derive from
 * CostScheduleItemDataModel.
 */
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Activities;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies;

public interface IUpdateQuantitiesRequestGenerationStrategy<TDataModel>
  where TDataModel : CostScheduleItemDataModel
{
  UpdateQuantitiesRequestDtos[] GenerateRequests(
    CashFlowScenarioModel scenario,
    IEnumerable<QuantitiesOverTimeItemViewModel<TDataModel>> selectedItems,
    IEnumerable<DateTime> datesInSelection
  );
}
