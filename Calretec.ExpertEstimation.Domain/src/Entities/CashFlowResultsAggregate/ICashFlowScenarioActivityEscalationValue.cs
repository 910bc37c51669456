/*
 * Persisted escalation figures for one activity, keyed by resource id and kept both as plain and
 * as accrued escalation values.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    public interface ICashFlowScenarioActivityEscalationValue : IGetPersisted
    {
        Guid ActivityId { get; }
        IDictionary<Guid, decimal> EscalationValueByResourceId { get; }
        IDictionary<Guid, decimal> AccruedEscalationValueByResourceId { get; }
    }
}
