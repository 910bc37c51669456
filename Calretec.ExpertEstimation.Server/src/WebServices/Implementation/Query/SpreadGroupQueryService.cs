/*
 * Reads the current project's spread groups from the repository and maps them into a list DTO,
 * with the repository's version carried alongside the items.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.Dtos.SpreadGroups.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public class SpreadGroupQueryService : ISpreadGroupQueryService
	{
		private readonly ICurrentContext _currentContext;
		private readonly ISpreadGroupsRepository _spreadGroupsRepository;

		public SpreadGroupQueryService(ICurrentContext currentContext, ISpreadGroupsRepository spreadGroupsRepository)
		{
			_currentContext = currentContext;
			_spreadGroupsRepository = spreadGroupsRepository;
		}

		public GetSpreadGroupsResponse GetSpreadGroups(GetSpreadGroupsRequest request)
		{
			// GetForRead is given only the project id; the request is not consulted.
			var spreadGroups = _spreadGroupsRepository.GetForRead(_currentContext.ProjectId);

			var spreadGroupListDto = new SpreadGroupListDto()
			{
				VersionHash = spreadGroups.Version,
				SpreadGroups = spreadGroups.Items.Select(d => new SpreadGroupDto()
				{
					Id = d.Id,
					Name = d.Name,
					Description = d.Description,
					Unit = d.Unit
				}).ToList()
			};

			return new GetSpreadGroupsResponse()
			{
				SpreadGroups = spreadGroupListDto
			};
		}
	}
}
