/*
 * Escalation result shard for one schedule item, holding separate escalated values for its cost
 * estimate and for its item total, plus a summation flag.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public interface IEscalationScheduleItemResult : IGetPersisted, IShard, IIdentifiable
    {
        EscalatedResourceValue CostEstimateResourceEscalationValues { get; set; }
        EscalatedResourceValue ItemTotalResourceEscalationValues { get; set; }
        bool IsSummation { get; set; }
    }
}
