/*
 * Combines processing item, accrual option and persisted-access interfaces, adding a parent id, a
 * parent model link and the processing dates.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels
{
    public interface ICostPaymentProcessingItemCalculationModel : ICostPaymentProcessingItem, ICashFlowScenarioAccrualOptions, IGetPersisted
    {
        Guid ParentId { get; }
        ICostPaymentProcessingItemCalculationModel ParentItem { get; }
        ISet<DateTime> ProcessingDates { get; }
        /// <summary>
        /// Holds the dates as a List beside the ProcessingDates set, because a list keeps an index
        /// order and a set does not.
        /// </summary>
        List<DateTime> OrderedProcessingDates { get; }
    }
}
