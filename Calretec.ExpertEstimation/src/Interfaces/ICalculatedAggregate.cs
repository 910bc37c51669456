/*
 * Aggregate with a nullable timestamp of its last calculation.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICalculatedAggregate : IAggregate, IEntity
    {
        DateTimeOffset? LastCalculated { get; }
    }
}
