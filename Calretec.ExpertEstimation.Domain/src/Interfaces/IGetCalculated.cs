/*
 * Time of the last calculation with its offset; it is nullable, so it may be absent.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IGetCalculated
    {
        DateTimeOffset? LastCalculated { get; }
    }
}
