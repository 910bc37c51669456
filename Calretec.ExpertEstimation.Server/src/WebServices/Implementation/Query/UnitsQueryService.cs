/*
 * Returns the units of the current project by handing its project id to the units query domain
 * service.
 */
using Calretec.ExpertEstimation.Dtos.Units.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public sealed class UnitsQueryService : IUnitsQueryService
	{
		private readonly ICurrentContext _currentContext;
		private readonly IUnitsQueryDomainService _unitsQueryDomainService;

		public UnitsQueryService(ICurrentContext currentContext, IUnitsQueryDomainService unitsQueryDomainService)
		{
			_currentContext = currentContext;
			_unitsQueryDomainService = unitsQueryDomainService;
		}
		/// <summary>
		/// The request is ignored, because the domain service already returns the finished
		/// response.
		/// </summary>
		public GetUnitsResponse GetUnits(GetUnitsRequest request)
		{
			return _unitsQueryDomainService.GetUnits(_currentContext.ProjectId);
		}
	}
}
