/*
 * Returns supplier information for the project held by the current context, taken straight from
 * the suppliers query domain service; the request is not read.
 */
using Calretec.ExpertEstimation.Dtos.Suppliers.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public class SuppliersQueryService : ISuppliersQueryService
	{
		private readonly ICurrentContext _currentContext;
		private readonly ISuppliersQueryDomainService _suppliersQueryDomainService;

		public SuppliersQueryService(ICurrentContext currentContext, ISuppliersQueryDomainService suppliersQueryDomainService)
		{
			_currentContext = currentContext;
			_suppliersQueryDomainService = suppliersQueryDomainService;
		}

		public GetSuppliersResponse GetSuppliers(GetSuppliersRequest request)
		{
			// SuppliersInfo is the domain result as returned, with no copying or filtering in this
			// layer.
			return new GetSuppliersResponse()
			{
				SuppliersInfo = _suppliersQueryDomainService.GetSuppliers(_currentContext.ProjectId)
			};
		}
	}
}
