/*
 * Reports where a project's metric calculation sheets use any of the global defines named on an
 * AreBeingReferencedCheck. Check reads the project's metric results and walks each result's lines.
 * For every requested global define a line references, it appends a line description and the
 * define name to the check.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    using System.Linq;
    using Enums;
    using Extensions;
    using FactHandlers;
    using Interfaces;

    using Calculations.CalculatedEntities;
    using Checks.GlobalDefines;
    using Repositories;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// Metric formulae may not reference global defines.
    /// </summary>
    public class EnsureTheyArentBeingUsedByMetricCalculationSheets : CheckHandlerBase,
        ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByMetricCalculationSheets(
            IMetricCalculationResultsRepository metricCalculationResultsRepository)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // Results are passed through WithoutNullElements keyed on LineResults before the
            // loops, which enumerate LineResults of every result they receive.
            var calculationResults = _metricCalculationResultsRepository
                .GetForRead(check.ProjectId, false).Results
                .WithoutNullElements(r => r.LineResults);

            foreach (var calculationResult in calculationResults)
            {
                foreach (var lineCalculationResult in calculationResult.LineResults)
                {
                    // Scope and name are tested in one predicate, so a define of another scope
                    // that has a requested name is skipped. A line referencing two requested
                    // globals adds its description, for example "Metric Calculation Sheet Line:
                    // 4", twice.
                    foreach (var referencedDefine in lineCalculationResult.ReferencedDefines
                                 .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine &&
                                             check.DefineNames.Contains(x.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add(
                            $"Metric Calculation Sheet Line: {lineCalculationResult.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
