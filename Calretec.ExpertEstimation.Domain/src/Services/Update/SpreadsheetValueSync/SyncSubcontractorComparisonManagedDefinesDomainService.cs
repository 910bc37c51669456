/*
 * Pushes managed define values into the cost estimates of a project's subcontractor comparisons,
 * recording per-element success, errors and calculation types to schedule on the shared context.
 * Sync loads the comparisons once for writing. It handles independent cost estimate elements
 * grouped by subcontractor, then item cost estimate elements one at a time. The define names
 * returned by the base class SyncCostEstimateManagedDefines decide which elements succeed, and a
 * failed lookup adds an error and skips only that group or element.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
	public class SyncSubcontractorComparisonManagedDefinesDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncSubcontractorComparisonManagedDefinesDomainService
	{
		private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

		public SyncSubcontractorComparisonManagedDefinesDomainService(ISubcontractorComparisonRepository subcontractorComparisonRepository,
			IProjectAttachmentRepository projectAttachmentRepository,
			IUnitOfWork unitOfWork)
			: base(projectAttachmentRepository,
				unitOfWork)
		{
			_subcontractorComparisonRepository = subcontractorComparisonRepository;
		}
		public void Sync(ISyncSpreadsheetDefinesContext context)
		{
			// When both lists are null or empty, the repository is never queried.
			if (context.SubcontractorIndependentCostEstimateElements.IsNullOrEmpty() &&
				context.SubcontractorItemCostEstimateElements.IsNullOrEmpty())
			{
				return;
			}

			// Both passes below use this one loaded aggregate, so their changes land on the same
			// instances in the unit of work.
			var subcontractorComparisons = _subcontractorComparisonRepository.GetForWrite(context.ProjectId,
				UnitOfWork);

			if (!context.SubcontractorIndependentCostEstimateElements.IsNullOrEmpty())
			{
				foreach (var grouping in context.SubcontractorIndependentCostEstimateElements.GroupBy(e => e.SubcontractorId))
				{
					// The first comparison that holds the subcontractor wins, and the second
					// lookup picks that subcontractor out of it.
					var subcontractorComparison = subcontractorComparisons.Comparisons.FirstOrDefault(sc => sc.Subcontractors.Any(s => s.Id == grouping.Key));
					var subcontractor = subcontractorComparison?.Subcontractors.FirstOrDefault(s => s.Id == grouping.Key);

					if (subcontractor is null)
					{
						context.Errors.Add(
							$"Subcontractor Comparison containing Subcontractor with Id '{grouping.Key}' was not found.");
						continue;
					}

					var syncSpreadsheetElementContext = CreateSyncCostEstimateContext(context.ProjectId,
						subcontractor.CostEstimate,
						grouping.Select(e => e.ManagedDefineName)
						.ToArray(),
						ManagedDefinesArea.SubcontractorIndependentCostEstimate,
						ScheduledCalculationType.SubcontractorComparisons,
						context.Warnings);

					// The result is materialised once so the repeated Contains checks below work
					// on a fixed set of names.
					var updatedDefines = SyncCostEstimateManagedDefines(syncSpreadsheetElementContext)
						.ToArray();

					foreach (var element in grouping)
					{
						// Example: with names A, B and C for one subcontractor and A and C
						// returned, A and C are marked as succeeded and B's Success is left
						// untouched.
						if (!updatedDefines.Contains(element.ManagedDefineName)) continue;

						element.Success = true;
						context.ScheduledCalculationTypes.Add(syncSpreadsheetElementContext.ScheduledCalculationType);
					}
				}
			}

			if (!context.SubcontractorItemCostEstimateElements.IsNullOrEmpty())
			{
				foreach (var grouping in context.SubcontractorItemCostEstimateElements.GroupBy(e => e.SubcontractorId))
				{
					var subcontractorComparison = subcontractorComparisons.Comparisons.FirstOrDefault(sc => sc.Subcontractors.Any(s => s.Id == grouping.Key));
					var subcontractor = subcontractorComparison?.Subcontractors.FirstOrDefault(s => s.Id == grouping.Key);

					if (subcontractor is null)
					{
						context.Errors.Add(
							$"Subcontractor Comparison containing Subcontractor with Id '{grouping.Key}' was not found.");
						continue;
					}

					foreach (var element in grouping)
					{
						// Items are matched on the element's SubcontractorComparisonItemId, only
						// within the subcontractor already found.
						var subcontractorItem = subcontractor?.Items.FirstOrDefault(i => i.SubcontractorComparisonItemId == element.SubcontractorComparisonItemId);

						if (subcontractorItem is null)
						{
							context.Errors.Add(
								$"Subcontractor Item with Id '{element.SubcontractorComparisonItemId}' was not found.");
							continue;
						}

						// Each item has its own cost estimate, so every element gets its own
						// context holding just its one define name.
						var syncSpreadsheetElementContext = CreateSyncCostEstimateContext(context.ProjectId,
							subcontractorItem.CostEstimate,
							new []{ element.ManagedDefineName },
							ManagedDefinesArea.SubcontractorItemCostEstimate,
							ScheduledCalculationType.SubcontractorComparisons,
							context.Warnings);

						var updatedDefines = SyncCostEstimateManagedDefines(syncSpreadsheetElementContext);

						// Since one name is passed, success means exactly one name came back; zero
						// leaves the element failed without an error being added here.
						element.Success = updatedDefines.Count() == 1;

						if (element.Success)
						{
							context.ScheduledCalculationTypes.Add(syncSpreadsheetElementContext.ScheduledCalculationType);
						}
					}
				}
			}
		}
	}
}
