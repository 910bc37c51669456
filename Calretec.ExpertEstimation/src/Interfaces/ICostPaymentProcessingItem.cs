/*
 * Accrual options for one Guid item, with an inheriting flag.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostPaymentProcessingItem : ICashFlowScenarioAccrualOptions, IGetPersisted
    {
        Guid Id { get; }
        bool IsInheriting { get; }
    }
}
