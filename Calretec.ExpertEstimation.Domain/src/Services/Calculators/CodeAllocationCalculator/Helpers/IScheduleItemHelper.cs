/*
 * Declares helpers that decide whether schedule items take part in code calculations: a
 * hidden-item check, an inclusion check and the set of contributing item ids.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers
{
    public interface IScheduleItemHelper : IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Accepts only the direct cost item model, which exposes IsHidden and
        /// MatrixItemIdentifier. It also takes the usage context, so the answer can depend on the
        /// run as well as on the item.
        /// </summary>
        bool IsCostScheduleItemHidden(ICodeSetResourceUsageCalculatorContext context,
            IDirectCostScheduleItemCalculationModelCalculationModel costScheduleItem);

        /// <summary>
        /// Judges inclusion from the schedule item together with its calculation result.
        /// </summary>
        bool IsIncludedInCodeCalculation(ICostScheduleItem costScheduleItem, ICostScheduleItemCalculationResult itemResult);
        /// <summary>
        /// Generic over any ICostScheduleItem, so direct and overhead item arrays share one method.
        /// The result is a set with each id at most once.
        /// </summary>
        ISet<Guid> GetContributingItemIds<TCostScheduleItemType>(TCostScheduleItemType[] allCostScheduleItems)
            where TCostScheduleItemType : ICostScheduleItem;
    }
}
