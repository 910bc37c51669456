/*
 * Finds the check's define names in the independent cost estimate lines of the project's quotation
 * comparison results. The check type here is AreBeingReferencedCheck, yet only references scoped
 * as TakeOffDefine are matched. Check loads the results and passes them, with the names, to a
 * helper. The helper walks results, then quoter results, then lines, and records each match on the
 * check.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
	public class EnsureTheyArentBeingUsedByQuotationIndependentCostEstimates: CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
	{
		private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;

		public EnsureTheyArentBeingUsedByQuotationIndependentCostEstimates(IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository)
		{
			_quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
		}

		public void Check(AreBeingReferencedCheck check)
		{
			var results = _quotationComparisonCalculationResultsRepository.GetForRead(check.ProjectId, false);
			var defineNamesToCheck = check.DefineNames;

			CheckCostEstimates(check, results, defineNamesToCheck);
		}

		/// <summary>
		/// Static helper that needs no instance state and writes its findings straight into the
		/// check passed in.
		/// </summary>
		private static void CheckCostEstimates(AreBeingReferencedCheck check, QuotationComparisonCalculationResults results, string[] defineNamesToCheck)
		{
			// Outer results are filtered by WithoutNullElements keyed on their Results collection.
			// Each quoter result's CostEstimateCalculationResult is then read without a null test.
			foreach (var result in results.Results.WithoutNullElements(r => r.Results))
			{
				foreach (var quoterResult in result.Results)
				{
					foreach (var lineResult in quoterResult.CostEstimateCalculationResult.LineResults)
					{
						foreach (var reference in lineResult.ReferencedDefines
							.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
						{
							// One description is added per matching reference, and it contains
							// only the line number, not the define name.
							check.ReferenceDescriptions.Add($"Independent Cost Estimate Line: {lineResult.LineNumber}");
							check.DefineNamesBeingReferenced.Add(reference.Value.Name);
						}
					}
				}
			}
		}
	}
}
