/*
 * Holds the report options shared by the code allocation reports. The options model stores only
 * the selected code set's id, and the code set itself is looked up again in the list the server
 * last sent, so replacing that list can change or clear the selection. The cost schedule subclass
 * adds an items filter. Each SetData rebuilds it from the report's lines with every item selected,
 * narrows it to the saved item ids when ReportOptionsLoadedFromView is set, and then runs the code
 * set handling. Filter changes flow back into the options model and mark the options dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Options shared by the code allocation reports: the code sets of the project (the "CodeSet"
/// list of the options view) and the one selected, kept in the options model.
/// </summary>
public abstract class CodeAllocationsReportOptionsViewModelBase<TOptionsModel, TReportDto>
    : ReportOptionsViewModel<TOptionsModel, TReportDto>
    where TOptionsModel : CodeAllocationsReportOptionsBase, new()
    where TReportDto : CodeAllocationsReportDtoBase
{
    /// <summary>
    /// Starts empty rather than null, so SelectedCodeSet and SetData can search it before the first
    /// server answer arrives.
    /// </summary>
    private CodeSetSummaryForReportDto[] _codeSet = Array.Empty<CodeSetSummaryForReportDto>();

    protected CodeAllocationsReportOptionsViewModelBase(IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
    }

    /// <summary>
    /// The project's code sets, offered for selection.
    /// </summary>
    public CodeSetSummaryForReportDto[] CodeSet
    {
        get => _codeSet;
        private set
        {
            // A null list from the server is stored as empty, so the lookups never need a null
            // check.
            _codeSet = value ?? Array.Empty<CodeSetSummaryForReportDto>();
            NotifyOfPropertyChange(nameof(CodeSet));
            // SelectedCodeSet is computed from this list, so a new list can change it without its
            // setter running; the view is told here.
            NotifyOfPropertyChange(nameof(SelectedCodeSet));
        }
    }

    public CodeSetSummaryForReportDto SelectedCodeSet
    {
        // Null when no id is selected, or when the stored id is not in the current list.
        get => _codeSet.FirstOrDefault(c => c.CodeSetId == ReportOptionsModel.SelectedCodeSetId);
        set
        {
            // Compares the nullable ids, so setting null while none is selected, or the same code
            // set again, changes nothing and raises no notification.
            if (Equals(ReportOptionsModel.SelectedCodeSetId, value?.CodeSetId)) return;
            ReportOptionsModel.SelectedCodeSetId = value?.CodeSetId;
            NotifyOfPropertyChange(nameof(SelectedCodeSet));
        }
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            // The code set line comes first, ahead of every line of the base summary.
            yield return "Code set: " + (GetCodeSetName() ?? "None");
            foreach (var line in base.Summary)
            {
                yield return line;
            }
        }
    }

    /// <summary>
    /// The name of the selected code set; null when none is selected or it no longer exists.
    /// </summary>
    public string GetCodeSetName() => SelectedCodeSet?.CodeSetName;

    /// <summary>
    /// Takes the code sets from the server's answer. When the selected code set is not among them,
    /// the one the server reported on (or else the first) becomes selected.
    /// </summary>
    public override void SetData(TReportDto dto)
    {
        CodeSet = dto.CodeSets;
        if (SelectedCodeSet == null && !_codeSet.IsNullOrEmpty())
        {
            // Example: the list is A, B, the stored id names a set that is not in it, and the
            // server reported on B, so B becomes selected. Had the server reported on a set
            // outside the list, A would be selected.
            SelectedCodeSet = _codeSet.FirstOrDefault(c => c.CodeSetId == dto.CodeSetId) ?? _codeSet[0];
        }
        base.SetData(dto);
    }
}

/// <summary>
/// Options shared by the cost schedule code allocation reports (direct, overhead): the code set
/// choice plus a filter of the schedule items whose lines are printed.
/// </summary>
public abstract class CostScheduleCodeAllocationsReportOptionsViewModelBase<TOptionsModel, TScheduleItem>
    : CodeAllocationsReportOptionsViewModelBase<TOptionsModel, CostScheduleCodeAllocationsReportDto>
    where TOptionsModel : CodeAllocationsReportOptionsBase, ICostScheduleCodeAllocationsReportOptions, new()
    where TScheduleItem : CostScheduleItemDataModel
{
    private readonly ICostScheduleProvider<TScheduleItem> _costScheduleProvider;

    private CostScheduleItemSelectionViewModel itemsFilter = null!;

    protected CostScheduleCodeAllocationsReportOptionsViewModelBase(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore,
        ICostScheduleProvider<TScheduleItem> costScheduleProvider,
        FormattingViewModel.Factory formattingViewModelFactory
    )
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
        this._costScheduleProvider = costScheduleProvider;
        // The filter starts from the item selection filter already stored in the options model.
        this.ItemsFilter = new CostScheduleItemSelectionViewModel(
            formattingViewModelFactory,
            this.ReportOptionsModel.ItemSelectionFilter,
            true
        );

        // Only a change of Filter is copied back into the options model, but any property change
        // of the filter marks the options dirty.
        this.ItemsFilter.PropertyChanged += (sender, args) =>
        {
            if (args.PropertyName is nameof(CostScheduleItemSelectionViewModel.Filter))
                this.ReportOptionsModel.ItemSelectionFilter = this.ItemsFilter.Filter;

            this.IsDirty = true;
        };
    }

    public CostScheduleItemSelectionViewModel ItemsFilter
    {
        get => this.itemsFilter;
        set
        {
            if (ReferenceEquals(this.itemsFilter, value))
                return;

            this.itemsFilter = value;
            this.NotifyOfPropertyChange();
        }
    }

    public override void SetData(CostScheduleCodeAllocationsReportDto dto)
    {
        // Indexes the provider's items by id so each report line can find its schedule item. Every
        // line's Id must be among them, or the dictionary indexer throws KeyNotFoundException.
        var itemModelsById = this
            ._costScheduleProvider.Items.ToDictionaryWithCapacity(
                item => item.Id,
                item => item
            );

        // Every line's item starts selected; LoadSelectedItemIds may clear some of them
        // afterwards.
        var itemSelectionModels = dto
            .Lines.Select(line => new CostScheduleItemSelectionModel(
                itemModelsById[line.Id],
                true
            ))
            .ToArray();

        this.ItemsFilter.SetData(itemSelectionModels);

        // Saved item choices and the migration of stored general options apply only when
        // ReportOptionsLoadedFromView is set.
        if (this.ReportOptionsLoadedFromView)
        {
            this.LoadSelectedItemIds();

            var storedOptions = this._userPreferenceStore.GetOrCreate<TOptionsModel>();
            this.MigrateGeneralReportOptions(storedOptions);
        }

        // The base code set handling runs last, after the filter already holds the new items.
        base.SetData(dto);
    }

    private void LoadSelectedItemIds()
    {
        var selectedItemIds = this.ReportOptionsModel.SelectedItemIds;
        // An empty or null saved list leaves every item selected, rather than clearing them all.
        if (selectedItemIds.IsNullOrEmpty())
            return;

        foreach (var item in this.ItemsFilter.Items)
        {
            // Items whose id was saved keep their state and the others are cleared. Example: items
            // X, Y and Z with saved ids X and Z leave only X and Z selected.
            if (!selectedItemIds.Contains(item.Id))
            {
                item.IsSelected = false;
            }
        }
    }
}
