/*
 * Repository for ItemNotes with everything inherited from SerialWriteAccessRepository. The
 * constructor only passes the controller and session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ItemNotesRepository: SerialWriteAccessRepository<ItemNotes>, IItemNotesRepository
    {
        public ItemNotesRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
