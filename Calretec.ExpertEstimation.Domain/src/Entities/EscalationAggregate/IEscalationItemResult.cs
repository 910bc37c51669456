/*
 * Persistable escalation result for one item, holding its settable escalated resource values.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public interface IEscalationItemResult : IGetPersisted
    {
        EscalatedResourceValue ResourceEscalationValues { get; set; }
    }
}
