/*
 * Integer cost delay for one Guid item, with an inheriting flag.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostPaymentLagItem : IGetPersisted
    {
        Guid Id { get; }
        bool IsInheriting { get; }
        int CostDelay { get; }
    }
}
