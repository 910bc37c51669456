/*
 * Searches group resource cost estimate lines on the server by sending the context's search string
 * through the injected search query service. Each hit comes back already matched, so the client
 * only maps it to a result model and returns the models as an array in reply order. The service is
 * set only by the constructor that takes it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Dtos.Search.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class GroupResourceCostEstimatesProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly ISearchQueryService _searchQueryService;

        public GroupResourceCostEstimatesProjectSearchStrategy()
        {
        }

        public GroupResourceCostEstimatesProjectSearchStrategy(
            ISearchQueryService searchQueryService)
        {
            _searchQueryService = searchQueryService;
        }

        public SearchArea SearchArea => SearchArea.GroupResourceCostEstimate;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            // Both the cost estimate line id and the line number are kept, together with the group
            // resource id and name, the matched content and the field that matched.
            GroupResourceCostEstimatesProjectSearchResultModel[] res = 
                _searchQueryService.SearchGroupResourceCostEstimates(new SearchGroupResourceCostEstimatesRequest
                    {
                        SearchString = searchContext.SearchString,
                    })
                   .Result
                   .Results.Select(i => new GroupResourceCostEstimatesProjectSearchResultModel(
                        i.Content,
                        i.GroupResourceId,
                        i.CostEstimateLineId,
                        i.GroupResourceName,
                        i.CostEstimateLineNumber,
                        i.Field)
                    )
                   .ToArray();

            return res;
        }
    }
}
