/*
 * Records where the check's take-off define names are used in the cost estimate lines of group
 * resource calculation results for the check's project. Check loads the project's resource
 * schedule results and walks each group result's line results. For each reference scoped as
 * TakeOffDefine whose name is in DefineNames, it appends a description and the name to the check's
 * own collections.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
	public class EnsureTheyArentBeingUsedByGroupResourceCostEstimateTemplate: CheckHandlerBase, ICarryOutChecks<TakeOffDefinesAreBeingReferencedCheck>
	{
		private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

		public EnsureTheyArentBeingUsedByGroupResourceCostEstimateTemplate(IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
		{
			_resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
		}

		public void Check(TakeOffDefinesAreBeingReferencedCheck check)
		{
			var results = _resourceScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false);
			var defineNamesToCheck = check.DefineNames;
			
			foreach (var resourceCalculationResult in results.ItemsById.Values)
			{
				// Only results implementing IGroupResourceCalculationResult are scanned; any other
				// kind of result is passed over.
				if (resourceCalculationResult is IGroupResourceCalculationResult groupResourceCalculationResult)
				{
					foreach (var line in groupResourceCalculationResult.CostEstimateCalculationResult.LineResults
						.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
					{
						foreach (var reference in line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine)
							.Where(source => defineNamesToCheck.Contains(source.Value.Name)))
						{
							check.ReferenceDescriptions.Add($"{reference.Value.Name} - Referenced on Group Resource Cost Estimate Line: {line.LineNumber}");
							check.DefineNamesBeingReferenced.Add(reference.Value.Name);
						}
					}
				}
			}
		}
	}
}
