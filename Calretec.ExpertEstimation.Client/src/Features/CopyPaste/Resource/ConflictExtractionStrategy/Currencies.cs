/*
 * Sorts the currencies of pasted resources into those that can be added to the target project as
 * they are and those that clash with it. For each non-group resource with a currency code, a
 * conflict processor compares that currency with the project's base currency and currency list. A
 * currency with no conflicts that the project lacks goes into NonConflictingCurrencies, keyed by
 * code. Otherwise a matching conflict is stored with a default decision, either under the
 * resource's dependency-tree entry or in ConflictedCurrencies. It declares itself not applicable
 * to pastes within the same project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public class Currencies : IResourceConflictExtractor
{
    private readonly ICurrencyProvider _currencyProvider;
    private readonly IProjectCurrencyConflictResolutionProcessor _oldConflictProcessor;

    public Currencies(ICurrencyProvider currencyProvider, IProjectCurrencyConflictResolutionProcessor oldConflictProcessor)
    {
        _currencyProvider = currencyProvider;
        _oldConflictProcessor = oldConflictProcessor;
    }

    public virtual int ProcessOrder => 4;

    /// <inheritdoc/>
    public bool ApplicableToSameProjectPastes => false;

    public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
    {
        if (models is null)
        {
            throw new ArgumentNullException(nameof(models));
        }

        if (result is null)
        {
            throw new ArgumentNullException(nameof(result));
        }

        Process(models.ResourceScheduleDetails, result);
    }

    protected void Process(ResourceScheduleDetailsClipboardModel clipboardModel, ConflictResolutionDecisions result)
    {
        if (clipboardModel is null)
        {
            throw new ArgumentNullException(nameof(clipboardModel));
        }

        if (result is null)
        {
            throw new ArgumentNullException(nameof(result));
        }

        // Both values are read once per call and shared by the checks for every resource.
        var projectBaseCurrency = _currencyProvider.GetProjectBaseCurrency();
        var projectCurrencies = _currencyProvider.GetProjectCurrencies();

        // The same list instance is passed to every GetCurrencyConflicts call below.
        var currencyPasteDtos = new List<ResourceCurrencyPasteDto>();
        var projectCurrencyCodes = projectCurrencies.Select(i => i.CurrencyCode).ToList();

        clipboardModel.Resources.ForEach(resource =>
        {
            var resourceCurrency = resource.ResourceCurrency;
            // Group resources, and resources whose currency is missing or has a blank code, are
            // skipped and add nothing to either collection.
            if (resource.IsGroupResource || resourceCurrency is null || resourceCurrency.CurrencyCode.IsNotNullOrWhiteSpace() == false)
            {
                return;
            }

            // Each currency is checked on its own by wrapping it in a one-element array.
            var currencyResolutions = _oldConflictProcessor.GetCurrencyConflicts(new[] { resourceCurrency }, projectBaseCurrency, projectCurrencies, currencyPasteDtos);
            var hasCurrencyConflicts = currencyResolutions.Any();
            // A currency the project already has and that has no conflicts falls through; the
            // conflict dictionary is then empty, the lookup below fails, and nothing is recorded.
            if (!hasCurrencyConflicts && !projectCurrencyCodes.Contains(resourceCurrency.CurrencyCode))
            {
                result.NonConflictingCurrencies[resourceCurrency.CurrencyCode] = resourceCurrency;
                return;
            }

            // we have a currency conflict
            var conflictCurrencyResolutions = currencyResolutions.ToDictionary(i => i.ResolvedCurrency.CurrencyCode);
            // The lookup uses the resource's own CurrencyCode, not the code on ResourceCurrency.
            // ToDictionary throws if two resolutions share a resolved currency code.
            if (!string.IsNullOrWhiteSpace(resource.CurrencyCode) && conflictCurrencyResolutions.TryGetValue(resource.CurrencyCode, out var conflictCurrency))
            {
                // A resource already in the dependency tree gets the conflict under its own entry;
                // any other resource puts it in the flat ConflictedCurrencies set.
                if (result.DependencyTree.TryGetValue(resource, out var deps))
                {
                    result.DependencyTree[resource].Currencies[conflictCurrency] = default;
                }
                else
                {
                    result.ConflictedCurrencies[conflictCurrency] = default;
                }
            }
        });
    }
}
