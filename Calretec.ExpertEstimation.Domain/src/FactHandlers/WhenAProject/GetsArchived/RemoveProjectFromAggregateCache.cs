/*
 * When a project becomes archived, asks the server management service to purge aggregates with the
 * project id; unarchiving leaves them. It implements IHandle directly instead of deriving from the
 * archive base class, yet checks the same flag.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class RemoveProjectFromAggregateCache : EventHandlerBase, IHandle<IsArchivedChanged>
	{
		private readonly IServerManagementDomainService _serverManagementDomainService;
		public RemoveProjectFromAggregateCache(IServerManagementDomainService serverManagementDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
		{
			_serverManagementDomainService = serverManagementDomainService;
		}

		public void Handle(IsArchivedChanged fact)
		{
			if (fact.IsArchived) _serverManagementDomainService.PurgeAggrgegatesWithId(fact.ProjectId);
		}
	}
}
