/*
 * Searches the project's local resources. It loads the resources, category folders, quotation
 * comparisons and calculation templates from their providers, and wraps the folders and resources
 * in view models. Each resource view model is linked to the view model of its folder. These view
 * models and two Id-to-name lookups go to the base class's DoSearchInternal, and GetSearchResults
 * turns the returned context into the result sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.Search.ResourceSearch.Strategies
{
    public class LocalResourceSearchStrategy : ResourceSearchStrategyBase
    {
        private readonly ResourceSearchItemViewModel.Factory _resourceSearchItemViewModelFactory;
        private readonly ResourceSearchFolderViewModel.Factory _resourceSearchFolderViewModelFactory;
        private readonly IResourceProvider _resourceProvider;
        private readonly IResourceCalculationTemplatesProvider _resourceCalculationTemplatesProvider;
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;

        public LocalResourceSearchStrategy(
            ResourceSearchItemViewModel.Factory resourceSearchItemViewModelFactory,
            ResourceSearchFolderViewModel.Factory resourceSearchFolderViewModelFactory,
            IResourceProvider resourceProvider,
            IResourceCalculationTemplatesProvider resourceCalculationTemplatesProvider,
            IQuotationComparisonProvider quotationComparisonProvider)
        {
            _resourceSearchItemViewModelFactory = resourceSearchItemViewModelFactory;
            _resourceSearchFolderViewModelFactory = resourceSearchFolderViewModelFactory;
            _resourceProvider = resourceProvider;
            _resourceCalculationTemplatesProvider = resourceCalculationTemplatesProvider;
            _quotationComparisonProvider = quotationComparisonProvider;
            // Fixes the scope this strategy reports to the project, since it only reads local
            // data.
            Scope = ResourceSearchScope.Project;
        }

        public override IEnumerable<ResourceSearchItemViewModel> DoSearch(string searchTerm, IResourceSearchField[] fields, ResourceSearchMode mode, CaseSensitivity caseSensitivity)
        {
            var resources = _resourceProvider.GetLocalResources();

            // The resources are turned into an array once, so the provider's sequence is
            // enumerated a single time before the view models are built.
            var localResources = resources.ToArray();

            var catById = _resourceProvider.GetLocalCategoryFolders()
                .ToDictionaryWithCapacity(i => i.Id);

            // Folder view models are keyed by their own Id, so a resource can find its folder
            // through its FolderId.
            var categoryVms = catById.Values
                .Select(cat => _resourceSearchFolderViewModelFactory.Invoke(cat.Name, cat.ParentId, cat.Id, false, false, cat))
                .ToDictionaryWithCapacity(i => i.Id);

            // Comparisons and templates are reduced to Id-to-name maps, which are passed on to
            // DoSearchInternal.
            var quotationComparisonNameById = _quotationComparisonProvider.GetAllComparisons()
                .ToDictionaryWithCapacity(i => i.Id, i => i.Name);

            var templatesById = _resourceCalculationTemplatesProvider.GetTemplates().ToDictionaryWithCapacity(i => i.Id, i => i.Name);

            var viewModels = localResources
                .Select(i => _resourceSearchItemViewModelFactory.Invoke(i, categoryVms[i.FolderId]))
                .ToArray();

            // The search runs over the prepared view models with the caller's term, fields, mode
            // and case sensitivity.
            var context = DoSearchInternal(viewModels, searchTerm, fields, mode, caseSensitivity, quotationComparisonNameById, templatesById);

            return GetSearchResults(context);
        }
    }
}
