/*
 * Answers the quotation-comparison query by asking a domain query service for every comparison
 * belonging to the current context's project and wrapping them in a response object.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Quotations.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
  public class QuotationQueryService :  IQuotationQueryService
  {
    private readonly ICurrentContext _currentContext;
    private readonly IQuotationComparisonQueryDomainService _queryDomainService;

    public QuotationQueryService(ICurrentContext currentContext, IQuotationComparisonQueryDomainService queryDomainService)
    {
      _currentContext = currentContext;
      _queryDomainService = queryDomainService;
    }
    
    public GetAllQuotationsComparisonsResponse GetAllQuotationsComparisons(GetAllQuotationsComparisonsRequest request)
    {
      return new GetAllQuotationsComparisonsResponse
        {
          QuotationComparisons = _queryDomainService.GetAllQuotationComparisons(_currentContext.ProjectId).ToList()
        };
    }
  }
}
