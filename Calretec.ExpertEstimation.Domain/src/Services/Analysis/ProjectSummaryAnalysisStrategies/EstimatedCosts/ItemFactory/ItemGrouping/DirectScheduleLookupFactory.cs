/*
 * Supplies direct cost schedule data to the shared schedule lookup base class by overriding its
 * two hooks. One hook returns the project's calculation results keyed by Guid, and the other
 * returns the project's schedule items. Both read through repositories injected in the
 * constructor, each opened with GetForRead for the given project id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
  public class DirectScheduleLookupFactory : ScheduleLookupBaseFactory<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>, IDirectScheduleLookupFactory, IScheduleLookupFactory
  {
    private readonly IDirectCostScheduleCalculationResultsRepository _costScheduleCalculationResultsRepository;
    private readonly IDirectCostScheduleRepository _costScheduleRepository;

    public DirectScheduleLookupFactory(
      IDirectCostScheduleCalculationResultsRepository costScheduleCalculationResultsRepository,
      IDirectCostScheduleRepository costScheduleRepository)
    {
      this._costScheduleCalculationResultsRepository = costScheduleCalculationResultsRepository;
      this._costScheduleRepository = costScheduleRepository;
    }

    /// <summary>
    /// The explicit cast converts ItemsById to the dictionary type the base signature requires; if
    /// its runtime type does not implement that interface, the cast throws InvalidCastException.
    /// </summary>
    protected override IDictionary<Guid, IDirectCostScheduleItemCalculationResult> GetResults(Guid projectId) => (IDictionary<Guid, IDirectCostScheduleItemCalculationResult>) this._costScheduleCalculationResultsRepository.GetForRead(projectId, false).ItemsById;

    /// <summary>
    /// Only the values of ItemsById are returned, so the Guid keys of that map are dropped here.
    /// </summary>
    protected override IEnumerable<IDirectCostScheduleItem> GetItems(Guid projectId) => this._costScheduleRepository.GetForRead(projectId, false).ItemsById.Values;
  }
}
