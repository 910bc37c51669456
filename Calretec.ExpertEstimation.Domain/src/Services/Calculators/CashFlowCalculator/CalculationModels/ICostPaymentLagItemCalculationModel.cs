/*
 * Combines ICostPaymentLagItem and IGetPersisted with a parent id and a reference to a parent
 * model of the same type, so models can be chained to their parents.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels
{
    public interface ICostPaymentLagItemCalculationModel : ICostPaymentLagItem, IGetPersisted
    {
        Guid ParentId { get; }
        ICostPaymentLagItemCalculationModel ParentItem { get; }
    }
}
