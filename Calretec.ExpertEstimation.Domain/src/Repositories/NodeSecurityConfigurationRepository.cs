/*
 * Gives callers parameterless read, write and existence calls on the one
 * NodeSecurityConfigurations aggregate; each call forwards NodeSecurityConfigurations.KnownId to
 * the inherited id-based method, so no caller ever supplies or chooses an id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide NodeSecurityConfigurations aggregate, stored under its known id.
    /// </summary>
    public sealed class NodeSecurityConfigurationRepository : RootAggregateSerialWriteAccessRepository<NodeSecurityConfigurations>, INodeSecurityConfigurationRepository
    {
        public NodeSecurityConfigurationRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }

        public INodeSecurityConfigurations GetForRead()
        {
            return GetForRead(NodeSecurityConfigurations.KnownId, false);
        }

        /// <summary>
        /// A write needs the caller's unit of work, which is handed to the base method together
        /// with the known id.
        /// </summary>
        public INodeSecurityConfigurations GetForWrite(IUnitOfWork unitOfWork)
        {
            return GetForWrite(NodeSecurityConfigurations.KnownId, unitOfWork);
        }

        /// <summary>
        /// Lets callers test for the aggregate under KnownId before reading or writing it.
        /// </summary>
        public bool Exists()
        {
            return Contains(NodeSecurityConfigurations.KnownId);
        }
    }
}
