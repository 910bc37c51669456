/*
 * Finds take-off defines belonging to the checked take-off sets in the project's subcontractor
 * comparison results. The define names are gathered from the selected sets and then matched
 * against two places for each supplier: its independent cost estimate lines and its item cost
 * estimate lines. Each reference scoped as TakeOffDefine with a gathered name adds a description
 * and the name to the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
	public class EnsureTheyArentBeingUsedBySubcontractorComparisons: CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
	{
		private readonly ISubcontractorComparisonCalculationResultsRepository _resultsRepository;
		private readonly ITakeOffSetRepository _takeOffSetRepository;

		public EnsureTheyArentBeingUsedBySubcontractorComparisons(ISubcontractorComparisonCalculationResultsRepository resultsRepository,
			ITakeOffSetRepository takeOffSetRepository)
		{
			_resultsRepository = resultsRepository;
			_takeOffSetRepository = takeOffSetRepository;
		}

		public void Check(TakeOffSetsAreBeingReferencedCheck check)
		{
			var results = _resultsRepository.GetForRead(check.ProjectId, false);
			// Only take-off sets whose Id is in the check's TakeOffSetIds are kept. If none match,
			// the name list stays empty and nothing is recorded.
			var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId, false).Items
				.Where(t => check.TakeOffSetIds.Contains(t.Id));

			// Names from all chosen sets are pooled into one list. A name present in two sets
			// appears twice, which does not change the Contains tests below.
			var defineNamesToCheck = new List<string>();

			foreach (var takeOffSet in takeOffSets)
			{
				defineNamesToCheck.AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
			}

			foreach (var calculationResult in results.Results)
			{
				foreach (var supplierCalculationResult in calculationResult.Results)
				{
					// Each supplier's independent cost estimate lines are checked first, then the
					// lines of each of its item results. So for each supplier, independent entries
					// are added before item entries.
					foreach (var independentLine in supplierCalculationResult.IndependentCostEstimateCalculationResult.LineResults)
					{
						foreach (var reference in independentLine.ReferencedDefines
							.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
						{
							check.ReferenceDescriptions.Add($"Subcontractor Independent Cost Estimate: {independentLine.LineNumber}");
							check.DefineNamesBeingReferenced.Add(reference.Value.Name);
						}
					}

					foreach (var supplierItemCalculationResult in supplierCalculationResult.Results)
					{
						foreach (var supplierItemLine in supplierItemCalculationResult.CostEstimateCalculationResult.LineResults)
						{
							foreach (var reference in supplierItemLine.ReferencedDefines
								.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
							{
								check.ReferenceDescriptions.Add($"Subcontractor Item Cost Estimate: {supplierItemLine.LineNumber}");
								check.DefineNamesBeingReferenced.Add(reference.Value.Name);
							}
						}
					}
				}
			}
		}
	}
}
