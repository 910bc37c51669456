/*
 * A derived strategy passes its view models and two id-to-name dictionaries to DoSearchInternal,
 * then reads the matches through GetSearchResults. For each view model, GetFieldValues turns each
 * selected field into zero or more strings and IsMatch tests each of them; one matching string in
 * any field is enough. No state is kept between searches: each call builds a new context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.Search.ResourceSearch.Strategies
{
    /// <summary>
    /// Base of the resource search strategies: matches the search term against the chosen fields
    /// of each resource (text that starts with or includes the term, with or without case), the
    /// comparison and calculation template names looked up by id.
    /// </summary>
    public abstract class ResourceSearchStrategyBase : IResourceSearchStrategy
    {
        /// <summary>
        /// Only derived strategies set it; nothing in this base class reads it.
        /// </summary>
        public ResourceSearchScope Scope { get; protected set; }

        public abstract IEnumerable<ResourceSearchItemViewModel> DoSearch(string searchTerm, IResourceSearchField[] fields, ResourceSearchMode mode, CaseSensitivity caseSensitivity);

        /// <summary>
        /// Matches every item; a blank term matches all of them.
        /// </summary>
        protected ResourceSearchContext DoSearchInternal(ResourceSearchItemViewModel[] viewModels, string searchTerm,
            IResourceSearchField[] fields, ResourceSearchMode mode, CaseSensitivity caseSensitivity,
            IDictionary<Guid, string> quotationComparisonNameById, IDictionary<Guid, string> templatesById)
        {
            var context = new ResourceSearchContext();
            // Null fields mean no fields, and duplicates are removed so each field is checked
            // once; with no fields and a non-empty term, nothing matches.
            var searchFields = (fields ?? Array.Empty<IResourceSearchField>()).Select(f => f.Field).Distinct().ToArray();
            // Any value other than Sensitive ignores case, and both comparisons use the current
            // culture's rules.
            var comparison = caseSensitivity == CaseSensitivity.Sensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;

            foreach (var viewModel in viewModels)
            {
                // Only a null or empty term skips matching, so a term of spaces is searched like
                // any other. Matches keep the order of the input view models.
                if (string.IsNullOrEmpty(searchTerm) ||
                    searchFields.Any(field => GetFieldValues(viewModel.Resource, field, quotationComparisonNameById, templatesById)
                        .Any(value => IsMatch(value, searchTerm, mode, comparison))))
                {
                    context.Matches.Add(viewModel);
                }
            }

            return context;
        }

        protected IEnumerable<ResourceSearchItemViewModel> GetSearchResults(ResourceSearchContext context)
        {
            // Copies the list, so the caller gets an array that later changes to the context do
            // not touch.
            return context.Matches.ToArray();
        }

        private static bool IsMatch(string value, string searchTerm, ResourceSearchMode mode, StringComparison comparison)
        {
            // Missing names, null rates and failed lookups all arrive here as null or empty and
            // never match.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Any mode other than StartsWith is a contains test. Example: value "Concrete Pump",
            // term "pump", case ignored: StartsWith is false, while IndexOf returns 9, so it
            // matches.
            return mode == ResourceSearchMode.StartsWith
                ? value.StartsWith(searchTerm, comparison)
                : value.IndexOf(searchTerm, comparison) >= 0;
        }

        private static IEnumerable<string> GetFieldValues(ResourceModel resource, ResourceSearchFields field,
            IDictionary<Guid, string> quotationComparisonNameById, IDictionary<Guid, string> templatesById)
        {
            // ResourceType yields both the type's description and the folder path, and
            // SpreadsheetNamedReference yields both the base and sell name cells, so either one
            // can match; a field not listed yields nothing.
            switch (field)
            {
                case ResourceSearchFields.Name:
                    return new[] { resource.Name };
                case ResourceSearchFields.Description:
                    return new[] { resource.Description };
                case ResourceSearchFields.ResourceType:
                    return new[] { resource.ResourceType.ToDescription(), resource.FolderPath };
                case ResourceSearchFields.Unit:
                    return new[] { resource.Unit };
                case ResourceSearchFields.State:
                    return new[] { resource.State.ToDescription() };
                case ResourceSearchFields.BaseRate:
                    // Rates are formatted in the current culture, so the term must use its decimal
                    // separator: 1234.5 becomes "1234,5" where the comma is the separator.
                    return new[] { resource.BaseRate?.ToString(CultureInfo.CurrentCulture) };
                case ResourceSearchFields.SellRate:
                    return new[] { resource.SellRate?.ToString(CultureInfo.CurrentCulture) };
                case ResourceSearchFields.TaxImpost:
                    return new[] { resource.TaxImpost?.ToString(CultureInfo.CurrentCulture) };
                case ResourceSearchFields.Code:
                    return new[] { resource.Code };
                case ResourceSearchFields.ProjectSourceProjectName:
                    return new[] { resource.ProjectSource?.ProjectName };
                case ResourceSearchFields.CurrencyCode:
                    return new[] { resource.CurrencyCode };
                case ResourceSearchFields.Supplier:
                    return new[] { resource.Supplier };
                case ResourceSearchFields.ComparisonName:
                    return new[] { Lookup(quotationComparisonNameById, resource.QuoteComparisonId) };
                case ResourceSearchFields.CalculationTemplate:
                    return new[] { Lookup(templatesById, resource.ResourceTemplateId) };
                case ResourceSearchFields.BaseRateSpreadsheetNamedReference:
                    return new[] { resource.BaseRateExcelCellIdentifier?.NameCell };
                case ResourceSearchFields.SellRateSpreadsheetNamedReference:
                    return new[] { resource.SellRateExcelCellIdentifier?.NameCell };
                case ResourceSearchFields.SpreadsheetNamedReference:
                    return new[] { resource.BaseRateExcelCellIdentifier?.NameCell, resource.SellRateExcelCellIdentifier?.NameCell };
                default:
                    return Array.Empty<string>();
            }
        }

        private static string Lookup(IDictionary<Guid, string> namesById, Guid? id)
        {
            // A null id, a null dictionary or an id not in it all give null, which never matches.
            return id.HasValue && namesById != null && namesById.TryGetValue(id.Value, out var name) ? name : null;
        }

        /// <summary>
        /// The items a search matched.
        /// </summary>
        protected sealed class ResourceSearchContext
        {
            public List<ResourceSearchItemViewModel> Matches { get; } = new List<ResourceSearchItemViewModel>();
        }
    }
}
