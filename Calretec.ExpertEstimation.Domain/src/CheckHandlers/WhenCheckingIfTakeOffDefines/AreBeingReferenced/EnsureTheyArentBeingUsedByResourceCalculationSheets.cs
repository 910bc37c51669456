/*
 * Records where a check's take-off define names are used in a project's resource calculation sheet
 * results. Check loads the stored results for the check's project and passes them, with the
 * check's define names, to CheckCalculationSheets. That method walks the line results and appends
 * its findings to the check itself, so the caller reads the outcome from the check after Check
 * returns.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByResourceCalculationSheets : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        /// <summary>
        /// Holds the stored calculation results; it is queried once per Check call.
        /// </summary>
        private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByResourceCalculationSheets(
            IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository)
        {
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var results = _resourceCalculationSheetCalculationResultsRepository
                .GetForRead(check.ProjectId, false);
            // Names are matched with Enumerable.Contains on this array, which uses the default
            // string comparison: ordinal and case-sensitive. An empty array matches nothing and
            // leaves the check unchanged.
            var userDefines = check.DefineNames;
            CheckCalculationSheets(check, results, userDefines);
        }

        /// <summary>
        /// Appends rather than replaces, so anything already in the check's lists is kept.
        /// </summary>
        private static void CheckCalculationSheets(
            AreBeingReferencedCheck check, 
            Entities.ResourceCalculationSheetCalculationResultsAggregate.ResourceCalculationSheetCalculationResults results,
            string[] defineNamesToCheck)
        {
            // Items are passed through WithoutNullElements, keyed on LineResults, before the inner
            // loop enumerates their line results.
            foreach (var result in results.Items.WithoutNullElements(r => r.LineResults))
            {
                foreach (var lineResult in result.LineResults)
                {
                    // Only take-off define references count; a value of another scope with the same
                    // name is ignored.
                    foreach (var referencedDefine in
                    lineResult
                        .ReferencedDefines
                        .Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine)
                        .Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add($"Resource Calculation Sheet Line: {lineResult.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
