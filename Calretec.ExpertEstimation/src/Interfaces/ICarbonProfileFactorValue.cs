/*
 * Pairs a carbon factor Guid with an optional decimal value.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICarbonProfileFactorValue : IGetPersisted
    {
        Guid CarbonFactorId { get; }
        decimal? Value { get; }
    }
}
