/*
 * Returns the spread results for the project held by the current context, as built by the spread
 * results DTO domain service; nothing in the request is used.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public class SpreadAnalysisQueryService : ISpreadAnalysisQueryService
	{
		private readonly ICurrentContext _currentContext;
		private readonly ISpreadResultsDtoDomainService _spreadResultsDtoDomainService;

		public SpreadAnalysisQueryService(ICurrentContext currentContext, ISpreadResultsDtoDomainService spreadResultsDtoDomainService)
		{
			_currentContext = currentContext;
			_spreadResultsDtoDomainService = spreadResultsDtoDomainService;
		}

		/// <summary>
		/// The DTO goes into the response exactly as the domain service returns it, with no mapping
		/// or filtering in this layer.
		/// </summary>
		public GetSpreadResultsResponse GetSpreadResults(GetSpreadResultsRequest request)
		{
			return new GetSpreadResultsResponse()
			{
				SpreadResults = _spreadResultsDtoDomainService.GetSpreadResultsDto(_currentContext.ProjectId)
			};
		}
	}
}
