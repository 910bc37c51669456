/*
 * Finds the check's take-off define names in the line results of the project's metric calculation
 * sheets. For each reference scoped as TakeOffDefine whose name is in DefineNames, it adds a line
 * description and the name to the check.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
	public class EnsureTheyArentBeingUsedByMetricCalculationSheets: CheckHandlerBase, ICarryOutChecks<TakeOffDefinesAreBeingReferencedCheck>
	{
		private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

		public EnsureTheyArentBeingUsedByMetricCalculationSheets(IMetricCalculationResultsRepository metricCalculationResultsRepository)
		{
			_metricCalculationResultsRepository = metricCalculationResultsRepository;
		}

		public void Check(TakeOffDefinesAreBeingReferencedCheck check)
		{
			var results = _metricCalculationResultsRepository.GetForRead(check.ProjectId, false);

            // Only results that pass WithoutNullElements, keyed on LineResults, are iterated
            // before the inner loop reads their LineResults.
            foreach (var result in results.Results.WithoutNullElements(r => 
				r.LineResults))
			{
				foreach (var line in result.LineResults)
				{
					foreach (var reference in line.ReferencedDefines
						.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && check.DefineNames.Contains(x.Value.Name)))
					{
                        // The description holds only the line number. So two matching defines on
                        // one line add two identical descriptions, while their names go separately
                        // to DefineNamesBeingReferenced.
                        check.ReferenceDescriptions.Add($"Metric Calculation Sheet Line: {line.LineNumber}");
						check.DefineNamesBeingReferenced.Add(reference.Value.Name);
					}
				}
			}
		}
	}
}
