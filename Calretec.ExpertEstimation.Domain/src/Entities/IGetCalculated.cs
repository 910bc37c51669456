/*
 * Exposes a nullable time of the last calculation, with its offset.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;

    public interface IGetCalculated
    {
        DateTimeOffset? LastCalculated { get; }
    }
}
