/*
 * Searches only the window the user is in. It hands the search to the current-window strategy
 * registered for that window's search area, then flags every returned result as coming from the
 * current window. When there is no view model with a search area, or no strategy matches its area,
 * the result is an empty sequence.
 */
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.Client.Features.Search.Strategies.CurrentWindowSearchStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies
{
    public class CurrentWindowProjectSearchStrategy : IProjectSearchStrategy
    {
        private readonly IEnumerable<ICurrentWindowSearchStrategy> _searchStrategies;

        public CurrentWindowProjectSearchStrategy(IEnumerable<ICurrentWindowSearchStrategy> searchStrategies)
        {
            _searchStrategies = searchStrategies;
        }

        public SearchArea SearchArea => SearchArea.CurrentWindow;

        public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
        {
            if (searchContext.ViewModelWithSearchArea == null)
            {
                return Enumerable.Empty<SearchResultModel>();
            }

            var searchStrategy = GetSearchStrategyForViewModel(searchContext.ViewModelWithSearchArea);

            if (searchStrategy == null)
            {
                return System.Array.Empty<SearchResultModel>();
            }

            var result = searchStrategy.DoSearch(searchContext);
            // Sets the current-window flag on each result before the same sequence is returned.
            result.ForEach(i => i.IsCurrentWindow = true);

            return result;
        }

        /// <summary>
        /// If several strategies share the window's area, the first one in the injected sequence
        /// wins. If none matches, the result is null.
        /// </summary>
        private ICurrentWindowSearchStrategy GetSearchStrategyForViewModel(IHaveSearchArea viewModel) =>
            _searchStrategies.FirstOrDefault(strategy => strategy.SearchArea == viewModel.WindowSearchArea);
    }
}
