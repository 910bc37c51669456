using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies
{
    /// <summary>
    /// What a search needs: the term being searched for and the view model of the active window.
    /// </summary>
    public interface ISearchStrategyContext
    {
        /// <summary>
        /// The search term currently being searched for
        /// </summary>
        string SearchString { get; }

        /// <summary>
        /// The view model whose window is currently active
        /// </summary>
        IHaveSearchArea ViewModelWithSearchArea { get; }
    }
}
