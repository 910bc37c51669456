/*
 * Has the same shape as the current-window strategy but sits under project search. It names a
 * search area and returns result models from a context.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public interface IProjectSearchStrategy
    {
        SearchArea SearchArea { get; }
        IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext);
    }
}
