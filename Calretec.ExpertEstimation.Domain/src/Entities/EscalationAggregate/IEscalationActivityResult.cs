/*
 * Persistable, identifiable shard holding per-item escalation results keyed by Guid plus
 * summarised resource escalation values; MergeResults takes further item results to combine with
 * them.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public interface IEscalationActivityResult : IGetPersisted, IShard, IIdentifiable
    {
        EscalatedResourceValue SummarisedResourceEscalationValues { get; }
        IDictionary<Guid, IEscalationItemResult> ItemEscalationResults { get; }

        void MergeResults(IDictionary<Guid, IEscalationItemResult> itemEscalationResults);
    }
}
