/*
 * Scans a project's resource calculation sheet results for lines that reference any global define
 * named in the check, and appends a description and the define name for each hit. Check loads the
 * results and passes them, with the names, to a static helper that walks sheets, then lines, then
 * each line's referenced defines. Nothing on the check is cleared first, so entries already there
 * are kept.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    /// <summary>
    /// Records every use of the named global defines in resource calculation sheet lines.
    /// </summary>
    public class EnsureTheyArentBeingUsedByResourceCalculationSheets
        : CheckHandlerBase
            , Interfaces.ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IResourceCalculationSheetCalculationResultsRepository
            _resourceCalculationSheetCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByResourceCalculationSheets(
            IResourceCalculationSheetCalculationResultsRepository
                resourceCalculationSheetCalculationResultsRepository
        )
        {
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var results = _resourceCalculationSheetCalculationResultsRepository.GetForRead(check.ProjectId);
            var defineNamesToCheck = check.DefineNames;
            CheckCalculationSheets(check, results, defineNamesToCheck);
        }

        /// <summary>
        /// Static because it uses only its arguments and writes only to the check's two lists.
        /// </summary>
        private static void CheckCalculationSheets(
            AreBeingReferencedCheck check,
            ResourceCalculationSheetCalculationResults results,
            string[] defineNamesToCheck
        )
        {
            // Sheets whose LineResults is null are skipped, so only sheets with a line list are
            // walked.
            foreach (var nextResult in results.Items
                         .WithoutNullElements(r => r.LineResults))
            {
                foreach (var nextLine in nextResult.LineResults)
                {
                    // Scope is filtered before name, and names must match exactly, case included.
                    // With names ["Rate"], neither a local define Rate nor a global define rate is
                    // reported.
                    var referencedDefines = nextLine.ReferencedDefines
                        .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                        .Where(source => defineNamesToCheck.Contains(source.Value.Name));

                    foreach (var nextDefine in referencedDefines)
                    {
                        // Adds one entry per matching define, so the description and name lists
                        // stay paired by index.
                        check.ReferenceDescriptions.Add($"Resource Calculation Sheet Line: {nextLine.LineNumber}");
                        // The name is taken from the entry's value, not its key.
                        check.DefineNamesBeingReferenced.Add(nextDefine.Value.Name);
                    }
                }
            }
        }
    }
}
