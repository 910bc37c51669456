/*
 * Produces the spread nominations report. LoadData requests the report DTO with the current
 * formatting settings and hands it to the options view model. CreateReport builds the report model
 * from that DTO and the options and wraps it in a SpreadNominationsReport. Bulk nomination changes
 * and every spread change mark the report as needing a refresh, with no check of the message.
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
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations
{
    [ViewId("78CD580D-00F5-4D8D-9324-4CF72562075B")]
    [ReportDisplayOptionsModel(typeof(SpreadNominationsReportDisplayOptionsModel))]
    public class SpreadNominationsReportViewModel : ReportViewModel<SpreadNominationsReportOptionsViewModel, SpreadNominationsReportDto>, IHandle<BulkDirectCostSchedItemNominationChangedMessage>, IHandle<SpreadChangedClientMessage>, ISupportFormatting
    {
        /// <summary>
        /// Unlike the spread allocations report, this factory takes only the report name; the DTO
        /// is supplied later to BuildModel together with the options.
        /// </summary>
        private readonly Func<string, ISpreadNominationsReportModelFactory> _reportModelFactory;

        /// <summary>
        /// Parameter order differs from the sibling view models, but the base call uses named
        /// arguments, so each value reaches the matching base parameter.
        /// </summary>
        public SpreadNominationsReportViewModel(
            IClientEventBroker clientEventBroker, 
            Func<string, ISpreadNominationsReportModelFactory> reportModelFactory,
            SpreadNominationsReportOptionsViewModel reportOptions, 
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider, 
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(
                  clientEventBroker: clientEventBroker, 
                  reportName: Resources.NameSpreadNominationsReport, 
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
            // Created once here and kept for the view model's lifetime, since the property has no
            // setter; LoadData reads it on every load.
            FormattingViewModel = formattingViewModelFactory();
        }

        protected override SpreadNominationsReportDto LoadData()
        {
            // The formatting settings are captured when the request is built, so formatting edits
            // show up only after the next load.
            var reportDto = ReportQueryService.GetSpreadNominationsReport(new GetSpreadNominationsReportRequest
            {
                FormattingSettings = FormattingViewModel.ToFormattingDto()
            }).ReportDto;

            // ReportOptions, which CreateReport passes to BuildModel, is given the loaded DTO
            // here.
            ReportOptions.SetData(reportDto);

            return reportDto;
        }

        /// <summary>
        /// A fresh model factory is obtained for each report creation from the report name
        /// resource, the same one the base receives as the report name.
        /// </summary>
        protected override IReport CreateReport(SpreadNominationsReportDto reportDto) => new SpreadNominationsReport(_reportModelFactory(Resources.NameSpreadNominationsReport).BuildModel(reportDto, ReportOptions));

        public void Handle(BulkDirectCostSchedItemNominationChangedMessage message) => NotifyOfRefreshRequired();

        /// <summary>
        /// Unlike the spread allocations report, this refreshes on every spread change, whether or
        /// not a spread has been performed.
        /// </summary>
        public void Handle(SpreadChangedClientMessage message) => NotifyOfRefreshRequired();

        public FormattingViewModel FormattingViewModel { get; }
    }
}
