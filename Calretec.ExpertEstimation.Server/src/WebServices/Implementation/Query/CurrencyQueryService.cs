/*
 * Serves currency lookups by forwarding to ICurrencyQueryDomainService and copying the results
 * into lists on the response DTOs. GetCurrencies ignores its request and returns the full currency
 * list. GetProjectCurrencies limits the results to the project in the current context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class CurrencyQueryService : ICurrencyQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ICurrencyQueryDomainService _currencyQueryDomainService;

        public CurrencyQueryService(ICurrentContext currentContext, ICurrencyQueryDomainService currencyQueryDomainService)
        {
            _currentContext = currentContext;
            _currencyQueryDomainService = currencyQueryDomainService;
        }

        public GetCurrenciesResponse GetCurrencies(GetCurrenciesRequest request)
        {
            // ToList runs the domain query at once, so the response holds concrete items rather
            // than a deferred sequence.
            return new GetCurrenciesResponse
            {
                CurrencyInfo = _currencyQueryDomainService.GetCurrencies().ToList()
            };
        }

        public GetProjectCurrenciesResponse GetProjectCurrencies(GetProjectCurrenciesRequest request)
        {
            // The project comes from the current context, not from the request, and the results
            // are materialized with ToList in the same way.
            return new GetProjectCurrenciesResponse()
            {
                ProjectCurrency = _currencyQueryDomainService.GetProjectCurrencies(_currentContext.ProjectId).ToList()
            };
        }
    }
}
