/*
 * Reads the named-cell values of the project's attached spreadsheets, compares them with the base
 * and sell rates of unlocked local resources linked to those cells, and builds a reversible
 * operation that writes the chosen cell values back. CanExecuteFailedReasons and BuildOperation
 * filter resources the same way, and both call GetResourceSyncValueLookup, which pairs each
 * resource with a ResourceSyncValues holding its current rates and the values found in its cells.
 * BuildOperation shows a modal listing the resources that need syncing. Only when the modal is
 * accepted does GetSyncOperationFactory turn the selection into forward and undo requests. The
 * modal view model is cleaned up whether it is accepted or cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;

[Privilege(typeof(SyncLinkedBaseResourceBaseRateValuesPrivilege))]
[RibbonKeyTip("NS")]
[RibbonCaption("Sync Values")]
[RibbonToolTip("Sync the value of Base Resources that are linked to a Spreadsheet named cell.")]
[RibbonGlyph("SyncItem", IconSize.Medium)]
[RibbonOwnerViewId("CA37C200-F999-450E-B0D3-C4C574F6589A")]
[MinimumProductEdition(Editions.Professional)]
[RibbonGroup(RibbonGroup.Sync, 5)]
[AppearsOnContextMenu(false)]
public class SyncLinkedFieldsAction : ReadOnlyAwareReversibleActionBase, IButtonAction
{
    private readonly IProjectAttachmentsProvider _projectAttachmentProvider;
    private readonly IResourceProvider _resourceProvider;
    private readonly IModalDialogProvider _modalDialogProvider;
    /// <summary>
    /// Creates the operation that applies the forward and undo lists; despite its name it also
    /// receives the sell-rate lists.
    /// </summary>
    private readonly SyncLinkedBaseResourceRatesOperation.Factory _syncLinkedBaseResourceBaseRateOperationFactory;
    private readonly SyncBaseResourceRatesViewModel.Factory _syncBaseResourceRatesViewModelFactory;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

    public SyncLinkedFieldsAction(ISecurityProvider securityProvider, IProjectAttachmentsProvider projectAttachmentProvider, IResourceProvider resourceProvider, IModalDialogProvider modalDialogProvider, SyncLinkedBaseResourceRatesOperation.Factory syncOperationFactory, SyncBaseResourceRatesViewModel.Factory syncBaseResourceRatesViewModelFactory, ICurrentProjectInformationProvider currentProjectInformationProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
    {
        _projectAttachmentProvider = projectAttachmentProvider;
        _resourceProvider = resourceProvider;
        _modalDialogProvider = modalDialogProvider;
        _syncLinkedBaseResourceBaseRateOperationFactory = syncOperationFactory;
        _syncBaseResourceRatesViewModelFactory = syncBaseResourceRatesViewModelFactory;
        _currentProjectInformationProvider = currentProjectInformationProvider;
    }

    /// <summary>
    /// Adds one reason after the base reasons: no unlocked linked resource has a found cell value
    /// that differs from its current rate. Because decimal? inequality treats null and 14 as
    /// unequal, a resource with a null current rate and a found value counts as out of sync here,
    /// unlike in RequiresSync.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            foreach(string reason in base.CanExecuteFailedReasons)
            {
                yield return reason;
            }

            // The filter keeps resources with at least one cell link that are not locked. It is
            // evaluated each time the reasons are enumerated, so resources and spreadsheets are
            // read again on each pass.
            var toAnalyse = _resourceProvider.GetLocalResources().Where(resource => (resource.BaseRateExcelCellIdentifier.IsNotNull() || resource.SellRateExcelCellIdentifier.IsNotNull()) && !resource.IsLocked).ToArray();
            var sheets = _projectAttachmentProvider.Spreadsheets;

            if (GetResourceSyncValueLookup(toAnalyse, sheets).Where(kvp => ((kvp.Value.BaseRateSyncValue != null) && (kvp.Key.BaseRate != kvp.Value.BaseRateSyncValue)) || ((kvp.Value.SellRateSyncValue != null) && (kvp.Key.SellRate != kvp.Value.SellRateSyncValue))).Select(kvp => kvp.Key).ToArray().IsNullOrEmpty())
            {
                yield return Properties.Resources.NoResourceLinkedOutOfSyncMessage;
            }
        }
    }

    /// <summary>
    /// Shows an information alert and returns Stop when there are no spreadsheets or no linked
    /// unlocked resources. It also returns Stop when the modal is not accepted.
    /// </summary>
    public override IReversibleOperation BuildOperation()
    {
        var sheets = _projectAttachmentProvider.Spreadsheets;
        if (sheets.None())
        {
            Alert.OfInformation(Properties.Resources.Sync, Properties.Resources.ThereAreNoSpreadsheetsAvailableMessage);
            return ReversibleOperationBase.Stop;
        }

        //GET RESOURCES
        ResourceModel[] resourcesWithLinkedCells = _resourceProvider.GetLocalResources().Where(resource => (resource.BaseRateExcelCellIdentifier.IsNotNull() || resource.SellRateExcelCellIdentifier.IsNotNull()) && !resource.IsLocked).ToArray();
        if (resourcesWithLinkedCells.None())
        {
            Alert.OfInformation(Properties.Resources.Sync, Properties.Resources.NoResourceLinkedToSpreadsheetNameCellMessage);
            return ReversibleOperationBase.Stop;
        }

        // The lookup is materialised so that the modal and GetSyncOperationFactory work with the
        // same ResourceSyncValues objects; enumerating the iterator again would build new ones.
        var lookup = GetResourceSyncValueLookup(resourcesWithLinkedCells, sheets).ToArray();
        if (lookup.Length == 0)
        {
            Alert.OfInformation(Properties.Resources.Sync, Properties.Resources.NoResourceLinkedOutOfSyncMessage);
            return ReversibleOperationBase.Stop;
        }

        // The modal gets only entries where a rate and its cell value both exist and differ, for
        // example BaseRate 12.50 with cell 14.00. The full lookup is still passed on below.
        var resourcesData = lookup.Where(kvp => kvp.Value.BaseRateRequiresSync || kvp.Value.SellRateRequiresSync).Select(kvp => kvp.Value).ToArray();
        //SHOW SYNC MODAL
        SyncBaseResourceRatesViewModel modal = _syncBaseResourceRatesViewModelFactory(resourcesData);
        // ShowModal returns bool?, so false and null both fall through to cleanup and Stop.
        if (_modalDialogProvider.ShowModal(modal) == true)
        {
            return GetSyncOperationFactory(modal, lookup);
        }

        modal.Cleanup();

        return ReversibleOperationBase.Stop;
    }

    /// <summary>
    /// Walks every lookup entry and keeps resources whose Id matches a selected row. For each rate
    /// that has a selected row and a cell link, it adds a request carrying the cell value and an
    /// undo request carrying the current rate. For example, base 12.50 with cell 14.00 gives a
    /// forward value of 14.00 and an undo value of 12.50. GetValueOrDefault sends a null value as
    /// 0.
    /// </summary>
    private IReversibleOperation GetSyncOperationFactory(SyncBaseResourceRatesViewModel viewModel, KeyValuePair<ResourceModel, ResourceSyncValues>[] resourceSyncValues)
    {
        var selectedResources = viewModel.GetResourcesToSync();

        //GENERATE SYNC REQUEST ITEMS
        var baseRateRequests = new List<Dtos.Resources.SyncLinkedBaseResourceBaseRateRequest>();
        var sellRateRequests = new List<Dtos.Resources.SyncLinkedBaseResourceSellRateRequest>();
        var baseRateUndoRequests = new List<Dtos.Resources.SyncLinkedBaseResourceBaseRateRequest>();
        var sellRateUndoRequests = new List<Dtos.Resources.SyncLinkedBaseResourceSellRateRequest>();
        foreach (var resourceSyncValue in resourceSyncValues)
        {
            var resource = resourceSyncValue.Key;
            var syncValues = resourceSyncValue.Value;
            // All matching rows are kept, because each row is checked for its SyncProperty below,
            // which lets base and sell rate be chosen separately.
            var resourceViewModel = selectedResources.Where(i => i.Id == resource.Id).ToArray();

            if (resourceViewModel.IsNullOrEmpty()) continue;

            if (resourceViewModel.Any(rsm => rsm.SyncProperty == ResourceSyncProperty.BaseRate) && resource.BaseRateExcelCellIdentifier.IsNotNull())
            {
                baseRateRequests.Add(new Dtos.Resources.SyncLinkedBaseResourceBaseRateRequest() { Id = resource.Id, BaseRate = syncValues.BaseRateSyncValue.GetValueOrDefault() });
                baseRateUndoRequests.Add(new Dtos.Resources.SyncLinkedBaseResourceBaseRateRequest() { Id = resource.Id, BaseRate = resource.BaseRate.GetValueOrDefault() });
            }

            if (resourceViewModel.Any(rsm => rsm.SyncProperty == ResourceSyncProperty.SellRate) && resource.SellRateExcelCellIdentifier.IsNotNull())
            {
                sellRateRequests.Add(new Dtos.Resources.SyncLinkedBaseResourceSellRateRequest() { Id = resource.Id, SellRate = syncValues.SellRateSyncValue.GetValueOrDefault() });
                sellRateUndoRequests.Add(new Dtos.Resources.SyncLinkedBaseResourceSellRateRequest() { Id = resource.Id, SellRate = resource.SellRate.GetValueOrDefault() });
            }
        }

        // The selection has already been read, so the view model is cleaned up here;
        // BuildOperation does not call Cleanup on this path.
        viewModel.Cleanup();

        // Any of the four lists can be empty when no selected row matched a linked rate.
        return _syncLinkedBaseResourceBaseRateOperationFactory(this.LockScope, baseRateRequests, baseRateUndoRequests, sellRateRequests, sellRateUndoRequests);
    }

    /// <summary>
    /// Maps each sheet name, as returned by WithoutFileExtension, to its named-cell values, then
    /// lazily yields one pair per resource in input order. When two sheets produce the same key,
    /// the first one wins. ToDictionary throws if one sheet has two named cells with the same name.
    /// Keys use the default case-sensitive comparison.
    /// </summary>
    private static IEnumerable<KeyValuePair<ResourceModel, ResourceSyncValues>> GetResourceSyncValueLookup(IEnumerable<ResourceModel> resources, IEnumerable<SpreadsheetDataModel> spreadsheets)
    {
        var spreadsheetLookup = new Dictionary<string, Dictionary<string, decimal>>();
        foreach (var sheet in spreadsheets)
        {
            string nameWithoutExtension = sheet.Name.WithoutFileExtension();
            if (!spreadsheetLookup.ContainsKey(nameWithoutExtension))
            {
                spreadsheetLookup.Add(nameWithoutExtension, sheet.NamedCells.ToDictionary(k => k.Name, v => v.Value));
            }
        }

        foreach (var resource in resources)
        {
            // A rate without a cell link gets a null sync value, so it never counts as needing
            // sync.
            var resourceSyncValues = new ResourceSyncValues() { Resource = resource, BaseRateSyncValue = resource.BaseRateExcelCellIdentifier.IsNotNull() ? GetValueFromSpreadsheet(resource.BaseRateExcelCellIdentifier, spreadsheetLookup) : null, SellRateSyncValue = resource.SellRateExcelCellIdentifier.IsNotNull() ? GetValueFromSpreadsheet(resource.SellRateExcelCellIdentifier, spreadsheetLookup) : null };

            yield return new KeyValuePair<ResourceModel, ResourceSyncValues>(resource, resourceSyncValues);
        }
    }

    /// <summary>
    /// Returns null when the identifier, the lookup or the sheet name is missing, when no key
    /// equals SpreadsheetName exactly, or when that sheet has no cell named NameCell. A cell
    /// holding 0 still returns 0, not null.
    /// </summary>
    private static decimal? GetValueFromSpreadsheet(Dtos.ProjectAttachments.ExcelCellIdentifier excelCellIdentifier, Dictionary<string, Dictionary<string, decimal>> spreadsheetLookup)
    {
        if (excelCellIdentifier.IsNull() || spreadsheetLookup.IsNullOrEmpty() || excelCellIdentifier.SpreadsheetName.IsNullOrEmpty())
        {
            return null;
        }

        Dictionary<string, decimal> foundSpreadsheet = null;
        decimal foundAttachment = 0.00m;
        if (!spreadsheetLookup.TryGetValue(excelCellIdentifier.SpreadsheetName, out foundSpreadsheet))
        {
            return null;
        }

        if (!foundSpreadsheet.TryGetValue(excelCellIdentifier.NameCell, out foundAttachment))
        {
            return null;
        }

        return foundAttachment;
    }
}

/// <summary>
/// Pairs a resource with the values read from its linked cells. BaseRate and SellRate read through
/// Resource, so Resource must be set before either is used.
/// </summary>
public class ResourceSyncValues
{
    public ResourceModel Resource { get; set; }
    public decimal? SellRate => Resource.SellRate;
    public decimal? SellRateSyncValue { get; set; }

    /// <summary>
    /// True only when both the current sell rate and the cell value exist and differ: 10 against 10
    /// gives false, null against 10 gives false, and 10 against 12 gives true.
    /// </summary>
    public bool SellRateRequiresSync
    {
        get
        {
            if (SellRate is not null && SellRateSyncValue is not null)
            {
                return SellRate.Value != SellRateSyncValue.Value;
            }
            
            return false;
        }
    }

    public decimal? BaseRate => Resource.BaseRate;
    public decimal? BaseRateSyncValue { get; set; }

    /// <summary>
    /// Applies the same rule as SellRateRequiresSync to the base rate.
    /// </summary>
    public bool BaseRateRequiresSync
    {
        get
        {
            if (BaseRate is not null && BaseRateSyncValue is not null)
            {
                return BaseRate.Value != BaseRateSyncValue.Value;
            }
            
            return false;
        }
    }

    public ResourceSyncValues()
    {
    }
}
