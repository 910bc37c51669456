/*
 * Runs the managed-define part of a project search on the server. The context's search string is
 * sent in a request through the injected search query service, and each returned hit becomes a
 * client result model holding its content, managed define name, resource id, cost estimate id and
 * field. No filtering happens on the client. The service is set only by the constructor that takes
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Dtos.Search.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class GroupResourceCostEstimateManagedDefineProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly ISearchQueryService _searchQueryService;

        public GroupResourceCostEstimateManagedDefineProjectSearchStrategy()
        {
            
        }

        public GroupResourceCostEstimateManagedDefineProjectSearchStrategy(ISearchQueryService searchQueryService)
        {
            _searchQueryService = searchQueryService;
        }

        public SearchArea SearchArea => SearchArea.GroupResourceCostEstimateManagedDefines;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            // ToArray materialises the mapped results, so the caller gets one entry per returned
            // hit, in the order the service gave them, and enumerating the returned sequence does
            // not rerun the mapping.
            GroupResourceCostEstimateManagedDefinesProjectSearchResultModel[] res = 
                _searchQueryService.SearchGroupResourceCostEstimatesManagedDefines(new SearchGroupResourceCostEstimatesManagedDefinesRequest
                {
                    SearchString = searchContext.SearchString,
                })
               .Result
               .Results.Select(r => new GroupResourceCostEstimateManagedDefinesProjectSearchResultModel(
                    r.Content,
                    r.ManagedDefineName,
                    r.ResourceId,
                    r.CostEstimateId,
                    r.Field)
                )
               .ToArray();

            return res;
        }
    }
}
