/*
 * Repository for MarginSettings that adds nothing to SerialWriteAccessRepository. Its constructor
 * hands both the controller and the session factory to the base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MarginSettingsRepository : SerialWriteAccessRepository<MarginSettings>, IMarginSettingsRepository
    {
        public MarginSettingsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
