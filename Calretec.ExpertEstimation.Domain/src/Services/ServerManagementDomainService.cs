/*
 * A thin pass-through to the aggregate controller that lists the Ids of cached aggregates and
 * purges the aggregates with a given Id.
 */
using Calretec.ExpertEstimation.Domain.Repositories;

using System;
using System.Collections.Generic;


namespace Calretec.ExpertEstimation.Domain.Services
{
	public class ServerManagementDomainService : DomainService, IServerManagementDomainService
	{
		private readonly IAggregateController _aggregateController;

		public ServerManagementDomainService(IAggregateController aggregateController)
		{
			_aggregateController = aggregateController;
		}

		public ISet<Guid> GetCachedAggregateIds()
		{
			return _aggregateController.GetCachedAggregateIds();
		}

		public void PurgeAggrgegatesWithId(Guid id)
		{
			_aggregateController.Purge(id);
		}
	}
}
