/*
 * Loads the direct cost estimates report and builds it for display. LoadData fetches the DTO using
 * the current formatting settings and hands it to the options view model. CreateReport turns the
 * DTO and options into a model and picks a quantity-only, time-only or mixed layout. When the
 * experimental export user setting is on, the report is wrapped in a file-cached report source and
 * the ReportModel getter returns null. The class also answers two broker requests with its DTO and
 * options, one of them used by CSV export, and asks for a refresh when displayed user-defined
 * column values change.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Caching;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using static Calretec.ExpertEstimation.ClientInfrastructure.ClientConstants;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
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

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates
{
    [Report(ReportGroup.All, ReportArea.CostSchedule, "Direct Cost Estimates", "Prints the items included in the Direct Cost Summary window with their associated cost estimates.", 2, "DCE")]
    [ViewId("65E15A4E-13F6-43BF-B9E8-7257FD492380")]
    [ReportDisplayOptionsModel(typeof(DirectCostEstimatesReportDisplayOptionsModel))]
    public class DirectCostEstimatesReportViewModel : ReportViewModel<DirectCostEstimatesReportOptionsViewModel, CostEstimatesReportDto>, IHandle<CostScheduleEstimateReportDtoClientRequest>, IHandle<CostScheduleEstimateReportModelClientRequest>, IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>, ISupportFormatting
    {
        /// <summary>
        /// Takes the DTO and the report name and returns a model factory whose Create builds the
        /// report model from the options view model; a new factory is made on every CreateReport
        /// call.
        /// </summary>
        private readonly Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> _reportModelFactoryFactory;

        /// <summary>
        /// The setter always stores the report here, even while experimental mode makes the getter
        /// hide it.
        /// </summary>
        private IReport _internalReportModel;

        public DirectCostEstimatesReportViewModel(
            IClientEventBroker clientEventBroker,
            DirectCostEstimatesReportOptionsViewModel reportOptions,
            Func<CostEstimatesReportDto, string, ICostEstimatesReportModelFactory> reportModelFactoryFactory,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            ISecurityProvider securityProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(
                clientEventBroker,
                Resources.NameDirectCostEstimatesReport,
                reportOptions,
                securityProvider,
                reportQueryService,
                userSettingsProvider,
                reportConfigurationCommandService,
                modalDialogProvider,
                reportConfigurationsProvider,
                reportConfigurationToUse)
        {
            _reportModelFactoryFactory = reportModelFactoryFactory;
            // One formatting view model is created per report view model, and its settings are
            // sent with every LoadData request.
            FormattingViewModel = formattingViewModelFactory();
        }

        // Experimental to enable report export
        public override bool EnableExperimentReportExportForThisReport =>
            UserSettingsProvider.GetSetting<OptionsModel>(m => m.Options).ReportOptions
                .EnableExperimentReportExport;

        // Experimental to enable report export
        public override IReport ReportModel
        {
            // The user setting is read again on every access, so changing it changes what the
            // getter returns without the report being reassigned.
            get => EnableExperimentReportExportForThisReport ? null : _internalReportModel;
            set
            {
                // Assigning the same instance raises no change notification, but a new value
                // notifies even when the getter will then return null.
                if (_internalReportModel == value) return;

                _internalReportModel = value;
                NotifyOfPropertyChange(() => ReportModel);
            }
        }

        protected override CostEstimatesReportDto LoadData()
        {
            var result = ReportQueryService.GetDirectCostEstimateReport(
                new GetDirectCostEstimateReportRequest { FormattingSettings = FormattingViewModel.ToFormattingDto() });
            var reportDto = result.ReportDto;

            // The options view model gets the fresh DTO before it is returned, so filters, units
            // and user-defined columns match the data that CreateReport will later read through
            // ReportOptions.
            ReportOptions.SetData(reportDto);
            return reportDto;
        }

        protected override IReport CreateReport(CostEstimatesReportDto reportDto)
        {
            var model = _reportModelFactoryFactory(reportDto, Resources.NameDirectCostEstimatesReport)
                .Create(ReportOptions);

            return EnableExperimentReportExportForThisReport
                ? CreateCachedReportSourceReport(model)
                : CreateStandardReport(model);
        }

        private IReport CreateStandardReport(CostEstimatesReportModel model)
        {
            // Quantity is tested before Time, so a model with no cost estimate lines and no matrix
            // items passes both vacuous checks and gets the quantity-only layout.
            if (ReportOnlyUsesSpecificCalculationMode(model, CostEstimateCalculationMode.Quantity))
            {
                return new CostEstimatesQuantityModeOnlyReport(model);
            }

            if (ReportOnlyUsesSpecificCalculationMode(model, CostEstimateCalculationMode.Time))
            {
                return new CostEstimatesTimeModeOnlyReport(model);
            }

            // This is the fallback when items or matrix items mix modes, for example a Quantity
            // item whose line references a Time matrix item.
            return new CostEstimatesReport(model);
        }

        // Experimental to enable report export
        private IReport CreateCachedReportSourceReport(CostEstimatesReportModel model)
        {
            // Create XtraReport with pages data cached in file storage.
            model.GenerateInExperimentalMode = true;
            // The layout is still chosen by CreateStandardReport after the model is flagged for
            // experimental generation; pages are stored through FileDocumentStorage at the
            // ReportCache location.
            var storage = new FileDocumentStorage(CommonConstants.ReportCache);
            var cachedReportSource = new CachedReportSource(CreateStandardReport(model), storage);
            // The setting is read again here, and on CreateReport's path it is on, so single-file
            // export is turned off for the cached source.
            cachedReportSource.AllowSingleFileExport = !EnableExperimentReportExportForThisReport;
            return cachedReportSource;
        }

        /// <summary>
        /// Both checks must pass. Every item that has at least one line must use the mode, items
        /// without lines are ignored, and every non-null matrix item referenced by any line must
        /// also use it.
        /// </summary>
        private bool ReportOnlyUsesSpecificCalculationMode(
            CostEstimatesReportModel model,
            CostEstimateCalculationMode mode) =>
            (model.Items.Where(i => i.CostEstimateLines.Any())
                  .All(i => i.CostEstimateCalulationMode == mode))
            &&
            (model.Items.SelectMany(i => i.CostEstimateLines.WithoutNullElements(l => l.MatrixItem)).Select(l => l.MatrixItem)
                  .All(m => m.CostEstimateCalulationMode == mode));

        /// <summary>
        /// Supplies the loaded DTO and the live options view model itself, not a copy, and marks
        /// the request handled.
        /// </summary>
        public void Handle(CostScheduleEstimateReportModelClientRequest message)
        {
            message.Model = ReportDto;
            message.OptionsViewModel = ReportOptions;
            message.IsHandled = true;
        }

        public void Handle(CostScheduleEstimateReportDtoClientRequest message)
        {
            // If ReportDto is null here, the CSV export action stops at its null check without
            // opening a dialog.
            message.ReportData = ReportDto;
            message.ReportOption = GetOptions(ReportOptions);
            // The title and default file name are fixed strings that prefill the CSV export
            // options dialog.
            message.ReportTitle = "Direct Cost Estimate";
            message.DefaultFileName = "Direct Cost Estimate";
            message.IsHandled = true;
        }

        /// <summary>
        /// Flattens the options view model into the DTO the server-side CSV export uses. Selected
        /// schedule items are sent by line number, selected units by name, and selected
        /// user-defined columns as an Id-to-Name map. A list with nothing selected becomes an empty
        /// collection, not null.
        /// </summary>
        private CostEstimateReportOptionDto GetOptions(DirectCostEstimatesReportOptionsViewModel reportOptions)
        {
            var optionsModel = reportOptions.ReportOptionsModel;

            return new CostEstimateReportOptionDto
            {
                GroupResourceLevels = optionsModel.GroupResourceDepth,
                ShowDefineValues = optionsModel.ShowDefineValue,
                DisplayType = optionsModel.CostEstimateLineVisibility.GetDisplayType(),
                ScheduleLineNumbers = reportOptions
                    .ItemsFilter
                    .Items
                    .Where(i => i.IsSelected)
                    .Select(i => i.LineNumber)
                    .ToList(),
                OtherResourceTypeTitle = PropertyDisplayTitles.OtherResourceTypeTitle,
                SelectedUnits = reportOptions
                    .UnitsToDisplay
                    .Items
                    .Where(u => u.IsSelected)
                    .Select(u => u.Name)
                    .ToList(),
                SelectedUserDefinedColumnsById = reportOptions
                    .UserDefinedColumnsToDisplay
                    .Items
                    .Where(u => u.IsSelected)
                    .ToDictionaryWithCapacity(k => k.Id, v => v.Name)
            };
        }


        /// <summary>
        /// Assigned once in the constructor and read by LoadData whenever data is fetched.
        /// </summary>
        public FormattingViewModel FormattingViewModel { get; }

        /// <summary>
        /// The two checks keep the report from reloading for edits that cannot change it: the first
        /// stops when no user-defined columns exist at all, and the second stops when none of the
        /// selected columns were updated.
        /// </summary>
        public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
        {
            // Don't refresh if there are no user-defined columns.
            if (ReportOptions.UserDefinedColumnsToDisplay.Items.IsNullOrEmpty())
            {
                return;
            }

            // Refresh if any of the updated user defined columns are displayed in the report.
            var refreshRequired = ReportOptions
                .UserDefinedColumnsToDisplay
                .SelectedItemIds
                .Any(id => message.UpdatedColumnIds.Contains(id));

            // For example, with columns 3 and 7 selected, an update to column 7 triggers a
            // refresh, while an update only to column 5 does not.
            if (!refreshRequired) return;

            NotifyOfRefreshRequired();
        }
    }
}
