/*
 * Produces the Overhead Cost Estimates report. LoadData fetches the report DTO using the current
 * formatting settings and feeds it to the options view model. CreateReport then builds a model
 * from that DTO and the chosen options and picks one of three layouts. The same DTO and options
 * also answer event-broker requests, either as an options DTO or as the live options view model.
 * Changes to user-defined column values trigger a refresh only when a column selected for display
 * is affected.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure;
using static Calretec.ExpertEstimation.ClientInfrastructure.ClientConstants;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate.QuantityModeOnly;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate.TimeModeOnly;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;

[ReportDisplayOptionsModel(typeof(OverheadCostEstimatesReportDisplayOptionsModel))]
[Report(ReportGroup.All, ReportArea.CostSchedule, "Overhead Cost Estimates", "Prints the items included in the Overhead Cost Summary window with their associated cost estimates.", 3, "OCE")]
[ViewId("3664D598-289A-45A7-AAA4-A9AD2F162B20")]
public class OverheadCostEstimatesReportViewModel : ReportViewModel<OverheadCostEstimatesReportOptionsViewModel, CostEstimatesReportDto>, ISupportFormatting, IHandle<CostScheduleEstimateReportDtoClientRequest>, IHandle<CostScheduleEstimateReportModelClientRequest>, IHandle<OverheadCostScheduleItemUserColumnValuesChangedClientMessage>
{
    /// <summary>
    /// Takes the report DTO and a report name and returns the factory that builds the printable
    /// model. CreateReport calls it anew on every call.
    /// </summary>
    private readonly Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> _reportModelFactoryFactory;

    public OverheadCostEstimatesReportViewModel(
        IClientEventBroker clientEventBroker,
        OverheadCostEstimatesReportOptionsViewModel reportOptions,
        Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> reportModelFactoryFactory,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        ISecurityProvider securityProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null
    ) : base(clientEventBroker, ExpertEstimation.Modules.Reports.Properties.Resources.NameOverheadCostEstimatesReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
        _reportModelFactoryFactory = reportModelFactoryFactory;
        // Created once per view model. LoadData reads its settings on each fetch, so formatting
        // changes take effect on the next load.
        FormattingViewModel = formattingViewModelFactory();
    }

    public FormattingViewModel FormattingViewModel { get; }

    /// <summary>
    /// Answers a request with the current DTO, a snapshot of the selected options built by
    /// GetOptions, and a fixed title and default file name, then marks the request handled.
    /// </summary>
    public void Handle(CostScheduleEstimateReportDtoClientRequest message)
    {
        message.ReportData = ReportDto;
        message.ReportOption = GetOptions(ReportOptions);
        message.ReportTitle = "Overhead Cost Estimate";
        message.DefaultFileName = "Overhead Cost Estimate";
        message.IsHandled = true;
    }

    public void Handle(CostScheduleEstimateReportModelClientRequest message)
    {
        // Hands over the live options view model, as the direct report does.
        message.Model = ReportDto;
        message.OptionsViewModel = ReportOptions;
        message.IsHandled = true;
    }

    protected override CostEstimatesReportDto LoadData()
    {
        var result = ReportQueryService.GetOverheadCostEstimateReport(new GetOverheadCostEstimateReportRequest { FormattingSettings = FormattingViewModel.ToFormattingDto() }).ReportDto;
        // SetData runs before the DTO is returned, so the options view model is updated from the
        // freshly loaded data before any report is built from it.
        ReportOptions.SetData(result);
        return result;
    }

    protected override IReport CreateReport(CostEstimatesReportDto reportDto)
    {
        var model = _reportModelFactoryFactory(reportDto, ExpertEstimation.Modules.Reports.Properties.Resources.NameOverheadCostEstimatesReport).Create(ReportOptions);

        // Quantity is tested first, so a model that passes both checks, such as one with no items,
        // gets the quantity-only layout.
        if (ReportOnlyUsesSpecificCalculationMode(model, CostEstimateCalculationMode.Quantity))
        {
            var quantityModeOnlyReport = new CostEstimatesQuantityModeOnlyReport(model);
            if (model.ReportInformation.HasProjectErrors)
            {
                // The same watermark is applied in all three branches whenever the project has
                // errors.
                quantityModeOnlyReport.Watermark.CopyFrom(ReportWatermark.Create(ExpertEstimation.Modules.Reports.Properties.Resources.HasProjectMessage, 24));
            }
            return quantityModeOnlyReport;
        }
        if (ReportOnlyUsesSpecificCalculationMode(model, CostEstimateCalculationMode.Time))
        {
            var timeModeOnlyReport = new CostEstimatesTimeModeOnlyReport(model);
            if (model.ReportInformation.HasProjectErrors)
            {
                timeModeOnlyReport.Watermark.CopyFrom(ReportWatermark.Create(ExpertEstimation.Modules.Reports.Properties.Resources.HasProjectMessage, 24));
            }
            return timeModeOnlyReport;
        }
        // This layout is used when calculation modes are mixed, for example one item in Quantity
        // mode whose line has a matrix item in Time mode.
        var report = new CostEstimatesReport(model);
        if (model.ReportInformation.HasProjectErrors)
        {
            report.Watermark.CopyFrom(ReportWatermark.Create(ExpertEstimation.Modules.Reports.Properties.Resources.HasProjectMessage, 24));
        }
        return report;
    }

    /// <summary>
    /// Returns true only when every cost schedule item, and every matrix item on their estimate
    /// lines, uses the given mode. All is true on an empty sequence, so a model with no items
    /// matches any mode.
    /// </summary>
    private bool ReportOnlyUsesSpecificCalculationMode(CostEstimatesReportModel model, CostEstimateCalculationMode mode)
    {
        var costScheduleItemsAllOfMode = model.Items.All(i => i.CostEstimateCalulationMode == mode);
        // Only the matrix items of lines kept by WithoutNullElements are checked, alongside the
        // items themselves.
        var allMatrixItemsOfMode = model.Items.SelectMany(i => i.CostEstimateLines.WithoutNullElements(l => l.MatrixItem)).Select(l => l.MatrixItem).All(m => m.CostEstimateCalulationMode == mode);
        return costScheduleItemsAllOfMode && allMatrixItemsOfMode;
    }

    /// <summary>
    /// Copies grouping depth, define-value display and line visibility from the options model. It
    /// adds only the selected schedule line numbers, unit names and user-defined columns, the
    /// columns keyed by id with the name as value.
    /// </summary>
    private CostEstimateReportOptionDto GetOptions(OverheadCostEstimatesReportOptionsViewModel reportOptions)
    {
        var model = reportOptions.ReportOptionsModel;

        return new CostEstimateReportOptionDto
        {
            GroupResourceLevels = model.GroupResourceDepth,
            ShowDefineValues = model.ShowDefineValue,
            DisplayType = model.CostEstimateLineVisibility.GetDisplayType(),
            ScheduleLineNumbers = reportOptions.ItemsFilter.Items.Where(i => i.IsSelected).Select(i => i.LineNumber).ToList(),
            OtherResourceTypeTitle = PropertyDisplayTitles.OtherResourceTypeTitle,
            SelectedUnits = reportOptions.UnitsToDisplay.Items.Where(u => u.IsSelected).Select(u => u.Name).ToList(),
            SelectedUserDefinedColumnsById = reportOptions.UserDefinedColumnsToDisplay.Items.Where(u => u.IsSelected).ToDictionaryWithCapacity(k => k.Id, v => v.Name)
        };
    }

    /// <summary>
    /// Ignores the change when no user-defined columns are offered. Otherwise it refreshes only if
    /// a selected column was updated: with columns 5 and 7 selected, an update to 7 refreshes and
    /// an update to 9 does not.
    /// </summary>
    public void Handle(OverheadCostScheduleItemUserColumnValuesChangedClientMessage message)
    {
        if (ReportOptions.UserDefinedColumnsToDisplay.Items.IsNullOrEmpty())
        {
            return;
        }
        
        if (ReportOptions.UserDefinedColumnsToDisplay.SelectedItemIds.Any(id => message.UpdatedColumnIds.Contains(id)))
        {
            NotifyOfRefreshRequired();
        }
    }
}
