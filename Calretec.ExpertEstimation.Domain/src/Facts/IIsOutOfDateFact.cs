/*
 * Project-related fact that carries an aggregate, which must be of type Aggregate or derive from
 * it.
 */
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Facts
{
    public interface IIsOutOfDateFact<TAggregate>: IFact, IProjectRelatedFact
        where TAggregate: Aggregate
    {
        TAggregate Aggregate { get; set; }
    }
}
