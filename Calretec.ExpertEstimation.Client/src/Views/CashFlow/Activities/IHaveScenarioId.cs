/*
 * Marks an object that carries a settable Guid scenario identifier.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.Activities
{
    public interface IHaveScenarioId
    {
        Guid ScenarioId { get; set; }
    }
}
