using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;

/// <summary>
///     Class CurrencyAnalysisReportOptionsViewModel.
/// </summary>
/// <seealso cref="ReportOptionsViewModel" />
public class CurrencyAnalysisReportOptionsViewModel :
    ReportOptionsViewModel<CurrencyAnalysisReportDisplayOptionsModel, CurrencyAnalysisReportDto>
{
    /// <summary>
    ///     Initializes a new instance of the CurrencyAnalysisReportOptionsViewModel class.
    /// </summary>
    /// <param name="clientEventBroker"></param>
    /// <param name="securityProvider"></param>
    /// <param name="userPreferenceStore"></param>
    public CurrencyAnalysisReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
        // Item changes are raised through ItemChanged, which the selection logic below depends on.
        Currencies = new BindableCollectionEx<ItemSelectionModel>(true);

        Currencies.ItemChanged += CurrenciesItemChanged;
    }

    /// <summary>
    ///     Gets a value indicating a summary of all included data.
    /// </summary>
    /// <value>The summary.</value>
    public override IEnumerable<string> Summary
    {
        get
        {
            // Summary lines come in a fixed order: resource-type totals, then the currency count,
            // then the base class entries.
            if (ReportOptionsModel.ShowResourceTypes)
            {
                yield return Resources.ShowResourceTypeTotalsSummary;
            }

            // With no currencies loaded, the count line is left out rather than showing 0/0.
            if (Currencies != null && Currencies.Any())
            {
                // The count includes the base currency, which is always selected; for example,
                // with base and two others of which one is picked, this reads 2/3.
                yield return
                    $"{Currencies.Count(u => u.IsSelected)}/{Currencies.Count()} currencies selected";
            }

            foreach (var summary in base.Summary)
            {
                yield return summary;
            }
        }
    }

    /// <summary>
    ///     Gets the currencies to display.
    /// </summary>
    public BindableCollectionEx<ItemSelectionModel> Currencies { get; private set; }

    /// <summary>
    ///     Gets the currency codes that are selected.
    /// </summary>
    public IEnumerable<string> SelectedCurrencyCodes =>
        Currencies
            .Where(m => m.IsSelected)
            .Select(m => m.Name)
            .ToArray();

    /// <summary>
    ///     Gets or sets whether or not all currencies are to be shown. Starts as false, not null, so
    ///     the select-all box begins unchecked before any currencies are loaded, and the new screen
    ///     is not marked dirty.
    /// </summary>
    public bool? AreAllCurrenciesSelected { get; set => Set(ref field, value); } = false;

    /// <summary>
    ///     Sets the data.
    /// </summary>
    /// <param name="dto"></param>
    public override void SetData(CurrencyAnalysisReportDto dto)
    {
        // Stored before the new items are built, because the lambdas below compare each code
        // against it.
        _baseCurrencyCode = dto.BaseCurrencyCode;
        // Only codes not already in the list are added, so existing items keep whatever the user
        // selected.
        var newCurrencyItems = dto
            .CurrencyCodes
            .Where(cc => Currencies.None(c => c.Name == cc))
            .Select(cc => new ItemSelectionModel
            {
                Name = cc,
                IsEnabled = cc != _baseCurrencyCode,
                IsSelected = cc == _baseCurrencyCode
            })
            .ToArray();

        // Items whose codes are no longer in the data are dropped; the others stay as they are.
        var itemsToRemove = Currencies
            .Where(c => dto.CurrencyCodes.None(cc => cc == c.Name))
            .ToArray();

        Currencies.RemoveRange(itemsToRemove);
        Currencies.AddRange(newCurrencyItems);
    }

    private void CurrenciesItemChanged(object sender, NotifyCollectionItemChangeEventArgs<ItemSelectionModel> e)
    {
        // Any change to an item, such as a checkbox toggle, marks the options dirty.
        SetDirty();

        // The select-all state is worked out from every currency except the base one, which cannot
        // be unselected. The guard stops this from running again while select-all is pushing
        // values to the items.
        UpdateCurrencySelection(() => AreAllCurrenciesSelected = Currencies
            .Except(new[]
            {
                Currencies.FirstOrDefault(c => c.Name == _baseCurrencyCode)
            }).TristateAll(item => item.IsSelected));
    }

    /// <summary>
    ///     Marks the dirty.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected override void MarkDirty(string propertyName)
    {
        base.MarkDirty(propertyName);
        if (propertyName == nameof(AreAllCurrenciesSelected))
        {
            // With nothing to select, toggling select-all has no effect.
            if (Currencies == null || Currencies.None())
            {
                return;
            }

            // The indeterminate state (null) is treated as false, so it clears all enabled items.
            var newValue = AreAllCurrenciesSelected.GetValueOrDefault();

            UpdateCurrencySelection(() =>
            {
                // Disabled items, meaning the base currency, are skipped, so it stays selected.
                Currencies
                    .Where(c => c.IsEnabled)
                    .ForEach(item => item.IsSelected = newValue);
            });
        }
    }

    private bool _currencySelectionUpdating;
    private string _baseCurrencyCode;

    private void UpdateCurrencySelection(Action action)
    {
        // Re-entry guard: changing items raises ItemChanged, which would otherwise set
        // AreAllCurrenciesSelected again and feed back into MarkDirty.
        if (_currencySelectionUpdating)
        {
            return;
        }

        _currencySelectionUpdating = true;
        action();
        // The flag is not cleared inside a finally block, so an exception thrown by the action
        // leaves later updates suppressed.
        _currencySelectionUpdating = false;
    }
}
