/*
 * Finds the lines of a project's direct cost schedule whose formulas refer to the insertion line
 * or to any line after it. Formula text comes from the schedule. The referenced line numbers come
 * from each calculation result's compiled formula, which is compiled from the text only when the
 * result holds none. The matching ids are stored on the check itself instead of being returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckLinesNeedingFormulaTransposeAfterInsert :
        CheckHandlerBase,
        ICarryOutChecks<DirectScheduleItemsRequiringFormulaTransposeCheck>
    {
        #region Privates

        readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _directCostFormulaFactory;

        #endregion

        #region Constructor

        public CheckLinesNeedingFormulaTransposeAfterInsert(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IFormulaFactory<DirectCostScheduleItemCalculationContext> directCostFormulaFactory)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostFormulaFactory = directCostFormulaFactory;
        }

        #endregion

        #region ICarryOutChecks Members

        public void Check(DirectScheduleItemsRequiringFormulaTransposeCheck check)
        {
            // Only items with a non-blank formula are indexed, keyed by item id, so results for
            // other items can never match.
            var formulasByItemId = _directCostScheduleRepository.GetForRead(check.ProjectId)
                .ItemsById.Values.Where(i => i.Formula.IsNotNullOrWhiteSpace())
                .ToDictionaryWithCapacity(k => k.Id, v => v.Formula);

            var scheduleCalculationResult = _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId);
            // With no results, check.LineIdsReferring is left untouched rather than set to an
            // empty set.
            if (scheduleCalculationResult == null || scheduleCalculationResult.ItemsById.IsNullOrEmpty())
            {
                return;
            }

            var linesNeedingTransposition = scheduleCalculationResult.ItemsById.Values
                .Where(result => IsLineFormulaAffected(result, check.StartingAtLineNumber, formulasByItemId))
                .Select(i => i.Id)
                .ToHashSet();

            check.LineIdsReferring = linesNeedingTransposition;
        }

        /// <summary>
        /// Decides whether one result's formula points at the starting line or at a later line.
        /// </summary>
        bool IsLineFormulaAffected(
            IDirectCostScheduleItemCalculationResult result,
            int minimumLineNumber,
            IDictionary<Guid, string> scheduleItemFormulasByItemId)
        {
            if (result == null)
            {
                return false;
            }

            // A result whose id is absent from the formula map has no formula here and is not
            // affected.
            var formula = scheduleItemFormulasByItemId.GetValueOrDefault(result.Id);
            if (formula.IsNullOrWhiteSpace())
            {
                return false;
            }

            // The cached compiled formula is preferred, and the factory compiles the schedule's
            // text only as a fallback.
            var compiledFormula = result.CompiledFormula ?? _directCostFormulaFactory.Create(formula);
            return (compiledFormula.IsValid) && compiledFormula.ReferencedLineNumbers
                .Any(r => r.Contains(minimumLineNumber) || r.Start > minimumLineNumber);
        }

        #endregion
    }
}
