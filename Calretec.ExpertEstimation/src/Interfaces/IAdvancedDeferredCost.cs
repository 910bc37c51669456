/*
 * A dated, described cost entry with a Guid; Value is nullable, so an entry may have no amount.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAdvancedDeferredCost : IGetPersisted
    {
        DateTime Date { get; }
        string Description { get; }
        Guid Id { get; }
        decimal? Value { get; }
    }
}
