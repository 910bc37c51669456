/*
 * Copies and pastes cost schedule grid rows for every schedule kind, which each supply their own
 * clipboard format and clipboard model through the abstract members. Copy asks the view, through a
 * client request on the event broker, for a data object, adds the schedule kind's model to it
 * under its format name, and hands it to the clipboard manager. Paste, PasteCell and
 * PasteCostEstimate each pick a strategy from the injected list, pass ContextDescription on to it
 * when it accepts one, and run it with LockScope. The Can… methods gate these calls by format,
 * target editability and, for single-column text, whether every parsed row fits the target field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Behaviours;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;
using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

/// <summary>
/// TFields must be an enum, because its member names are the field names accepted for pasting;
/// Enum.GetNames throws for any other type.
/// </summary>
public abstract class CostScheduleClipboardContextBase<TItemViewModel, TItemModel, TClipboardModel, TFields>
    : PasteCellClipboardContextBase<TItemViewModel, TClipboardModel>,
        ICanPerformCostEstimatePaste<TItemViewModel>,
        IHavePasteContextDescription
    where TItemViewModel : CostScheduleItemViewModel<TItemModel>, ICanBeLocked
    where TItemModel : ICostScheduleItemDataModel
{
    protected readonly IClientEventBroker ClientEventBroker;
    /// <summary>
    /// Each strategy carries metadata with a Format and a PasteDataType, and PasteCell matches on
    /// both of these values.
    /// </summary>
    protected readonly IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> PasteStrategies;
    protected readonly IUserColumnsProvider UserColumnsProvider;
    private readonly ICostEstimateClientHelperService _costEstimateClientHelperService;
    private readonly IClipboardManager _clipboardManager;

    /// <summary>
    /// Copy uses the ToString of this value as the key for the clipboard model in the data object.
    /// </summary>
    protected abstract ClipboardDataFormats ClipboardDataFormat { get; }

    /// <summary>
    /// The clipboard model of the copied rows (the schedule kind's own model).
    /// </summary>
    protected abstract TClipboardModel GetClipboardModel(IEnumerable<TItemViewModel> source);

    protected CostScheduleClipboardContextBase(
        IClientEventBroker clientEventBroker,
        IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies,
        IUserColumnsProvider userColumnsProvider,
        ICostEstimateClientHelperService costEstimateClientHelperService,
        IClipboardManager clipboardManager)
        : base(clientEventBroker, clipboardManager)
    {
        ClientEventBroker = clientEventBroker;
        PasteStrategies = pasteStrategies;
        UserColumnsProvider = userColumnsProvider;
        _costEstimateClientHelperService = costEstimateClientHelperService;
        _clipboardManager = clipboardManager;
    }

    #region IHavePasteContextDescription

    /// <summary>
    /// Whoever starts the paste sets this, and it is copied onto the chosen strategy only when that
    /// strategy implements IHavePasteContextDescription.
    /// </summary>
    public string ContextDescription { get; set; }

    #endregion IHavePasteContextDescription

    /// <summary>
    /// CanPaste uses this as a bit mask: a format passes only if all its bits lie inside it. For
    /// example, DirectCostScheduleItem alone or both item formats together pass, while CostEstimate
    /// and CSV formats are let through by separate checks.
    /// </summary>
    protected virtual ClipboardDataFormats AcceptedClipboardDataFormat => ClipboardDataFormats.DirectCostScheduleItem | ClipboardDataFormats.OverheadCostScheduleItem;

    public override void Copy(IEnumerable<TItemViewModel> source, Action onCompleted = null)
    {
        // The busy notice is disposed before onCompleted runs, so the callback runs outside the
        // busy scope.
        using (new Busy("Copying..."))
        {
            var clipboardModel = GetClipboardModel(source);
            // The data object is read back from the request after publishing and reused, so the
            // schedule model is stored next to whatever formats it already holds and all of them
            // are written in a single clipboard call.
            var request = new CopySelectedCellsToClipboardClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            var dataObject = request.ClipboardFormats;
            dataObject[ClipboardDataFormat.ToString()] = clipboardModel;
            _clipboardManager.SetClipboardData(dataObject);
        }

        onCompleted?.Invoke();
    }

    public override void Paste(PasteData<TItemViewModel> pasteData)
    {
        if (pasteData.Format == ClipboardDataFormats.NoneSet)
        {
            throw new InvalidOperationException("Unknown clipboard data format.");
        }

        // Takes the last matching strategy, whereas PasteCostEstimate takes the first, so the
        // order of the matches decides which strategy runs. Last throws if nothing matches.
        var pasteStrategyMeta = GetPasteStrategies(PasteStrategies, pasteData).Last();

        if (pasteStrategyMeta.Value is IHavePasteContextDescription pasteWithContext)
        {
            pasteWithContext.ContextDescription = ContextDescription;
        }

        pasteStrategyMeta.Value.Execute(LockScope, pasteData);
    }

    public override void PasteCell(PasteData<TItemViewModel> pasteData)
    {
        // NoneSet is rejected here only when there is non-blank text; NoneSet with empty text
        // still reaches the single-column strategy.
        if (pasteData.Format == ClipboardDataFormats.NoneSet && pasteData.ClipboardText.IsNotNullOrWhiteSpace())
        {
            throw new InvalidOperationException("Unknown clipboard data format.");
        }

        // First throws if no strategy is registered for SingleColumnMultipleRow with this calvetro
        // PasteData type.
        var pasteStrategyMeta = PasteStrategies.First(p => p.Metadata.Format == ClipboardDataFormats.SingleColumnMultipleRow && p.Metadata.PasteDataType == typeof(PasteData<TItemViewModel>));

        if (pasteStrategyMeta.Value is IHavePasteContextDescription pasteWithContext)
        {
            pasteWithContext.ContextDescription = ContextDescription;
        }

        pasteStrategyMeta.Value.Execute(LockScope, pasteData);
    }

    public override bool CanPaste(PasteData<TItemViewModel> pasteData)
    {
        if (pasteData.Format == ClipboardDataFormats.NoneSet)
        {
            return false;
        }

        // A format is refused unless its bits fit the accepted mask, it equals CostEstimate, or it
        // is a CSV format.
        if (((pasteData.Format & AcceptedClipboardDataFormat) != pasteData.Format) &&
            pasteData.Format != ClipboardDataFormats.CostEstimate &&
            !pasteData.Format.IsCsvFormat())
        {
            return false;
        }

        var canPaste = true;

        if (pasteData.Format == ClipboardDataFormats.SingleColumnMultipleRow)
        {
            // The header row is dropped, and each remaining row is later checked against the
            // target field of TItemModel.
            var rows = CsvParsing.ParseCsv(pasteData.ClipboardText, pasteData.Format).ParsedRowsWithoutHeader;
            // Custom column names are built by formatting each user column's Id into the resource
            // string, whereas CanPasteCell compares against UniqueDisplayColumnName instead.
            var customColumnFields = UserColumnsProvider.ScheduleUserColumns.Select(i => Resources.CustomColumnNameFormatString.FormatWith(i.Id)).ToArray();

            // The field should be able to be pasted if it is a custom column or a model field that can accept data from all rows.
            if (!IsUserColumn(pasteData.Field, customColumnFields) && (!Enum.GetNames(typeof(TFields)).Contains(pasteData.Field) || rows.Any(row => !AssignmentInspector.CanAssignDataToTargetField(typeof(TItemModel), pasteData.Field, row))))
            {
                canPaste = false;
            }
        }
        else if (pasteData.Format == ClipboardDataFormats.CostEstimate)
        {
            // A cost estimate paste needs at least one target that is standard, has a quantity and
            // is not read-only for its state. CanPasteCostEstimate is stricter and requires all
            // targets to meet its conditions.
            canPaste = pasteData.Targets != null && pasteData.Targets
                .Any(x => x.IsStandard &&
                          x.Model.Quantity != null &&
                          !_costEstimateClientHelperService.IsReadOnlyForState(x.Model.ItemState));
        }

        return canPaste;
    }

    #region IPasteCellClipboardContext<TViewModel> implementation

    public override bool CanPasteCell(PasteData<TItemViewModel> pasteData)
    {
        // The clipboard CSV content is validated first, before the view is queried for its
        // selection.
        if (!_clipboardManager.GetCurrentClipboardContents().GetCsvContent().IsDataValidForPasteCell())
        {
            return false;
        }

        // The selection may contain null cells; these and cells without a field name are dropped
        // from allColumns.
        var selectedCells = GetSelectedCells();
        var allColumns = selectedCells
            .Select(cell => cell?.FieldName)
            .WithoutNullElements()
            .ToArray();

        if (allColumns.Length == 0)
        {
            return false;
        }

        // First cannot throw here, because allColumns is non-empty, so at least one cell has a
        // field name.
        var focusedCell = selectedCells.First(cell => cell?.FieldName != null);

        if (focusedCell.ColumnReadOnly || !focusedCell.AllowEditing)
        {
            return false;
        }

        var targetField = allColumns[0];

        // All target cells should belong to the same column
        if (allColumns.Any(cell => cell != targetField))
        {
            return false;
        }

        // Column is editable, allowed to edit
        // Sufficient condition: Focused cell is editable and do not spread over multiple columns
        // Necessary condition: At least one target is allowed to edit
        if (pasteData.Targets.All(csi => csi.IsFieldReadOnly(pasteData.Field)))
        {
            return false;
        }

        // User columns are matched here by unique display name, not by the Id-based names used in
        // CanPaste.
        var userColumns = UserColumnsProvider.ScheduleUserColumns.Select(c => c.UniqueDisplayColumnName).ToArray();

        return Enum.GetNames(typeof(TFields)).Contains(pasteData.Field) || IsUserColumn(pasteData.Field, userColumns);
    }

    /// <summary>
    /// Returns an empty array when the view is not an IHaveAGrid or has no selection information,
    /// so callers never receive null.
    /// </summary>
    private ICellInformation[] GetSelectedCells()
    {
        var request = new GetViewClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(request, true);
        var grid = request.View as IHaveAGrid;
        return grid?.Grid.SelectedCellInformation?.ToArray() ?? Array.Empty<ICellInformation>();
    }

    private bool IsUserColumn(string field, string[] userColumns) => userColumns.Contains(field);

    #endregion IPasteCellClipboardContext<TViewModel> implementation

    /// <summary>
    /// All targets must have a quantity, a state that is not read-only and no lock, there must be
    /// at least one target, and the clipboard helper must accept the current contents.
    /// </summary>
    public virtual bool CanPasteCostEstimate(PasteData<TItemViewModel> pasteData)
    {
        var dataObject = _clipboardManager.GetCurrentClipboardContents();
        return pasteData.Targets != null &&
               pasteData.Targets.Any() &&
               pasteData.Targets.All(i => i.Quantity is not null && !_costEstimateClientHelperService.IsReadOnlyForState(i.Model.ItemState) && !i.IsLocked) &&
               CostEstimatePasteClipboardHelpers.CanPaste(dataObject);
    }

    public void PasteCostEstimate(PasteData<TItemViewModel> pasteData)
    {
        if (pasteData.Format == ClipboardDataFormats.NoneSet)
        {
            throw new InvalidOperationException("Unknown clipboard data format.");
        }

        // Takes the first matching strategy, unlike Paste, which takes the last; First throws if
        // no strategy matches.
        var pasteStrategyMeta = GetPasteStrategies(PasteStrategies, pasteData).First();

        if (pasteStrategyMeta.Value is IHavePasteContextDescription pasteWithContext)
        {
            pasteWithContext.ContextDescription = ContextDescription;
        }

        pasteStrategyMeta.Value.Execute(LockScope, pasteData);
    }
}
