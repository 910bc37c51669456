/*
 * Persisted holder of one calculation context per ScheduledCalculationType, looked up by that
 * type.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate
{
    public interface IProjectCalculations : IGetPersisted
    {
        IDictionary<ScheduledCalculationType, ICalculationContext> CalculationContexts { get; }
    }
}
