/*
 * Gives ScheduleLookupBaseFactory its two inputs for the overhead cost schedule: GetItems returns
 * the schedule items and GetResults returns the calculation results keyed by schedule item Id.
 * Each call reads its own aggregate from its repository for the given project Id, and the class
 * stores nothing between calls. ItemGroupingBaseFactory.Populate receives an
 * IScheduleLookupFactory like this one and calls Create with the project Id to build the lookup
 * for a grouping run.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

/// <summary>
/// Builds the item and result lookups from the project's overhead cost schedule and its calculation
/// results, leaving deleted entries out.
/// </summary>
public class OverheadScheduleLookupFactory : ScheduleLookupBaseFactory<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>, IOverheadScheduleLookupFactory, IScheduleLookupFactory
{
	/// <summary>
	/// Supplies the results aggregate read in GetResults.
	/// </summary>
	private readonly IOverheadCostScheduleCalculationResultsRepository _costScheduleCalculationResultsRepository;

	/// <summary>
	/// Supplies the schedule aggregate read in GetItems.
	/// </summary>
	private readonly IOverheadCostScheduleRepository _costScheduleRepository;

	public OverheadScheduleLookupFactory(IOverheadCostScheduleCalculationResultsRepository costScheduleCalculationResultsRepository, IOverheadCostScheduleRepository costScheduleRepository)
	{
		_costScheduleCalculationResultsRepository = costScheduleCalculationResultsRepository;
		_costScheduleRepository = costScheduleRepository;
	}

	/// <summary>
	/// Calculation results keyed by schedule item Id, read from the project's overhead results with
	/// deleted entries left out.
	/// </summary>
	protected override IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> GetResults(Guid projectId)
	{
		// The results come from a read separate from the schedule read in GetItems, although both
		// use the same project Id.
		return _costScheduleCalculationResultsRepository.GetForRead(projectId, false).ItemsById;
	}

	protected override IEnumerable<IOverheadCostScheduleItem> GetItems(Guid projectId)
	{
		// Only the dictionary's values are returned, so any Id a caller needs must be taken from
		// each item itself.
		return _costScheduleRepository.GetForRead(projectId, false).ItemsById.Values;
	}
}
