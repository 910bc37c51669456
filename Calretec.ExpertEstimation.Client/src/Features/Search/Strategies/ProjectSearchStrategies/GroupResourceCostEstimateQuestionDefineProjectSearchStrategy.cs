/*
 * Runs the question-define part of a project search remotely. The search string goes to the
 * injected service in a request, and each returned hit is mapped, in reply order, to a result
 * model carrying its content, group resource id and name, question define name and field. The
 * service is set only by the constructor that takes it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Dtos.Search.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class GroupResourceCostEstimateQuestionDefineProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly ISearchQueryService _searchQueryService;

        public GroupResourceCostEstimateQuestionDefineProjectSearchStrategy()
        {
        }

        public GroupResourceCostEstimateQuestionDefineProjectSearchStrategy(
            ISearchQueryService searchQueryService)
        {
            _searchQueryService = searchQueryService;
        }

        public SearchArea SearchArea => SearchArea.GroupResourceCostEstimatesQuestionDefines;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            // This mapping keeps the group resource id and name where the managed-define search
            // keeps a resource id and cost estimate id. ToArray builds the models once, so
            // enumerating the returned sequence does not rerun the mapping.
            GroupResourceCostEstimateQuestionDefinesSearchResultModel[] res = 
                _searchQueryService.SearchGroupResourceCostEstimatesQuestionDefines(
                        new SearchGroupResourceCostEstimatesQuestionDefinesRequest()
                        {
                            SearchString = searchContext.SearchString,
                        })
                   .Result
                   .Results
                   .Select(r => new GroupResourceCostEstimateQuestionDefinesSearchResultModel(
                        r.Content,
                        r.GroupResourceId,
                        r.GroupResourceName,
                        r.QuestionDefineName,
                        r.Field)
                    )
                   .ToArray();

            return res;
        }
    }
}
