/*
 * A search strategy for one search area of the active window. It reads the term and the view model
 * from the context and returns result models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.CurrentWindowSearchStrategies
{
    public interface ICurrentWindowSearchStrategy
    {
        SearchArea SearchArea { get; }
        IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchStrategy);
    }
}
