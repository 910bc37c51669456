/*
 * Each strategy reports the ResourceSearchScope it serves. DoSearch matches a term against the
 * given fields, using a search mode and a case sensitivity, and returns result item view models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.Search.ResourceSearch.Strategies
{
    public interface IResourceSearchStrategy
    {
        ResourceSearchScope Scope { get; }
        IEnumerable<ResourceSearchItemViewModel> DoSearch(string searchTerm, IResourceSearchField[] fields, ResourceSearchMode mode, CaseSensitivity caseSensitivity);
    }
}
