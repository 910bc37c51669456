/*
 * Calculates on the client for an id given through SetId, with an optional completion callback,
 * and reports its ProjectMessageSource.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Calculations
{
    public interface IClientSideCalculator
    {
        ProjectMessageSource ProjectMessageSource { get; }

        void SetId(Guid id);
        
        void Calculate(Action onCompletion = null);
    }
}
