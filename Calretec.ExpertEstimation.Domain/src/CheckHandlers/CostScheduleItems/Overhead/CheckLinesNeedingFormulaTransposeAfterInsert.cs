/*
 * Finds overhead cost schedule items whose formulas reference a line range that holds or lies
 * after a given starting line number. It first maps each schedule item with a non-blank formula to
 * that formula text. It then walks the stored calculation results for the same project and pairs
 * each result with that formula by id. The ids of the matching items are written to the check's
 * LineIdsReferring.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Overhead
{
    public class CheckLinesNeedingFormulaTransposeAfterInsert : CheckHandlerBase, ICarryOutChecks<OverheadScheduleItemsRequiringFormulaTransposeCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository
            _overheadCostScheduleCalculationResultsRepository;
        private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _overheadCostFormulaFactory;

        public CheckLinesNeedingFormulaTransposeAfterInsert(
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IFormulaFactory<OverheadCostScheduleItemCalculationContext> overheadCostFormulaFactory)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostFormulaFactory = overheadCostFormulaFactory;
        }

        public void Check(OverheadScheduleItemsRequiringFormulaTransposeCheck check)
        {
            // Items whose formula is null, empty or whitespace are left out of this map, so they
            // can never appear in the result below.
            var itemWithFormula = _overheadCostScheduleRepository.GetForRead(check.ProjectId)
                .ItemsById.Values.Where(i => i.Formula.IsNotNullOrWhiteSpace()).ToDictionaryWithCapacity(k => k.Id,
                    v => v.Formula);

            var calculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId);

            // With no stored results the method returns early and leaves LineIdsReferring as it
            // was. Only items that have a calculation result entry can be reported.
            if ((calculationResults == null) || (calculationResults.ItemsById.IsNullOrEmpty()))
            {
                return;
            }

            var overheadItemIdsReferringToCheckRange = calculationResults.ItemsById.Values.Where(ir =>
            {
                // Result entries with no matching formula item in the schedule are skipped.
                if (!itemWithFormula.TryGetValue(ir.Id, out var formula)) return false;

                // A stored compiled formula is used when present. Otherwise the formula text is
                // parsed anew with skipCache set to true.
                var calculationContext =
                    ir.CompiledFormula ?? _overheadCostFormulaFactory.Create(formula, skipCache: true);

                // Invalid formulas are never reported. A referenced range qualifies if it contains
                // the starting line or starts after it: with StartingAtLineNumber 5, a range 3 to
                // 7 or 8 to 9 qualifies, while a range 1 to 4 does not.
                return calculationContext.IsValid && calculationContext.ReferencedLineNumbers.Any(
                           r => r.Contains(check.StartingAtLineNumber)
                                || r.Start > check.StartingAtLineNumber
                       );
            }).Select(i => i.Id).ToArray();

            check.LineIdsReferring = overheadItemIdsReferringToCheckRange;
        }
    }
}
