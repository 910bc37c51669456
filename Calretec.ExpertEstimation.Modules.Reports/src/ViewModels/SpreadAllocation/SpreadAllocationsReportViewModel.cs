/*
 * Produces the spread allocations report in one of two layouts, chosen by an allocated-item-focus
 * flag. LoadData reads the flag from the options model to pick which of two report queries to
 * call, sending the current formatting settings. It then stamps the DTO with the options'
 * only-show-items-with-allocations choice and hands it to the options view model. CreateReport
 * builds a model from the DTO, the options and the refresh-required state, then reads the model's
 * own flag to choose the overhead-focus or direct-focus report. Spread change messages request a
 * refresh only when a spread has actually been performed.
 */
using Autofac;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadAllocations.DirectFocus;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadAllocations.OverheadFocus;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation
{
    [ViewId("7896C9E9-BE74-4E21-AB18-5A410B325EAB")]
    [ReportDisplayOptionsModel(typeof(SpreadAllocationsDisplayOptionsModel))]
    public class SpreadAllocationsReportViewModel : ReportViewModel<SpreadAllocationsReportOptionsViewModel, SpreadAllocationsReportDto>, IHandle<SpreadChangedClientMessage>
    {
        /// <summary>
        /// Takes the loaded DTO and the report name and yields a factory whose Create builds the
        /// report model.
        /// </summary>
        private readonly Func<SpreadAllocationsReportDto, string, ISpreadAllocationsReportModelFactory>
            _reportModelFactory;

        public SpreadAllocationsReportViewModel(
            IClientEventBroker clientEventBroker,
            SpreadAllocationsReportOptionsViewModel reportOptions,
            Func<SpreadAllocationsReportDto, string, ISpreadAllocationsReportModelFactory> reportModelFactory,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            ISecurityProvider securityProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(
                clientEventBroker: clientEventBroker,
                reportName: Resources.NameSpreadAllocationsReport,
                reportOptions: reportOptions,
                securityProvider: securityProvider,
                reportQueryService: reportQueryService,
                userSettingsProvider: userSettingsProvider,
                reportConfigurationCommandService: reportConfigurationCommandService,
                modalDialogProvider: modalDialogProvider,
                reportConfigurationsProvider: reportConfigurationsProvider,
                reportConfigurationToUse: reportConfigurationToUse)
        {
            _reportModelFactory = reportModelFactory;
            FormattingViewModel = formattingViewModelFactory();
        }

        public FormattingViewModel FormattingViewModel { get; }

        protected override IReport CreateReport(SpreadAllocationsReportDto reportDto)
        {
            // Unlike the risk and nominations reports, Create here also receives the base's
            // RefreshRequired value alongside the options.
            var reportModel = _reportModelFactory(reportDto, Resources.NameSpreadAllocationsReport)
                .Create(ReportOptions, RefreshRequired);
            // The flag is read from the built model, not from the options model consulted in
            // LoadData. True selects the overhead-focus layout and false the direct-focus one.
            if (reportModel.AllocatedItemFocus)
            {
                return new OverheadFocusSpreadAllocationReport(reportModel);
            }

            return new DirectFocusSpreadAllocationReport(reportModel);
        }

        protected override SpreadAllocationsReportDto LoadData()
        {
            SpreadAllocationsReportDto reportDto;
            // With the flag set, the allocated-item-focus query runs, and if the built model
            // carries the same flag, CreateReport later picks OverheadFocusSpreadAllocationReport.
            // With the flag cleared, both steps take the direct-focus path.
            if (ReportOptions.ReportOptionsModel.AllocatedItemFocus)
            {
                // Formatting is converted afresh on each load, so changes made in
                // FormattingViewModel take effect at the next load.
                var request = new GetAllocatedItemFocusSpreadAllocationsReportRequest
                {
                    FormattingSettings = FormattingViewModel.ToFormattingDto()
                };

                reportDto = ReportQueryService.GetAllocatedItemFocusSpreadAllocationsReport(request)
                    .ReportDto;
            }
            else
            {
                var request = new GetDirectFocusSpreadAllocationsReportRequest
                {
                    FormattingSettings = FormattingViewModel.ToFormattingDto()
                };

                reportDto = ReportQueryService.GetDirectFocusSpreadAllocationsReport(request).ReportDto;
            }

            // This filter is not sent in either request. It is copied onto the returned DTO so
            // that it reaches the report model with the data, and it is set before SetData so the
            // options see it too.
            reportDto.OnlyShowItemsWithAllocations = ReportOptions.OnlyShowItemsWithAllocations;

            ReportOptions.SetData(reportDto);

            return reportDto;
        }

        public void Handle(SpreadChangedClientMessage message)
        {
            // Spread changes where no spread has been performed are ignored, so the report is not
            // flagged for refresh.
            if (message.HasSpreadBeenPerformed)
            {
                NotifyOfRefreshRequired();
            }
        }
    }
}
